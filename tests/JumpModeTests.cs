/*
 * Checks jump mode's falling coins. While the level runs, a coin appears after a delay and falls
 * at a steady rate. Once isStart is cleared no new coin appears, and of two coins placed by hand
 * only one raises the coin count.
 */
using UnityEngine;
using Xunit;

public class JumpModeTests : GameTest
{
    [Fact]
    public void CoinsFallWhileStartedAndOnlyTheSpringCatchesThem()
    {
        PlayerPrefs.SetInt("UnLockLevelOfMode1", 2);
        Player.Wait(0.1f);
        // Grid entry 1 is level 2; entry 0 is level 1, which opens its guide in the menu tests.
        // That is why level 2 is unlocked first.
        Assert.True(Player.Click("MainMenuView/Main/Mode_1/Level_1/Levels/Mask/Content/Grid/1/Button"));
        Player.Wait(0.7f);
        Transform drop = Find<Transform>("JumpModeView/DropCoinMgr");
        Player.Wait(3.9f);
        // After 4.7 s in all, no coin exists yet. The loop then allows up to 200 frames for the
        // first one.
        Assert.Equal(0, drop.childCount);
        for (int i = 0; i < 200 && drop.childCount == 0; i++) Player.Frame();
        Assert.Equal(1, drop.childCount);
        float y = drop.GetChild(0).localPosition.y;
        Player.Wait(0.5f);
        // 150 units down in 0.5 s, a fall of 300 per second.
        Assert.Equal(y - 150, drop.GetChild(0).localPosition.y, 1);

        ChickenFactory.Instance.isStart = false;
        Player.Wait(10);
        Assert.Equal(0, drop.childCount);
        int coins = GlobalData.Instance.coinValue;
        foreach (float x in new[] { -60f, 60f })
        {
            // One coin on each side of centre. The count must rise by one and stay there after
            // both coins are gone.
            GameObject coin = Object.Instantiate(Resources.Load<GameObject>("View/DropCoin"));
            coin.transform.SetParent(drop);
            coin.transform.localPosition = new Vector3(x, 0, 0);
            coin.transform.localScale = Vector3.one;
        }
        Player.Wait(2.1f);
        Assert.Equal(coins + 1, GlobalData.Instance.coinValue);
        Assert.Equal((coins + 1).ToString(), Find<UnityEngine.UI.Text>("JumpModeView/Score/CoinText").text);
        Assert.NotNull(GameObject.Find("CoinEffect(Clone)"));
        Player.Wait(1);
        Assert.Equal(0, drop.childCount);
        Assert.Equal(coins + 1, GlobalData.Instance.coinValue);
    }
}
