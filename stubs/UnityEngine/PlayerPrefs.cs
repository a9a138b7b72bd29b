// Stand-in for Unity's PlayerPrefs: key/value pairs kept in one JSON file in Engine.DataPath, loaded lazily.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string[]> prefs;

        static string FilePath { get { return Path.Combine(Engine.DataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, string[]> Prefs
        {
            get
            {
                if (prefs == null)
                    prefs = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string[]>();
                return prefs;
            }
        }

        internal static void Unload() { prefs = null; }

        static string Get(string key, string type)
        {
            string[] v;
            return Prefs.TryGetValue(key, out v) && v[0] == type ? v[1] : null;
        }

        public static void SetInt(string key, int value) { Prefs[key] = new[] { "i", value.ToString(CultureInfo.InvariantCulture) }; }
        public static void SetFloat(string key, float value) { Prefs[key] = new[] { "f", value.ToString("R", CultureInfo.InvariantCulture) }; }
        public static void SetString(string key, string value) { Prefs[key] = new[] { "s", value }; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { string v = Get(key, "i"); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { string v = Get(key, "f"); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, "s") ?? defaultValue; }
        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
        public static void DeleteKey(string key) { Prefs.Remove(key); }
        public static void DeleteAll() { Prefs.Clear(); }

        public static void Save()
        {
            if (prefs == null) return;
            Directory.CreateDirectory(Engine.DataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs));
        }
    }
}
