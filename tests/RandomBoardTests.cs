/*
 * Tests of the random-board mode: each test starts the game through OpenRandomBoard, which seeds
 * Unity's random generator just before the random-board button is pressed, so a given seed always
 * produces the same board. The tests then drive play with scripted taps and swipes. They check the
 * generated board's objects, that the solution createRecs stores wins, and that the hint draws
 * that same path before and after a restart. They also check that generation finishes for a range
 * of seeds and that the menu's Play button leaves random mode.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class RandomBoardTests : GameTest
{
    /// <summary>Menu, Levels, then the random-board button with the generator seeded.</summary>
    void OpenRandomBoard(int seed)
    {
        Start();
        Do("tap -2.318 -8.34", "wait 12");
        // The seed is set after the Levels screen has loaded and before the button that builds the
        // board, so the generator's draws for the board come from this seed.
        UnityEngine.Random.InitState(seed);
        Do("tap 0 -8.5", "wait 12");
    }

    [Fact]
    public void RandomBoardIsSolvableAndAWinBringsANewOne()
    {
        OpenRandomBoard(1);
        Assert.Equal("SampleScene", Scene);
        Assert.True(Variables.RandomStage);
        // Seed 1 gives 29 "Rect," objects, one player and a board string of 37 comma-separated
        // parts; the part count is checked again on the next board.
        Assert.Equal(29, Engine.Objects.Count(go => go.name.StartsWith("Rect,")));
        Assert.Single(Engine.Objects, go => go.name.StartsWith("player,"));
        string board = Variables.RandomLevel;
        Assert.Equal(37, board.Split(',').Length);

        // The path SolveLevel found from the player's cell for the board's budget.
        SwipeAlong(createRecs.LevelSolution);
        Assert.True(Script<createRecs>().GameWin);

        Do(Tap(Find("Next(Clone)")), "wait 12");
        Assert.Equal("SampleScene", Scene);
        // A win followed by Next builds a fresh board, so the saved board string changes but keeps
        // the same shape.
        Assert.NotEqual(board, Variables.RandomLevel);
        Assert.Equal(37, Variables.RandomLevel.Split(',').Length);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SolutionOnARandomBoardDrawsItsOwnPathAcrossARestart()
    {
        OpenRandomBoard(1);
        // The path SolveLevel found for the board, which the generator keeps.
        string path = createRecs.LevelSolution;
        (float, float)[] cells = Cells(path);
        // The hint draws borders along the stored path's cells, and the hint count falls from the
        // first-run 3 to 2.
        Do("tap -5.6 11.4", "wait 12");
        Assert.Equal(cells, Borders());
        Assert.Equal(2, PlayerPrefs.GetInt("RewardedV"));
        // After the taps between the two hint taps, the hint draws the same cells again, so the
        // board and its solution are kept; the count drops to 1.
        Do("tap 3.17 11.4", "wait 12", "tap -5.6 11.4", "wait 12");
        Assert.Equal(cells, Borders());
        Assert.Equal(1, PlayerPrefs.GetInt("RewardedV"));

        SwipeAlong(path);
        Assert.True(Script<createRecs>().GameWin);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AWinningMoveThatBoxesThePlayerInStillWins()
    {
        // Seed 353: the player stands in cell 21, and the path ends in corner cell 30 with 23, 24
        // and 29 blocked.
        OpenRandomBoard(353);
        Assert.Single(Named("player,2,3"));
        Assert.Equal("30,29,23,24,18,17,16,15,14,", createRecs.LevelSolution);
        SwipeAlong(createRecs.LevelSolution);
        Assert.Single(Named("LevelUp(Clone)"));
        Assert.Single(Named("Next(Clone)"));
        Assert.Empty(Named("Failed(Clone)"));
        Assert.False(Script<createRecs>().GameLoose);
    }

    [Fact]
    public async Task GenerationEndsOnEverySeed()
    {
        // Seed 35 gives a first board whose chosen start cell no budget solves.
        Task run = Task.Run(() =>
        {
            // The loop runs on a background task, so a board that never finishes generating fails
            // at the 60-second limit instead of hanging the run.
            for (int seed = 0; seed < 40; seed++)
            {
                OpenRandomBoard(seed);
                // Every seed must leave a non-empty solution and exactly one player.
                Assert.NotEqual("", createRecs.LevelSolution);
                Assert.Single(Engine.Objects, go => go.name.StartsWith("player,"));
            }
        });
        Assert.True(await Task.WhenAny(run, Task.Delay(TimeSpan.FromSeconds(60))) == run, "a random board was still being generated");
        // Awaiting the task rethrows any assertion that failed inside the loop.
        await run;
    }

    [Fact]
    public void PlayOnTheMenuAfterARandomBoardOpensTheSavedLevel()
    {
        OpenRandomBoard(1);
        Do("key escape", "wait 1");
        Assert.Equal("Menu", Scene);
        Do("tap 0 -2.64", "wait 12");
        // After escaping to the menu, Play opens the saved level, with 90 points and the player at
        // cell 0,0, instead of another random board.
        Assert.False(Variables.RandomStage);
        Assert.Equal(90, Script<createRecs>().Points);
        Assert.Single(Named("player,0,0"));
    }
}
