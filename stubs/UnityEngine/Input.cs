// Stand-in for the Unity engine: touch and key input. The program playing Unity's part feeds one
// touch and the keys that go down for the next frame; they hold for that frame only.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Ended }

    public enum KeyCode { Escape = 27 }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        static Touch? touch;
        static readonly HashSet<string> keysDown = new HashSet<string>();

        /// <summary>Feeds a touch for the next frame, at a screen position in pixels.</summary>
        public static void Feed(TouchPhase phase, Vector2 position) => touch = new Touch { phase = phase, position = position };

        /// <summary>Feeds a key going down in the next frame, by Unity's name for it ("escape").</summary>
        public static void FeedKey(string name) => keysDown.Add(name);

        internal static void Clear()
        {
            touch = null;
            keysDown.Clear();
        }

        public static int touchCount => touch.HasValue ? 1 : 0;
        public static Touch GetTouch(int index) => touch.Value;
        public static Touch[] touches => touch.HasValue ? new[] { touch.Value } : new Touch[0];
        /// <summary>A fed key is held for the frame it goes down in.</summary>
        public static bool GetKeyDown(string name) => keysDown.Contains(name);
        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && keysDown.Contains("escape");
        /// <summary>As on a touch device: the button is held while a touch is.</summary>
        public static bool GetMouseButton(int button) => button == 0 && touch.HasValue && touch.Value.phase != TouchPhase.Ended;
        public static Vector3 mousePosition => touch.HasValue ? touch.Value.position : Vector2.zero;
    }
}
