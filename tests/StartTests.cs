/*
 * StartTests checks the defaults a first run writes and that Play opens stage 1, level 1, with the
 * player at its start position. StartRuleTests stores prefs through Saved before Start. It checks
 * how a later run clamps the level count, resets an unknown Music value and refills hints only
 * after enough time. It also checks that the camera size and pause-button height follow the screen
 * size.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void FirstRunWritesDefaultsAndPlayOpensTheFirstLevel()
    {
        Start();
        Assert.Equal("Menu", Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("S1level"));
        Assert.Equal("locked", PlayerPrefs.GetString("Stage2"));
        Assert.Equal("ON", PlayerPrefs.GetString("Music"));
        Assert.Equal(3, PlayerPrefs.GetInt("RewardedV"));

        Do("tap 0 -2.64", "wait 12");

        Assert.Equal("SampleScene", Scene);
        Assert.Equal((1, 1), (Variables.Stage, Variables.StageLv));
        Assert.Equal(new Vector3(-5.63f, 6.25f, -3), Find("player,0,0").transform.position);
        Assert.Empty(Engine.Errors);
    }
}

public class StartRuleTests : GameTest
{
    /// <summary>
    /// The invariant culture fixes the '/' and ':' separators, so the stored date doesn't vary with
    /// the machine's culture.
    /// </summary>
    static string HoursAgo(int hours) =>
        System.DateTime.Now.AddHours(-hours).ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);

    [Fact]
    public void LaterRunClampsLevelsRepairsSettingsAndRefillsHintsAfterTwelveHours()
    {
        Saved(() =>
        {
            PlayerPrefs.SetInt("S1level", 20);
            PlayerPrefs.SetString("Music", "loud");
            PlayerPrefs.SetInt("RewardedV", 0);
            PlayerPrefs.SetString("LastDate", HoursAgo(48));
        });
        Start();
        // Level 20 is clamped to 12, and CurLev becomes "1,12". The unknown "loud" resets to "ON",
        // and 48 hours since LastDate refills the hints to 3.
        Assert.Equal(12, PlayerPrefs.GetInt("S1level"));
        Assert.Equal("1,12", PlayerPrefs.GetString("CurLev"));
        Assert.Equal("ON", PlayerPrefs.GetString("Music"));
        Assert.Equal(3, PlayerPrefs.GetInt("RewardedV"));

        PlayerPrefs.SetInt("RewardedV", 0);
        // Only one hour has passed, so the hint count stays at 0.
        PlayerPrefs.SetString("LastDate", HoursAgo(1));
        PlayerPrefs.Save();
        Start();
        Assert.Equal(0, PlayerPrefs.GetInt("RewardedV"));
    }

    [Fact]
    public void LayoutAndCameraFitTheScreen()
    {
        Start();
        Assert.Equal(12.8f, Camera.main.orthographicSize);
        Assert.Equal(11.4f, ResolutionRecord.PauseLocY);

        // A taller 1080 by 2220 screen enlarges both the camera's orthographic size and the pause
        // button's height over the default Start's 12.8 and 11.4.
        Start("Menu", 1080, 2220);
        Assert.Equal(14.8047f, Camera.main.orthographicSize);
        Assert.Equal(13.23f, ResolutionRecord.PauseLocY);
    }
}
