/*
 * Tests the game's start-up and shared services. It covers the health hint and menu music at
 * launch, the analytics and ad calls logged on pause, resume, Escape and quit, the context stack's
 * push, switch, pop and animated switch, and SoundMgr's playback, error report, ducking and music
 * restart. Each check reads the captured console log or the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void StartShowsMenuMusicAndHealthHintThenReachesAnalyticsAndAds()
    {
        // The health hint is on screen at 3.2 s and gone, along with its mask, by 3.4 s.
        Player.Wait(3.2f);
        Assert.NotNull(GameObject.Find("HealthHint(Clone)"));
        Player.Wait(0.2f);
        Assert.Null(GameObject.Find("HealthHint(Clone)"));
        Assert.Null(GameObject.Find("HealthHintMask(Clone)"));
        Assert.Equal("title_0", Find<Image>("MainMenuView/Title").overrideSprite.name);
        Assert.Equal(1, ContextManager.tjmini);
        Assert.Contains("[TJMain] ShowInsertEvent", log.ToString());
        Assert.Contains("[TJMain] ShowIconEvent", log.ToString());
        Assert.Contains("[TJSDK] Setup", log.ToString());
        // Music starts at volume 0 and is then raised to 1.
        Assert.Contains("♪ Music plays bg (volume 0)", log.ToString());
        Assert.Contains("♪ Music volume 1", log.ToString());

        // A pause and resume alone reach the analytics hooks but show no interstitial. Escape
        // followed by a resume shows one.
        Player.Pause(true);
        Player.Pause(false);
        Player.Frame();
        Assert.Contains("[Umeng] onPause", log.ToString());
        Assert.Contains("[Umeng] onResume", log.ToString());
        Assert.DoesNotContain("[TJSDK] ShowInsert", log.ToString());
        Player.Key(KeyCode.Escape);
        Player.Pause(false);
        Player.Frame();
        Assert.Contains("[TJSDK] ShowInsert", log.ToString());
        Player.Quit();
        Assert.Contains("[Umeng] onKillProcess", log.ToString());
    }

    [Fact]
    public void ContextStackPushSwitchPopAndPeek()
    {
        Player.Frame();
        ContextManager cm = ContextManager.Instance;
        Assert.IsType<MainMenuContext>(cm.PeekOrNull());
        // Switch replaces the top context and removes its view, while Push keeps the view below
        // alive.
        cm.Switch(new ShopContext());
        Assert.Null(Find<MainMenuView>("MainMenuView"));
        Assert.IsType<ShopContext>(cm.PeekOrNull());
        cm.Push(new CoinHintContext());
        Assert.NotNull(Find<ShopView>("ShopView"));
        Assert.NotNull(Find<CoinHintView>("CoinHintView"));
        Assert.IsType<CoinHintContext>(cm.PeekOrNull());
        cm.Pop();
        Assert.Null(Find<CoinHintView>("CoinHintView"));
        Assert.IsType<ShopContext>(cm.PeekOrNull());
        cm.Pop();
        Assert.Null(cm.PeekOrNull());
        // A third Pop on the empty stack must not throw, and by then the ShopView is gone.
        cm.Pop();
        Assert.Null(Find<ShopView>("ShopView"));

        cm.Push(new ShopContext());
        // The animated switch fades through a mask. At 0.15 s its alpha is near half and it is the
        // last child, drawn on top. By 0.65 s the menu has replaced the shop, and the mask is
        // transparent and back at child 0.
        cm.SwitchWithAni(new MainMenuContext());
        Image mask = Find<Image>("Mask");
        Player.Wait(0.15f);
        Assert.InRange(mask.color.a, 0.4f, 0.6f);
        Assert.Equal(mask.transform, mask.transform.parent.GetChild(mask.transform.parent.childCount - 1));
        Assert.NotNull(Find<ShopView>("ShopView"));
        Player.Wait(0.5f);
        Assert.Null(Find<ShopView>("ShopView"));
        Assert.NotNull(Find<MainMenuView>("MainMenuView"));
        Assert.IsType<MainMenuContext>(cm.PeekOrNull());
        Assert.Equal(0, mask.color.a);
        Assert.Equal(mask.transform, mask.transform.parent.GetChild(0));
    }

    [Fact]
    public void SoundMgrPlaysByNameReportsMissingClipsDucksAndRestartsMusic()
    {
        Player.Wait(1);
        SoundMgr.Instance.PlaySound(SoundMgr.coinName);
        Assert.Contains("♪ Sound plays coin", log.ToString());
        // A missing clip is reported in the log rather than thrown.
        SoundMgr.Instance.PlaySound("nothing");
        Assert.Contains("Error: 音效 Sound/nothing 不存在", log.ToString());
        // Ducking brings the music to 0.1 within 0.6 s, and undoing it restores 1.
        SoundMgr.Instance.MusicDown(true);
        Player.Wait(0.6f);
        Assert.Equal(0.1f, SoundMgr.Instance.bgMusic.volume, 3);
        SoundMgr.Instance.MusicDown(false);
        Player.Wait(0.6f);
        Assert.Equal(1, SoundMgr.Instance.bgMusic.volume, 3);
        // Stopping takes effect within 0.6 s, while restarting sets the bg clip at once.
        SoundMgr.Instance.PlayMusic(false);
        Player.Wait(0.6f);
        Assert.False(SoundMgr.Instance.bgMusic.isPlaying);
        SoundMgr.Instance.PlayMusic(true);
        Assert.Equal("bg", SoundMgr.Instance.bgMusic.clip?.name);
    }
}
