using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>Runs the game as Unity would and turns typed commands into touches, keys and frames.</summary>
public static class Game
{
    /// <summary>Builds the start scene and runs its first frame.</summary>
    public static void Start(string scene, int width, int height, string dataPath)
    {
        Engine.BuildScene = Scenes.Build;
        Engine.Start(scene, width, height, dataPath);
        Engine.Frame();
    }

    /// <summary>
    /// One command: tap X Y, swipe X1 Y1 X2 Y2 (world units), key escape, wait N (frames), show.
    /// A touch takes three frames: Began, Moved, Ended.
    /// </summary>
    public static void Run(string line, TextWriter output)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
        switch (words.FirstOrDefault())
        {
            case null:
                return;
            case "tap" when numbers.Length == 2 && !numbers.Any(float.IsNaN):
                Touch(numbers[0], numbers[1], numbers[0], numbers[1]);
                break;
            case "swipe" when numbers.Length == 4 && !numbers.Any(float.IsNaN):
                Touch(numbers[0], numbers[1], numbers[2], numbers[3]);
                break;
            case "key" when words.Length == 2:
                Input.FeedKey(words[1]);
                Frame();
                break;
            case "wait" when words.Length == 2 && int.TryParse(words[1], out int frames):
                for (int i = 0; i < frames; i++) Frame();
                break;
            case "show":
                output.WriteLine("scene " + SceneManager.GetActiveScene().name);
                foreach (GameObject go in Engine.Objects)
                    output.WriteLine("  " + go.name + " " + go.transform.position);
                break;
            default:
                output.WriteLine("commands: tap X Y | swipe X1 Y1 X2 Y2 | key escape | wait N | show");
                break;
        }
    }

    static void Touch(float x1, float y1, float x2, float y2)
    {
        Input.Feed(TouchPhase.Began, ToScreen(x1, y1));
        Frame();
        Input.Feed(TouchPhase.Moved, ToScreen(x2, y2));
        Frame();
        Input.Feed(TouchPhase.Ended, ToScreen(x2, y2));
        Frame();
    }

    static void Frame()
    {
        if (!Engine.QuitRequested) Engine.Frame();
    }

    /// <summary>The screen pixel that the scene's camera maps onto a world point.</summary>
    static Vector2 ToScreen(float x, float y)
    {
        Camera camera = Camera.main;
        float height = 2 * camera.orthographicSize, width = height * camera.aspect;
        return new Vector2(((x - camera.transform.position.x) / width + 0.5f) * Screen.width,
            ((y - camera.transform.position.y) / height + 0.5f) * Screen.height);
    }
}
