/*
 * Drives endless mode through the UI. Each test clicks from the main menu into the endless view,
 * then steers the run by feeding a synthetic tone to the microphone, moving the chicken, or
 * shifting the level content, and checks positions, sprites, scores, saved settings and log lines.
 * OpenEndless must run first in every test, because it sets the chicken field the assertions read.
 * Tone replaces whatever the microphone was fed before. LastGround reads child 0 of the level
 * content, which the section-order test treats as the newest section.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EndlessTests : GameTest
{
    /// <summary>
    /// Null until OpenEndless runs, so every test calls that before touching the chicken.
    /// </summary>
    Transform chicken;

    void OpenEndless()
    {
        // The short wait lets the menu settle before the click, and the one-second wait gives the
        // switch to the endless view time before the chicken is looked up.
        Player.Wait(0.1f);
        Assert.True(Player.Click("MainMenuView/Main/EndlessBtn"));
        Player.Wait(1);
        chicken = Find<Transform>("EndlessModeView/Map/ChickenSound");
    }

    // A looping square wave of the given peak (0 to 1) fed to the microphone.
    static void Tone(float peak)
    {
        // The peak is part of the file name, so each level gets its own file in the temp folder.
        string file = Path.Combine(Path.GetTempPath(), $"tone{peak}.wav");
        using (var w = new BinaryWriter(File.Create(file)))
        {
            // Canonical 44-byte WAV header. The RIFF size is 36 plus the data size, followed by a
            // 16-byte PCM fmt chunk (format 1, one channel, 44100 samples per second, 88200 bytes
            // per second, 2-byte blocks of 16 bits) and a data chunk declared as 8820 bytes.
            w.Write("RIFF"u8); w.Write(36 + 8820); w.Write("WAVEfmt "u8); w.Write(16); w.Write((short)1); w.Write((short)1);
            w.Write(44100); w.Write(88200); w.Write((short)2); w.Write((short)16); w.Write("data"u8); w.Write(8820);
            // 4410 samples of 2 bytes fill the declared 8820 bytes, or 0.1 s. Each period is 50
            // samples high and 50 low, 100 samples or 441 Hz. For peak 0.3, 0.3 × 32767 truncates
            // to ±9830.
            for (int i = 0; i < 4410; i++) w.Write((short)((i % 100 < 50 ? 1 : -1) * peak * 32767));
        }
        // Fed only after the writer is disposed, so the file is complete when it is read.
        Microphone.Feed(file);
    }

    // The last ground of the newest section, one that the chicken has not stood on.
    Transform LastGround()
    {
        Transform section = Find<Transform>("EndlessModeView/Map/LevelContent").GetChild(0);
        // Index 0 is skipped, so the section's first child is never returned. Last throws if no
        // later child is tagged Ground.
        return Enumerable.Range(1, section.childCount - 1).Select(section.GetChild).Last(t => t.CompareTag("Ground"));
    }

    [Fact]
    public void RunFromTheMenuToTheResultAndBack()
    {
        OpenEndless();
        // The first number in the sprite name follows the chosen skin, as the shop test shows with
        // img_3_0 for skin 3.
        Assert.Equal("img_0_0", chicken.GetComponent<Image>().sprite.name);
        Assert.Equal(0.3f, Find<Image>("EndlessModeView/Mic").color.a, 2);
        Assert.StartsWith("bg_", Find<Image>("EndlessModeView/Panel/BG0").sprite.name);
        // Compare the 0.05 tone in the slider test, which leaves the chicken at -300. This louder
        // tone is expected to carry it to -100 and scroll the content left.
        Tone(0.3f);
        Player.Wait(2);
        Assert.Equal(-100, chicken.localPosition.x, 0);
        Assert.True(Find<Transform>("EndlessModeView/Map/LevelContent").localPosition.x < -400);
        Assert.Equal(0.9f, Find<Image>("EndlessModeView/Mic").color.a, 2);
        // One unit above unvisited ground, the chicken lands on a new platform and scores. The
        // loop then allows up to 6000 frames for the result view to appear.
        chicken.position = LastGround().position + Vector3.up;
        for (int i = 0; i < 6000 && Find<EndlessResultView>("EndlessResultView") == null; i++) Player.Frame();
        // The prefs file is fresh, so this first score also becomes the best, and both result
        // texts must match it.
        int score = GameUIScore.Instance.GetScoreNum();
        Assert.True(score >= 1);
        Assert.Equal(score, GlobalData.Instance.bestScore);
        Assert.Equal(score.ToString(), Find<Text>("EndlessResultView/Score").text);
        Assert.Equal(score.ToString(), Find<Text>("EndlessResultView/Best").text);
        Assert.Equal("img_0_4", chicken.GetComponent<Image>().sprite.name);
        Assert.Contains("♪ Sound plays finalmg", log.ToString());
        Assert.False(Find<Transform>("EndlessModeView/Panel/BG0").gameObject.activeSelf);
        // The tone is still loud: the notes stop with the run and the last ones are gone within 1.2 s.
        Player.Wait(1.3f);
        Assert.Null(GameObject.Find("SoundFlyGame(Clone)"));
        // Back closes both the result and endless views within its 0.7 s transition and leaves the
        // main menu.
        Assert.True(Player.Click("EndlessResultView/BackBtn"));
        Player.Wait(0.7f);
        Assert.Null(Find<EndlessResultView>("EndlessResultView"));
        Assert.Null(Find<EndlessModeView>("EndlessModeView"));
        Assert.NotNull(Find<MainMenuView>("MainMenuView"));
    }

    [Fact]
    public void OnlyLandingOnANewPlatformScores()
    {
        OpenEndless();
        Text score = Find<Text>("EndlessModeView/Score/ScoreText");
        // A one-unit lift drops the chicken back onto ground it already stood on, which must leave
        // the score at 0. Only the later placement on LastGround scores.
        chicken.position += Vector3.up;
        Player.Wait(1);
        Assert.Equal("0", score.text);
        chicken.position = LastGround().position + Vector3.up;
        Player.Wait(1);
        Assert.Equal("1", score.text);
        Assert.Contains("♪ Sound plays point", log.ToString());
    }

    [Fact]
    public void SectionsOneToThreeComeOnceThenFiveToSevenEachPastTheLastFinish()
    {
        OpenEndless();
        Transform content = Find<Transform>("EndlessModeView/Map/LevelContent");
        // Shifting the content 20 left each frame makes the map add sections until eight exist.
        while (content.childCount < 8)
        {
            content.localPosition += Vector3.left * 20;
            Player.Frame();
        }
        // Reversed with 7 - i, so sections[0] is the oldest (last child) and sections[7] the
        // newest (child 0).
        Transform[] sections = Enumerable.Range(0, 8).Select(i => content.GetChild(7 - i)).ToArray();
        string[] names = sections.Select(s => s.name.Replace("(Clone)", "")).ToArray();
        // The first three, sorted, must be exactly Level1 to Level3 in any order. The other five
        // each come from Level5 to Level7, and repeats are allowed.
        Assert.Equal(new[] { "Level1", "Level2", "Level3" }, names.Take(3).OrderBy(n => n));
        Assert.All(names.Skip(3), n => Assert.Contains(n, new[] { "Level5", "Level6", "Level7" }));
        for (int i = 1; i < 8; i++)
        {
            Transform finish = sections[i - 1].Find("Finish");
            Assert.False(finish.gameObject.activeSelf);
            // Each section starts 630 right of the previous one's Finish. For example, a section
            // at x = 1000 with Finish at local 2000 puts the next one at 3630, checked to one
            // decimal place.
            Assert.Equal(sections[i - 1].localPosition.x + finish.localPosition.x + 630, sections[i].localPosition.x, 1);
        }
    }

    [Fact]
    public void RaisingTheSliderLowersTheThresholdsAndIsKept()
    {
        OpenEndless();
        // The quiet tone leaves the chicken at its start. With the slider at 1 the same tone moves
        // it, and a 0.3 tone lifts it more than 10 above rest within 0.2 s.
        Tone(0.05f);
        Player.Wait(1);
        Assert.Equal(-300, chicken.localPosition.x, 0);
        Assert.True(Player.Slide("EndlessModeView/Slider", 1));
        Player.Wait(1);
        Assert.True(chicken.localPosition.x > -300);
        float restY = chicken.localPosition.y;
        Tone(0.3f);
        Player.Wait(0.2f);
        Assert.True(chicken.localPosition.y > restY + 10);
        // The slider value is stored under lingmin and, after Restart on the same prefs file,
        // comes back into the slider.
        Assert.Equal(1, PlayerPrefs.GetFloat("lingmin"));

        Restart();
        OpenEndless();
        Assert.Equal(1, Find<Slider>("EndlessModeView/Slider").value);
        Tone(0.3f);
        Assert.True(Player.Slide("EndlessModeView/Slider", 0.5f));
        // Checked on every frame, so a jump lasting even one frame fails the test.
        for (int i = 0; i < 60; i++)
        {
            Player.Frame();
            Assert.Equal(restY, chicken.localPosition.y, 0);
        }
    }
}
