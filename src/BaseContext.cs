/// <summary>
/// Holds the UI type of one stack entry, which ContextManager uses to find the view for it.
/// </summary>
public class BaseContext
{
    public UIType ViewType;

    public BaseContext(UIType viewType)
    {
        ViewType = viewType;
    }
}
