/// <summary>
/// Context for CoinHintView: it only passes UIType.CoinHintView to BaseContext.
/// </summary>
public class CoinHintContext : BaseContext
{
    public CoinHintContext() : base(UIType.CoinHintView)
    {
    }
}
