/// <summary>
/// Context for EndlessModeView: it only passes UIType.EndlessModeView to BaseContext.
/// </summary>
public class EndlessModeContext : BaseContext
{
    public EndlessModeContext() : base(UIType.EndlessModeView)
    {
    }
}
