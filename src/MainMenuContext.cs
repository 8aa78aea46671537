/// <summary>
/// Context for MainMenuView: it only passes UIType.MainMenuView to BaseContext.
/// </summary>
public class MainMenuContext : BaseContext
{
    public MainMenuContext() : base(UIType.MainMenuView)
    {
    }
}
