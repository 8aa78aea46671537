/// <summary>
/// One value per view. A value's name is its view's prefab under Resources/View/.
/// </summary>
public enum UIType
{
    MainMenuView,
    ShopView,
    CoinHintView,
    EndlessModeView,
    EndlessResultView,
    Guide1View,
    Guide2View,
    RunModeView,
    JumpModeView
}
