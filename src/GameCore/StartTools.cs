using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace GameCore
{
    /// <summary>
    /// A game version "major.minor.patch[.build]": parsed from the settings, saved on the device,
    /// compared, and shown as text.
    /// </summary>
    public class VersionTool : IComparable<VersionTool>
    {
        /// <summary>The placeholder for the version's file in a resource URL.</summary>
        public const string PackVer = "{0}";

        private const string SaveKey = "GameVersion";

        public int Major { get; private set; }
        public int Minor { get; private set; }
        public int Patch { get; private set; }
        public int Build { get; private set; }

        public static VersionTool FromString(string version)
        {
            var v = new VersionTool();
            var parts = (version ?? string.Empty).Trim().Split('.');
            int Part(int i) => i < parts.Length && int.TryParse(parts[i], out var n) ? n : 0;
            v.Major = Part(0);
            v.Minor = Part(1);
            v.Patch = Part(2);
            v.Build = Part(3);
            return v;
        }

        /// <summary>The version last saved on this device.</summary>
        public static VersionTool FromLocal() => FromString(PlayerPrefs.GetString(SaveKey, string.Empty));

        public void Save()
        {
            PlayerPrefs.SetString(SaveKey, ToString());
            PlayerPrefs.Save();
        }

        public string ToVerString() => Build > 0 ? $"{Major}.{Minor}.{Patch}({Build})" : $"{Major}.{Minor}.{Patch}";

        public override string ToString() => $"{Major}.{Minor}.{Patch}.{Build}";

        public int CompareTo(VersionTool other)
        {
            if (other == null) return 1;
            int c = Major.CompareTo(other.Major);
            if (c == 0) c = Minor.CompareTo(other.Minor);
            if (c == 0) c = Patch.CompareTo(other.Patch);
            return c;
        }

        public static bool operator >(VersionTool a, VersionTool b) => a != null && a.CompareTo(b) > 0;
        public static bool operator <(VersionTool a, VersionTool b) => b > a;
    }

    /// <summary>
    /// The texts shown before the tables are loaded (login and loading messages), read from the
    /// asset Fishing/bootstrapi18n: one object of texts per language. A missing text shows its key.
    /// </summary>
    public class Boostrapi18n
    {
        private static Boostrapi18n instance;
        public static Boostrapi18n Instance => instance ??= new Boostrapi18n();

        private readonly Dictionary<string, Dictionary<string, string>> texts = new Dictionary<string, Dictionary<string, string>>();

        private Boostrapi18n()
        {
            var asset = Resources.Load<TextAsset>("Fishing/bootstrapi18n");
            if (asset == null || string.IsNullOrWhiteSpace(asset.text))
                return;
            foreach (var lang in JObject.Parse(asset.text).Properties())
                texts[lang.Name] = lang.Value.ToObject<Dictionary<string, string>>();
        }

        public string GetText(string key)
        {
            var lang = PlayerPrefs.GetString("Setting_Lang", "en");
            if ((texts.TryGetValue(lang, out var t) || texts.TryGetValue("en", out t)) && t.TryGetValue(key, out var text))
                return text;
            return key;
        }
    }

    /// <summary>The graphics quality level: chosen once for the device, then as the player sets it.</summary>
    public static class QualityManager
    {
        private const string SaveKey = "QualityLevel";

        public static void AutoSetQualityLevel()
        {
            int level = PlayerPrefs.GetInt(SaveKey, -1);
            if (level < 0)
                level = QualitySettings.names.Length - 1;
            QualitySettings.SetQualityLevel(level, true);
        }

        public static void ChangeQuality(int level)
        {
            level = Mathf.Clamp(level, 0, QualitySettings.names.Length - 1);
            QualitySettings.SetQualityLevel(level, true);
            PlayerPrefs.SetInt(SaveKey, level);
        }
    }
}
