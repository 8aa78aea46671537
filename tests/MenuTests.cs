/*
 * Tests the main menu's two level lists, the mode buttons that slide them open and closed, and the
 * watch-ads coin reward. The unlock counts are written to PlayerPrefs before the first wait, and
 * the grid entries and progress texts are expected to reflect them.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Grid entries are numbered from 0, so entry n is level n + 1.
    /// </summary>
    const string Grid0 = "MainMenuView/Main/Mode_0/Level_0/Levels/Mask/Content/Grid/", Grid1 = "MainMenuView/Main/Mode_1/Level_1/Levels/Mask/Content/Grid/";

    [Fact]
    public void RunModeShowsProgressAndOpensTheChosenLevel()
    {
        // With 3 stored, entries 0 to 2 are open and entry 3 is locked. Both progress counts read
        // 2, one less than the stored 3.
        PlayerPrefs.SetInt("UnLockLevelOfMode0", 3);
        Player.Wait(0.1f);
        Assert.True(Find<Transform>(Grid0 + "1/Star").gameObject.activeSelf);
        Assert.Equal("3", Find<Text>(Grid0 + "2/Text").text);
        Assert.False(Find<Button>(Grid0 + "3/Button").enabled);
        Assert.Equal("2/25", Find<Text>("MainMenuView/Main/Mode_0/Level_0/Text").text);
        Assert.Equal("2/50", Find<Text>("MainMenuView/Progress/Text").text);
        Assert.False(Player.Click(Grid0 + "3/Button"));
        // The click sets the level and mode at once. The view switch completes within 0.7 s.
        Assert.True(Player.Click(Grid0 + "2/Button"));
        Assert.Equal(3, GlobalData.Instance.curLevelNum);
        Assert.Equal(GameMode.runMode, GlobalData.Instance.gameMode);
        Player.Wait(0.7f);
        Assert.NotNull(Find<RunModeView>("RunModeView"));
        Assert.Null(Find<MainMenuView>("MainMenuView"));
    }

    [Fact]
    public void JumpModeLevelOneOpensItsGuide()
    {
        Player.Wait(0.1f);
        Assert.True(Player.Click(Grid1 + "0/Button"));
        Assert.Equal(1, GlobalData.Instance.curLevelNum);
        Assert.Equal(GameMode.jumpMode, GlobalData.Instance.gameMode);
        Player.Wait(0.7f);
        Assert.NotNull(Find<Guide2View>("Guide2View"));
        Assert.Null(Find<MainMenuView>("MainMenuView"));
    }

    [Fact]
    public void ModeButtonsOpenOneListAtATime()
    {
        Player.Wait(0.1f);
        Transform list0 = Find<Transform>("MainMenuView/Main/Mode_0/Level_0"), list1 = Find<Transform>("MainMenuView/Main/Mode_1/Level_1");
        Transform mode1 = Find<Transform>("MainMenuView/Main/Mode_1"), shop = Find<Transform>("MainMenuView/Main/ShopBtn");
        float mode1Y = mode1.localPosition.y, shopY = shop.localPosition.y;
        // Opening a list slides it from y = 400 to 0 and pushes the rows below it down 400.
        // Opening the other list closes the first, so Mode_1 returns to its place while ShopBtn
        // stays down. Clicking the open list again closes it.
        Player.Click("MainMenuView/Main/Mode_0/Button");
        Player.Wait(0.4f);
        Assert.Equal(0, list0.localPosition.y);
        Assert.Equal(mode1Y - 400, mode1.localPosition.y);
        Assert.Equal(shopY - 400, shop.localPosition.y);
        Player.Click("MainMenuView/Main/Mode_1/Button");
        Player.Wait(0.4f);
        Assert.Equal(400, list0.localPosition.y);
        Assert.Equal(0, list1.localPosition.y);
        Assert.Equal(mode1Y, mode1.localPosition.y);
        Assert.Equal(shopY - 400, shop.localPosition.y);
        Player.Click("MainMenuView/Main/Mode_1/Button");
        Player.Wait(0.4f);
        Assert.Equal(400, list1.localPosition.y);
        Assert.Equal(shopY, shop.localPosition.y);
        Assert.Contains("♪ Sound plays button", log.ToString());
    }

    [Fact]
    public void WatchAdsGivesTenCoinsTenTimesADay()
    {
        Player.Wait(0.1f);
        Text coins = Find<Text>("MainMenuView/Coin/Text");
        Player.Click("MainMenuView/WatchAds/Button");
        Player.Wait(0.5f);
        // Halfway through, the coin text is still counting up. After 1.1 s it shows 10, nine more
        // clicks succeed, and the eleventh fails, for 100 coins.
        Assert.InRange(int.Parse(coins.text), 1, 9);
        Player.Wait(0.6f);
        Assert.Equal("10", coins.text);
        for (int i = 1; i < 10; i++) Assert.True(Player.Click("MainMenuView/WatchAds/Button"));
        Assert.False(Player.Click("MainMenuView/WatchAds/Button"));
        Assert.Equal(100, GlobalData.Instance.coinValue);
    }
}
