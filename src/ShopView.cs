/// <summary>
/// A view that adds nothing to BaseView; its prefab is named ShopView.
/// </summary>
public class ShopView : BaseView
{
}
