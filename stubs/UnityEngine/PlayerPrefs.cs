// Stand-in for the Unity engine (UnityEngine): PlayerPrefs stored in a JSON file (PlayerPrefs.FilePath). Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_values;
        static string s_loadedFrom;

        /// <summary>Stand-in only: the JSON file (relative paths are taken from the current directory).</summary>
        public static string FilePath { get; set; } = "PlayerPrefs.json";

        static Dictionary<string, object> Values
        {
            get
            {
                if (s_values != null && s_loadedFrom == FilePath) return s_values;
                s_loadedFrom = FilePath;
                s_values = new Dictionary<string, object>();
                try
                {
                    if (File.Exists(FilePath))
                        foreach (var p in JObject.Parse(File.ReadAllText(FilePath)).Properties())
                        {
                            if (p.Value.Type == JTokenType.Integer) s_values[p.Name] = p.Value.Value<int>();
                            else if (p.Value.Type == JTokenType.Float) s_values[p.Name] = p.Value.Value<float>();
                            else if (p.Value.Type == JTokenType.String) s_values[p.Name] = p.Value.Value<string>();
                        }
                }
                catch (Exception e) { Debug.LogWarning("PlayerPrefs: could not read " + FilePath + ": " + e.Message); }
                return s_values;
            }
        }

        /// <summary>
        /// Every SetInt rewrites the whole JSON file at once, while Unity keeps changes in memory
        /// and writes them to disk only on Save() or when the application quits.
        /// </summary>
        static void Set(string key, object value) { Values[key] = value; Save(); }
        static T Get<T>(string key, T defaultValue) => Values.TryGetValue(key, out var v) && v is T t ? t : defaultValue;

        public static void SetInt(string key, int value) => Set(key, value);
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);

        public static void Save()
        {
            var o = new JObject();
            foreach (var kv in Values)
            {
                if (kv.Value is int i) o[kv.Key] = i;
                else if (kv.Value is float f) o[kv.Key] = new JValue(f);
                else o[kv.Key] = (string)kv.Value;
            }
            try
            {
                string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
                if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
                File.WriteAllText(FilePath, o.ToString(Formatting.Indented));
            }
            catch (Exception e) { Debug.LogWarning("PlayerPrefs: could not write " + FilePath + ": " + e.Message); }
        }
    }
}
