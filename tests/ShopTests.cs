/*
 * Tests the shop: coin-priced skins, the chosen skin and its persistence, skins unlocked by best
 * score, and paid purchases and restores through TJSDK, whose payResult decides whether a purchase
 * is delivered. State is seeded through PlayerPrefs before OpenShop, or set on GlobalData directly
 * once the shop is open.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    void OpenShop()
    {
        Player.Wait(0.1f);
        Assert.True(Player.Click("MainMenuView/Main/ShopBtn"));
        Player.Wait(0.7f);
    }

    [Fact]
    public void CoinSkinNeedsItsPriceElseTheCoinHintOpens()
    {
        // 49 is one short of item 2's price of 50. The click leaves the item locked and pushes the
        // coin hint over the shop, and the hint's button closes only the hint.
        PlayerPrefs.SetInt("coinValue", 49);
        OpenShop();
        Assert.Equal("50", Find<Text>("ShopView/Grid/2/Text").text);
        Player.Click("ShopView/Grid/2/Button");
        Assert.False(GlobalData.Instance.IsShopItemUnlock(2));
        Assert.NotNull(Find<ShopView>("ShopView"));
        Assert.True(Player.Click("CoinHintView/Button"));
        Assert.Null(Find<CoinHintView>("CoinHintView"));
        Assert.IsType<ShopContext>(ContextManager.Instance.PeekOrNull());

        // With exactly 50 coins the purchase takes all of them.
        GlobalData.Instance.coinValue = 50;
        Player.Click("ShopView/Grid/2/Button");
        Assert.True(GlobalData.Instance.IsShopItemUnlock(2));
        Assert.Equal(0, GlobalData.Instance.coinValue);
        Assert.Equal("0", Find<Text>("ShopView/Coin/Text").text);
        Assert.Contains("♪ Sound plays unlock", log.ToString());
    }

    [Fact]
    public void ChosenSkinIsWornAndKeptAcrossARestart()
    {
        // Skin 3 and 7 coins are stored before the shop builds. Choosing skin 3 stops entry 0's
        // animation and returns to the menu between 0.3 and 0.8 s.
        PlayerPrefs.SetInt("ShopItemUnlock3", 1);
        PlayerPrefs.SetInt("coinValue", 7);
        OpenShop();
        Assert.True(Find<FrameAni>("ShopView/Grid/0/Image").isPlay);
        Player.Click("ShopView/Grid/3/Button");
        Assert.Equal(3, GlobalData.Instance.curUsePlayerIndex);
        Assert.False(Find<FrameAni>("ShopView/Grid/0/Image").isPlay);
        Player.Wait(0.3f);
        Assert.NotNull(Find<ShopView>("ShopView"));
        Player.Wait(0.5f);
        Assert.NotNull(Find<MainMenuView>("MainMenuView"));

        // Restart quits, which saves, and rebuilds on the same prefs. The chosen skin, coins and
        // unlock all survive, and the endless chicken uses skin 3's sprite.
        Restart();
        Assert.Equal(3, GlobalData.Instance.curUsePlayerIndex);
        Assert.Equal(7, GlobalData.Instance.coinValue);
        Assert.True(GlobalData.Instance.IsShopItemUnlock(3));
        Player.Wait(0.1f);
        Player.Click("MainMenuView/Main/EndlessBtn");
        Player.Wait(0.7f);
        Assert.Equal("img_3_0", Find<Image>("EndlessModeView/Map/ChickenSound").sprite.name);
    }

    [Fact]
    public void BestScoreAndLevelSkinsUnlockWhenTheShopOpensOnceReached()
    {
        // A best score of 20 unlocks item 1 when the shop opens and clears its text. Item 3 stays
        // locked at price 10 even with levels 6 and 5 stored.
        PlayerPrefs.SetInt("bestScore", 20);
        PlayerPrefs.SetInt("UnLockLevelOfMode0", 6);
        PlayerPrefs.SetInt("UnLockLevelOfMode1", 5);
        OpenShop();
        Assert.True(GlobalData.Instance.IsShopItemUnlock(1));
        Assert.False(GlobalData.Instance.IsShopItemUnlock(3));
        Assert.Equal("", Find<Text>("ShopView/Grid/1/Text2").text);
        Assert.Equal("10", Find<Text>("ShopView/Grid/3/Text").text);
        Assert.True(Find<Image>("ShopView/Grid/4/WatchAd").enabled);
    }

    [Fact]
    public void PurchasesChangeNothingUnpaidAndDeliverWhenPaid()
    {
        OpenShop();
        Assert.Equal("最佳纪录\n20分", Find<Text>("ShopView/Grid/1/Text2").text);
        // payResult is still false from the GameTest constructor, so none of the three purchases
        // changes anything.
        Player.Click("ShopView/BuyCoin/Button");
        Player.Click("ShopView/BuyAllSkin");
        Player.Click("ShopView/RemoveAds");
        Player.Wait(1.1f);
        Assert.Equal(0, GlobalData.Instance.coinValue);
        Assert.False(GlobalData.Instance.IsShopItemUnlock(1));
        Assert.False(GlobalData.Instance.isRemoveAds);

        // The skins unlock over several frames: after one frame item 1 is open but item 2 is not,
        // and by 0.5 s item 4 is open and the button is disabled.
        TJSingleton<TJSDK>.Instance.payResult = true;
        Player.Click("ShopView/BuyCoin/Button");
        Player.Click("ShopView/BuyAllSkin");
        Player.Frame();
        Assert.True(GlobalData.Instance.IsShopItemUnlock(1));
        Assert.False(GlobalData.Instance.IsShopItemUnlock(2));
        Player.Wait(0.5f);
        Assert.True(GlobalData.Instance.IsShopItemUnlock(4));
        Assert.False(Find<Button>("ShopView/BuyAllSkin").enabled);
        Player.Click("ShopView/RemoveAds");
        Player.Wait(1.1f);
        // The 80 coins come from BuyCoin, the only coin source here. RemoveAds also closes the
        // banner and logs SetAwakeTime.
        Assert.Equal(80, GlobalData.Instance.coinValue);
        Assert.Equal("80", Find<Text>("ShopView/Coin/Text").text);
        Assert.True(GlobalData.Instance.isRemoveAds);
        Assert.Contains("[TJSDK] CloseBanner", log.ToString());
        Assert.Contains("[TJSDK] SetAwakeTime 999", log.ToString());
    }

    [Fact]
    public void RestoredPurchasesAndTheRestoreEnd()
    {
        OpenShop();
        Find<Button>("ShopView/Restore/Button").enabled = false;
        // Called directly. Product 3 restores ad removal and disables its button, product 2
        // restores the skins over the next frames, and -1 marks the end, re-enabling the Restore
        // button disabled above.
        ShopMgr.Instance.RestoreResult(3, true);
        Assert.True(GlobalData.Instance.isRemoveAds);
        Assert.False(Find<Button>("ShopView/RemoveAds").enabled);
        ShopMgr.Instance.RestoreResult(2, true);
        Player.Wait(0.5f);
        Assert.True(GlobalData.Instance.IsShopItemUnlock(4));
        ShopMgr.Instance.RestoreResult(-1, true);
        Assert.True(Find<Button>("ShopView/Restore/Button").enabled);
    }

    [Fact]
    public void ShopWatchAdsCountStartsAgainOnANewDay()
    {
        // Today % 28 + 1 never equals today's day. For example, day 28 gives 1 and day 5 gives 6.
        // So the 10 stored uses belong to another day and the count restarts.
        PlayerPrefs.SetInt("WatchAdsDay", System.DateTime.Today.Day % 28 + 1);
        PlayerPrefs.SetInt("WatchAdsTimes", 10);
        OpenShop();
        Assert.True(Player.Click("ShopView/WatchAds/Button"));
        Assert.Equal(10, GlobalData.Instance.coinValue);
        // Nine uses on the now-current day leave one more, so one click pays and the next fails,
        // for 20 coins.
        PlayerPrefs.SetInt("WatchAdsTimes", 9);
        Player.Click("ShopView/WatchAds/Button");
        Assert.False(Player.Click("ShopView/WatchAds/Button"));
        Assert.Equal(20, GlobalData.Instance.coinValue);
    }
}
