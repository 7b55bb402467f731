/*
 * Taps the menu, settings, how-to-play, stage and level-grid screens and presses escape, then
 * checks the active scene, the overlays cloned and what PlayerPrefs holds. A tap spans three
 * frames and is followed here by twelve more before anything is read, while a key gets one frame.
 * Saved values reach a run only through the file, which Saved writes and Start reads back.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void PlayOpensTheHighestUnlockedStageAtItsSavedLevel()
    {
        // Saved runs its own Start and writes the file, so the PlayFromMenu that follows reads
        // Stage2 and S2level back from it, as a later run would.
        Saved(() =>
        {
            PlayerPrefs.SetString("Stage2", "unlocked");
            PlayerPrefs.SetInt("S2level", 5);
        });
        PlayFromMenu();
        Assert.Equal("SampleScene", Scene);
        Assert.Equal((2, 5), (Variables.Stage, Variables.StageLv));
        Assert.Equal(35, Engine.Objects.Count(go => go.name.StartsWith("Rect,")));
    }

    [Fact]
    public void MenuButtonsOpenTheirScreensAndEscapeQuits()
    {
        // Each pass calls Start, which destroys every object and builds Menu again, so each button
        // is tapped from a fresh menu.
        foreach ((string tap, string scene) in new[] { ("tap -2.318 -8.34", "StageLevels"), ("tap 1.57 -8.62", "Settings"), ("tap 4.81 -6.4", "HowToPlay") })
        {
            Start();
            Do(tap, "wait 12");
            Assert.Equal(scene, Scene);
        }
        Start();
        Do("key escape");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void SettingsToggleMusicAndVolumeWithTheirOverlaysAndSaveThem()
    {
        Start();
        Do("tap 1.57 -8.62", "wait 12", "tap 2 0", "wait 12");
        Assert.Equal("OFF", PlayerPrefs.GetString("Music"));
        Assert.Equal(new Vector3(2, 0, -2), Find("Off(Clone)").transform.position);
        Do("tap -2 0", "wait 12");
        Assert.Equal("OFF", PlayerPrefs.GetString("Volume"));
        Assert.Equal(2, Named("Off(Clone)").Count());

        Do("tap 2 0", "wait 12");
        Assert.Equal("ON", PlayerPrefs.GetString("Music"));
        Assert.Equal(new Vector3(-2, 0, -2), Find("Off(Clone)").transform.position);

        Do("tap 5 10.5", "wait 12");
        Assert.Equal("Menu", Scene);
        Start();
        // Start reloads PlayerPrefs from the file, and nothing in the test saves it, so these are
        // the values the settings screen wrote to disk itself; with no file, both would be empty
        // strings.
        Assert.Equal(("ON", "OFF"), (PlayerPrefs.GetString("Music"), PlayerPrefs.GetString("Volume")));
        Do("tap 1.57 -8.62", "wait 12", "key escape");
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void HowToPlayBackAndEscapeOpenTheMenu()
    {
        Start();
        Do("tap 4.81 -6.4", "wait 12", "tap 5 10.5", "wait 12");
        Assert.Equal("Menu", Scene);
        Do("tap 4.81 -6.4", "wait 12", "key escape");
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void StageSelectRefusesALockedStageAndOpensAnOpenOne()
    {
        Start();
        Do("tap -2.318 -8.34", "wait 12", "tap 0 0.5", "wait 12");
        Assert.Equal("StageLevels", Scene);
        Do("tap 5 10.5", "wait 12");
        Assert.Equal("Menu", Scene);

        Saved(() => PlayerPrefs.SetString("Stage2", "unlocked"));
        Start();
        Do("tap -2.318 -8.34", "wait 12", "tap 0 0.5", "wait 12");
        Assert.Equal("Stage66", Scene);
        Assert.Equal(2, Variables.Stage);
    }

    [Fact]
    public void LevelGridShowsProgressAndOpensOnlyOpenLevels()
    {
        Saved(() => PlayerPrefs.SetInt("S1level", 3));
        Start();
        Do("tap -2.318 -8.34", "wait 12", "tap 0 5", "wait 12");
        Assert.Equal("Stage56", Scene);
        Assert.Equal(2, Named("level(Clone)").Count());
        Assert.Equal(new Vector3(-4, 4, -2), Find("Curlevel(Clone)").transform.position);
        Assert.Equal(9, Named("Lockedlevel(Clone)").Count());

        Do("tap -1.5 1.5", "wait 12");
        Assert.Equal("Stage56", Scene);
        Do("tap 3.5 6.5", "wait 12");
        Assert.Equal("SampleScene", Scene);
        Assert.Equal(2, Variables.StageLv);

        // The escape's own frame carries out the scene switch at its end, when only Awake has run;
        // the wait runs one more frame, in which the new scene's scripts get their Start.
        Do("key escape", "wait 1", "tap -2.318 -8.34", "wait 12", "tap 0 5", "wait 12", "tap 5 10.5", "wait 12");
        Assert.Equal("StageLevels", Scene);
        Do("tap 0 5", "wait 12", "key escape");
        Assert.Equal("StageLevels", Scene);
    }
}
