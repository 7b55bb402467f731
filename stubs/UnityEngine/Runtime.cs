// Stand-in for the Unity engine: the application, time, logging and resources.
using System;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath { get; internal set; }
        /// <summary>Ends the run; the program that runs the frames stops.</summary>
        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class Time
    {
        /// <summary>A fixed step of 60 frames a second.</summary>
        public static float deltaTime => 1f / 60;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Resources
    {
        public static void UnloadUnusedAssets() { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public Scene(string name) { this.name = name; }
        public string name { get; }
    }

    public static class SceneManager
    {
        internal static Scene active;
        /// <summary>Switches at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
        public static Scene GetActiveScene() => active;
    }
}
