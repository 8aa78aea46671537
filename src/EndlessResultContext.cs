/// <summary>
/// Context for EndlessResultView: it only passes UIType.EndlessResultView to BaseContext.
/// </summary>
public class EndlessResultContext : BaseContext
{
    public EndlessResultContext() : base(UIType.EndlessResultView)
    {
    }
}
