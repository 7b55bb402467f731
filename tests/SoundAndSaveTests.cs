/*
 * Tests of the music objects, the Music setting and the level save. The menu music object must
 * survive moving between menu screens, and the game scene brings its own looping music, which
 * drops to 0.3 volume while paused and returns to 1. Music off must persist across a restart and
 * mute both players. The level data must be written to the "save" key and read back on the next
 * start. The last test checks that a tap in TouchTest destroys the tapped tile and logs it.
 */
using UnityEngine;
using Xunit;

public class SoundAndSaveTests : GameTest
{
    [Fact]
    public void MenuMusicLastsAcrossMenusAndGivesWayToGameMusicThatPauseDims()
    {
        Start();
        BackgSound menuMusic = Script<BackgSound>();
        Assert.True(menuMusic.audioSource.isPlaying);
        Do("tap 1.57 -8.62", "wait 12");
        // Assert.Same requires the very same instance, so the menu music was carried over rather
        // than recreated.
        Assert.Same(menuMusic, Script<BackgSound>());
        Assert.Equal(1, menuMusic.audioSource.volume);

        Do("tap 5 10.5", "wait 12", "tap 0 -2.64", "wait 12");
        Assert.Empty(Named("BackgSound"));
        AudioSource gameMusic = Script<backgSoundd>().audioSource;
        Assert.True(gameMusic.isPlaying && gameMusic.loop);
        Assert.Equal(1, gameMusic.volume);

        Do("tap 5.77 11.4", "wait 12");
        Assert.Equal(0.3f, gameMusic.volume);
        Do("tap 0 -1", "wait 12");
        Assert.Equal(1, gameMusic.volume);
    }

    [Fact]
    public void MusicOffSilencesMenuAndGameMusic()
    {
        Start();
        Do("tap 1.57 -8.62", "wait 12", "tap 2 0", "wait 12");
        Assert.Equal(0, Script<BackgSound>().audioSource.volume);

        // The second Start reads the saved Music setting, so the menu music is silent from the
        // start.
        Start();
        Assert.Equal(0, Script<BackgSound>().audioSource.volume);
        Do("tap 0 -2.64", "wait 12", "tap 5.77 11.4", "wait 12");
        Assert.Equal(0, Script<backgSoundd>().audioSource.volume);
    }

    [Fact]
    public void LevelDataIsSavedOnTheFirstRunAndReadBackOnTheNext()
    {
        Start();
        Assert.Contains(new Levels().missions56[0], PlayerPrefs.GetString("save"));

        SaveManager.Instance.levels.missions56[0] = "changed";
        SaveManager.Instance.Save();
        // The example saves PlayerPrefs when the game ends, as Unity does.
        PlayerPrefs.Save();
        Start();
        Assert.Equal("changed", SaveManager.Instance.levels.missions56[0]);
    }

    [Fact]
    public void TouchTestDestroysTheTappedTileAndLogsIt()
    {
        Start("TouchTest");
        Do("tap 0 0");
        // Only the tiles at y 3 and -3 remain, so the one at the tapped centre was destroyed.
        Assert.Equal(new[] { 3f, -3f }, System.Linq.Enumerable.Select(Named("rectsample(Clone)"), go => go.transform.position.y));
        Assert.Contains("Touched rectsample(Clone)", Log.ToString());
    }
}
