// Stand-in for Unity: PlayerPrefs, kept in memory and written by Save() to a file in the temp data folder.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        /// <summary>
        /// This dictionary starts empty in each process and only Set fills it, so values that Save
        /// wrote in an earlier run are not read back, unlike Unity, where saved prefs stay between
        /// sessions.
        /// </summary>
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);

        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Get(key, out var v) && v is string s ? s : defaultValue;
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Get(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => Get(key, out var v) && v is float f ? f : defaultValue;

        public static bool HasKey(string key)
        {
            lock (values)
                return values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            lock (values)
                values.Remove(key);
        }

        /// <summary>Writes the prefs to playerprefs.txt in the data folder (one "type key value" a line, escaped).</summary>
        public static void Save()
        {
            var sb = new StringBuilder();
            lock (values)
                foreach (var kv in values)
                {
                    string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                    string value = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : kv.Value.ToString();
                    sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(value)).Append('\n');
                }
            File.WriteAllText(Path.Combine(Application.Root, "playerprefs.txt"), sb.ToString());
        }

        private static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

        private static void Set(string key, object value)
        {
            lock (values)
                values[key] = value;
        }

        private static bool Get(string key, out object value)
        {
            lock (values)
                return values.TryGetValue(key, out value);
        }
    }
}
