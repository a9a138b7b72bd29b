// Stand-in for Unity's PlayerPrefs: key/value pairs kept in one JSON file in Engine.DataPath, loaded lazily.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs;

        static string FilePath { get { return Path.Combine(Engine.DataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs == null)
                    prefs = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                return prefs;
            }
        }

        internal static void Unload() { prefs = null; }

        public static void SetString(string key, string value) { Prefs[key] = value; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { string v; return Prefs.TryGetValue(key, out v) ? v : defaultValue; }
        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

        public static void Save()
        {
            if (prefs == null) return;
            Directory.CreateDirectory(Engine.DataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs));
        }
    }
}
