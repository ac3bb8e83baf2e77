// Stand-in for Unity's PlayerPrefs (see README): typed keys kept in PlayerPrefs.json under
// Application.persistentDataPath, written on every change.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // 值以类型前缀保存："i:5"、"f:0.8"、"s:文本"
        static Dictionary<string, string> prefs;
        static string loadedFrom;
        static readonly object gate = new object();

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, string> Prefs
        {
            get
            {
                string file = FilePath;
                if (prefs == null || loadedFrom != file)
                {
                    prefs = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
                    loadedFrom = file;
                }
                return prefs;
            }
        }
        /// <summary>
        /// Unlike Unity, which keeps set values in memory until Save or quit, every set here
        /// rewrites the whole file before returning.
        /// </summary>
        static void Set(string key, string value) { lock (gate) { Prefs[key] = value; Save(); } }
        static string Get(string key, char type)
        {
            lock (gate) return Prefs.TryGetValue(key, out string v) && v[0] == type ? v.Substring(2) : null;
        }

        public static void SetInt(string key, int value) => Set(key, "i:" + value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, "f:" + value.ToString("R", CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, "s:" + value);
        public static int GetInt(string key, int defaultValue = 0) =>
            Get(key, 'i') is string v ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) =>
            Get(key, 'f') is string v ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Get(key, 's') ?? defaultValue;
        public static bool HasKey(string key) { lock (gate) return Prefs.ContainsKey(key); }
        public static void DeleteKey(string key) { lock (gate) if (Prefs.Remove(key)) Save(); }
        public static void Save() { lock (gate) File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs)); }
    }
}
