using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game through the example's scenes on a fresh PlayerPrefs folder, as a user would: typed
/// commands, frames, and what the scene then holds. The game's log is kept in Log.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid());
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter Log = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(Log);
        // A new run of the game starts with the static state it had when it was loaded.
        foreach (Type type in new[] { typeof(Variables), typeof(ResolutionRecord) })
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public))
                field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            type.TypeInitializer?.Invoke(null, null);
        }
    }

    public void Dispose()
    {
        Console.SetOut(console);
        if (Directory.Exists(folder)) Directory.Delete(folder, true);
    }

    /// <summary>An earlier run that ended with these values saved.</summary>
    protected void Saved(Action save)
    {
        Start();
        save();
        PlayerPrefs.Save();
    }

    protected void Start(string scene = "Menu", int width = 1080, int height = 1920)
    {
        Game.Start(scene, width, height, folder);
    }

    protected void Do(params string[] commands)
    {
        foreach (string command in commands) Game.Run(command, Log);
    }

    protected static string Scene => SceneManager.GetActiveScene().name;

    protected static IEnumerable<GameObject> Named(string name) => Engine.Objects.Where(go => go.name == name);

    protected static GameObject Find(string name) => Named(name).Single();

    protected static T Script<T>() where T : Component => Engine.Objects.Select(go => go.GetComponent<T>()).Single(s => s != null);

    protected static string At(float x, float y) => string.Create(CultureInfo.InvariantCulture, $"{x} {y}");

    protected static string Tap(GameObject go) => "tap " + At(go.transform.position.x, go.transform.position.y);

    /// <summary>From the menu, Play: on a first run, stage 1 level 1.</summary>
    protected void PlayFromMenu()
    {
        Start();
        Do("tap 0 -2.64", "wait 12");
    }

    protected static GameObject Player => Engine.Objects.Single(go => go.name.StartsWith("player,"));

    /// <summary>The tile that starts in a cell, numbered from 1 row by row, six to a row.</summary>
    protected static GameObject Tile(int cell) => Engine.Objects.Single(go => go.name.StartsWith($"Rect,{(cell - 1) % 6},{(cell - 1) / 6},"));

    /// <summary>Swipes the player onto a cell it has not been on, and lets the swap finish.</summary>
    protected void SwipeTo(int cell) => SwipeTo(Tile(cell).transform.position);

    /// <summary>Swipes from the player to a point, and lets a swap finish.</summary>
    protected void SwipeTo(Vector3 to)
    {
        Vector3 from = Player.transform.position;
        Do("swipe " + At(from.x, from.y) + " " + At(to.x, to.y), "wait 5");
    }

    /// <summary>Where the tiles of a path stand before any move, in the path's order.</summary>
    protected static (float, float)[] Cells(string path) =>
        path.TrimEnd(',').Split(',').Select(cell => Tile(int.Parse(cell)).transform.position).Select(p => (p.x, p.y)).ToArray();

    /// <summary>Where Solution's borders stand, in the order they were drawn.</summary>
    protected static (float, float)[] Borders() => Named("SwipeBorder(Clone)").Select(go => (go.transform.position.x, go.transform.position.y)).ToArray();

    /// <summary>Swipes along a stored solution, which lists the cells from the last one back.</summary>
    protected void SwipeAlong(string solution)
    {
        foreach (string cell in solution.TrimEnd(',').Split(',').Reverse()) SwipeTo(int.Parse(cell));
    }
}
