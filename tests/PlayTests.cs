/*
 * Plays levels by swiping the player from cell to cell, then checks the points, the win and loss
 * flags, the overlays, the saved progress and the scene. By the numbers asserted, level 1 starts
 * with 90 points, a straight swap costs 10 and a diagonal one 15. Engine.Errors is checked because
 * the engine prints a script's exception and goes on, so nothing else would fail.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
    [Fact]
    public void SolvingLevelOneWinsWithNoPointsLeftAndNextOpensLevelTwo()
    {
        PlayFromMenu();
        createRecs board = Script<createRecs>();
        string[] path = new Levels().Smissions56[0].Split(',');
        // SwipeAlong swipes the cells from the end of the list back, so with the first cell
        // skipped it stops one swap short: for a solution a,b,c it swipes c then b, and a is left
        // for the swipe below.
        SwipeAlong(string.Join(",", path.Skip(1)));
        Assert.Equal(10, board.Points);

        // A diagonal costs 15: with 10 points left it is refused.
        SwipeTo(29);
        Assert.Equal(10, board.Points);
        Assert.False(board.GameWin || board.GameLoose);

        SwipeTo(int.Parse(path[0]));
        Assert.True(board.GameWin);
        Assert.Equal(0, board.Points);
        Assert.Equal(2, PlayerPrefs.GetInt("S1level"));
        Assert.Single(Named("LevelUp(Clone)"));

        Do(Tap(Find("Next(Clone)")), "wait 12");
        Assert.Equal("SampleScene", Scene);
        Assert.Equal(2, Variables.StageLv);
        // The board is looked up again, since the old one went with its scene.
        Assert.Equal(100, Script<createRecs>().Points);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void EachSwapCostsItsPointsCountsItsColourAndBlocksTheCellLeft()
    {
        PlayFromMenu();
        createRecs board = Script<createRecs>();
        SwipeTo(2);
        Assert.Equal(80, board.Points);
        Assert.Equal(1, board.RemainingColors[2]);
        SwipeTo(9);
        Assert.Equal(65, board.Points);
        Assert.Equal(0, board.RemainingColors[2]);
        Assert.Equal(2, Named("Blocked(Clone)").Count());

        // Back onto a blocked cell: refused, nothing spent, nothing thrown.
        Vector3 blocked = Named("Blocked(Clone)").First().transform.position, at = Player.transform.position;
        SwipeTo(blocked);
        Assert.Equal(65, board.Points);
        Assert.Equal(at, Player.transform.position);
        Assert.Equal(0, board.RemainingColors[2]);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SpendingThePointsLosesAndEscapeRestarts()
    {
        PlayFromMenu();
        createRecs board = Script<createRecs>();
        // Each of the six is a diagonal step, so 6 × 15 = 90, all the points.
        foreach (int cell in new[] { 8, 15, 22, 29, 24, 17 }) SwipeTo(cell);
        Assert.Equal(0, board.Points);
        Assert.True(board.GameLoose);
        Assert.Single(Named("Failed(Clone)"));
        Assert.Empty(Named("Next(Clone)"));

        Do("key escape", "wait 1");
        Assert.Equal(90, Script<createRecs>().Points);
        Assert.Empty(Named("Failed(Clone)"));
    }

    [Fact]
    public void BoxedInLosesAndLevelsOpensTheGrid()
    {
        PlayFromMenu();
        createRecs board = Script<createRecs>();
        // Seven straight swaps leave 90 - 7 × 10 = 20. Cell 6 is in the last column of row 0, and
        // its neighbours 5, 11 and 12 are all cells the player has left.
        foreach (int cell in new[] { 2, 3, 4, 5, 11, 12, 6 }) SwipeTo(cell);
        Assert.Equal(20, board.Points);
        Assert.True(board.GameLoose);

        Do(Tap(Find("Levels(Clone)")), "wait 12");
        Assert.Equal("Stage56", Scene);
    }

    [Fact]
    public void WinningTheLastLevelOfStageOneUnlocksStageTwo()
    {
        Saved(() => PlayerPrefs.SetInt("S1level", 12));
        PlayFromMenu();
        Assert.Equal(12, Variables.StageLv);
        // Index 11 holds level 12, and the whole solution is swiped, down to its first cell.
        SwipeAlong(new Levels().Smissions56[11]);
        Assert.Equal("unlocked", PlayerPrefs.GetString("Stage2"));
        Assert.Equal(1, PlayerPrefs.GetInt("S2level"));

        Do(Tap(Find("Next(Clone)")), "wait 12");
        Assert.Equal("Stage66", Scene);
        Assert.Equal(2, Variables.Stage);
    }

    [Fact]
    public void PauseOverlayResumesRestartsAndOpensTheGrid()
    {
        PlayFromMenu();
        Do("tap 5.77 11.4", "wait 12");
        Assert.True(Script<createRecs>().GamePaused);
        Assert.Single(Named("GamePause(Clone)"));
        Assert.Empty(Engine.Errors);

        Do("tap 0 -1", "wait 12");
        Assert.False(Script<createRecs>().GamePaused);
        Assert.Empty(Named("GamePause(Clone)"));
        SwipeTo(2);
        Assert.Equal(80, Script<createRecs>().Points);

        Do("tap 5.77 11.4", "wait 12", "tap 3.5 -0.25", "wait 12");
        Assert.Equal(90, Script<createRecs>().Points);
        Assert.Single(Named("player,0,0"));
        // Assert.Equal goes through Vector3.Equals, which accepts a distance below 1e-5, so the
        // position can be compared as written.
        Assert.Equal(new Vector3(-5.63f, 6.25f, -3), Player.transform.position);

        Do("tap 5.77 11.4", "wait 12", "tap -3.5 -0.25", "wait 12");
        Assert.Equal("Stage56", Scene);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SolutionDrawsTheStoredPathAndUsesAHint()
    {
        PlayFromMenu();
        Do("tap -5.6 11.4", "wait 12");
        Assert.Equal(Cells(new Levels().Smissions56[0]), Borders());
        Assert.Equal(2, PlayerPrefs.GetInt("RewardedV"));
        Assert.False(Script<createRecs>().RewardedWindow);
    }
}
