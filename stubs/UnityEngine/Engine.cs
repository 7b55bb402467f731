// Stand-in for the Unity engine: the small player loop that runs the scripts. It keeps the live
// objects, calls Awake, Start and Update, carries out Destroy and scene switches at the end of a
// frame, and prints a script's exception and goes on, as Unity does. The example builds the scenes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> live = new List<GameObject>();
        static readonly List<(Object obj, float left)> doomed = new List<(Object, float)>();
        static List<MonoBehaviour> sleeping;
        static string nextScene;

        /// <summary>Builds the named scene's objects; set by the program that plays Unity's part.</summary>
        public static Action<string> BuildScene;
        /// <summary>Every exception a script has thrown, as printed.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        public static bool QuitRequested { get; internal set; }

        /// <summary>Starts afresh: no objects, PlayerPrefs read from dataPath, then the scene is built.</summary>
        public static void Start(string scene, int width, int height, string dataPath)
        {
            foreach (GameObject go in live) go.destroyed = true;
            live.Clear();
            doomed.Clear();
            Errors.Clear();
            QuitRequested = false;
            Screen.width = width;
            Screen.height = height;
            Application.persistentDataPath = dataPath;
            PlayerPrefs.Load();
            Input.Clear();
            Load(scene);
        }

        public static IEnumerable<GameObject> Objects => live.Where(go => !go.destroyed);

        /// <summary>A blank asset object that is in no scene, to be instantiated.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, true);

        /// <summary>Runs one frame: Start where due, Update on every live script, then the end of the frame.</summary>
        public static void Frame()
        {
            List<MonoBehaviour> scripts = live.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour s in scripts)
                if (!s.started && s.enabled && s != null)
                {
                    s.started = true;
                    Call(s, "Start");
                }
            foreach (MonoBehaviour s in scripts)
                if (s.started && s.enabled && s != null)
                    Call(s, "Update");
            Input.Clear();
            for (int i = 0; i < doomed.Count; i++)
                doomed[i] = (doomed[i].obj, doomed[i].left - Time.deltaTime);
            EndOfFrame();
        }

        internal static void Register(GameObject go) => live.Add(go);

        internal static void Awaken(MonoBehaviour script)
        {
            if (sleeping != null) sleeping.Add(script);
            else Call(script, "Awake");
        }

        internal static void DestroyLater(Object obj, float t)
        {
            if (obj != null) doomed.Add((obj, t));
        }

        internal static void RequestScene(string name) => nextScene = name;

        static void EndOfFrame()
        {
            if (nextScene != null)
            {
                string name = nextScene;
                nextScene = null;
                foreach (GameObject go in live.Where(go => !go.keep)) go.destroyed = true;
                Load(name);
            }
            List<(Object obj, float left)> due = doomed.Where(d => d.left <= 1e-4f).ToList();
            doomed.RemoveAll(d => d.left <= 1e-4f);
            // A component counts as destroyed with its object.
            foreach ((Object obj, float _) in due) obj.destroyed = true;
            live.RemoveAll(go => go.destroyed);
        }

        static void Load(string scene)
        {
            SceneManager.active = new Scene(scene);
            sleeping = new List<MonoBehaviour>();
            BuildScene?.Invoke(scene);
            List<MonoBehaviour> built = sleeping;
            sleeping = null;
            foreach (MonoBehaviour script in built) Call(script, "Awake");
            live.RemoveAll(go => go.destroyed);
        }

        static void Call(MonoBehaviour script, string method)
        {
            MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                m?.Invoke(script, null);
            }
            catch (TargetInvocationException e)
            {
                Errors.Add(e.InnerException);
                Console.Error.WriteLine(e.InnerException);
            }
        }
    }
}
