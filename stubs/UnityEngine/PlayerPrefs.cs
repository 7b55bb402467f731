// Stand-in for the Unity engine: PlayerPrefs kept as JSON in a file under
// Application.persistentDataPath. Save writes it; a new run reads it back.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Stored
        {
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
        }

        static Stored prefs = new Stored();

        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        internal static void Load() =>
            prefs = System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Stored>(System.IO.File.ReadAllText(File)) : new Stored();

        /// <summary>
        /// Only this call writes the file; Unity also writes PlayerPrefs to disk by itself when the
        /// application quits.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(prefs));
        }

        public static bool HasKey(string key) => prefs.Strings.ContainsKey(key) || prefs.Ints.ContainsKey(key);
        public static string GetString(string key) => prefs.Strings.TryGetValue(key, out string s) ? s : "";
        public static int GetInt(string key) => prefs.Ints.TryGetValue(key, out int i) ? i : 0;

        public static void SetString(string key, string value)
        {
            prefs.Ints.Remove(key);
            prefs.Strings[key] = value;
        }

        public static void SetInt(string key, int value)
        {
            prefs.Strings.Remove(key);
            prefs.Ints[key] = value;
        }
    }
}
