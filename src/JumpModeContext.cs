/// <summary>
/// Context for JumpModeView: it only passes UIType.JumpModeView to BaseContext.
/// </summary>
public class JumpModeContext : BaseContext
{
    public JumpModeContext() : base(UIType.JumpModeView)
    {
    }
}
