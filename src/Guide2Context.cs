/// <summary>
/// Context for Guide2View: it only passes UIType.Guide2View to BaseContext.
/// </summary>
public class Guide2Context : BaseContext
{
    public Guide2Context() : base(UIType.Guide2View)
    {
    }
}
