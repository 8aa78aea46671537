/// <summary>
/// Context for ShopView: it only passes UIType.ShopView to BaseContext.
/// </summary>
public class ShopContext : BaseContext
{
    public ShopContext() : base(UIType.ShopView)
    {
    }
}
