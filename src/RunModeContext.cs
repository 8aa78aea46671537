/// <summary>
/// Context for RunModeView: it only passes UIType.RunModeView to BaseContext.
/// </summary>
public class RunModeContext : BaseContext
{
    public RunModeContext() : base(UIType.RunModeView)
    {
    }
}
