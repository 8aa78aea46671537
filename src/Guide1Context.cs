/// <summary>
/// Context for Guide1View: it only passes UIType.Guide1View to BaseContext.
/// </summary>
public class Guide1Context : BaseContext
{
    public Guide1Context() : base(UIType.Guide1View)
    {
    }
}
