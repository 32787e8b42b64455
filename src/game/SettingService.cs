/*
 * Reads and writes the player's settings through PlayerPrefs, one Setting_ key each, and a key
 * that was never written reads as a default. The four switches default to true and the language to
 * "en" until Init copies the defaults from the global config table, so Init must run before the
 * first read for the table's defaults to apply.
 */
using cfg;
using UnityEngine;

namespace game
{
    /// <summary>The player's settings: music, sound, vibration, notices, language and weight unit.</summary>
    public interface ISettingService
    {
        bool Music { get; set; }
        bool Sound { get; set; }
        bool Vibration { get; set; }
        bool Notice { get; set; }
        string Lang { get; set; }
        int UnitOfWeight { get; set; }
    }

    /// <summary>
    /// Settings kept in PlayerPrefs; a setting the player never changed has the default from the
    /// global config table.
    /// </summary>
    public class DefaultSettingService : ISettingService
    {
        /// <summary>
        /// A value saved in PlayerPrefs always wins over these defaults; they only matter for keys
        /// that were never written.
        /// </summary>
        private bool defaultMusic = true;
        private bool defaultSound = true;
        private bool defaultVibration = true;
        private bool defaultNotice = true;
        private string defaultLang = "en";

        public void Init(Tables tables)
        {
            var global = tables?.TbGlobalConfig;
            // With no tables or no global config, the built-in defaults stay and nothing throws.
            if (global == null)
                return;
            defaultMusic = global.MusicSetting;
            defaultSound = global.SoundSetting;
            defaultVibration = global.VibrateSetting;
            defaultNotice = global.NoticeSetting;
            defaultLang = global.LanguageSetting;
        }

        public bool Music
        {
            get => GetBool("Setting_Music", defaultMusic);
            set => SetBool("Setting_Music", value);
        }

        public bool Sound
        {
            get => GetBool("Setting_Sound", defaultSound);
            set => SetBool("Setting_Sound", value);
        }

        public bool Vibration
        {
            get => GetBool("Setting_Vibration", defaultVibration);
            set => SetBool("Setting_Vibration", value);
        }

        public bool Notice
        {
            get => GetBool("Setting_Notice", defaultNotice);
            set => SetBool("Setting_Notice", value);
        }

        public string Lang
        {
            get => PlayerPrefs.GetString("Setting_Lang", defaultLang);
            set => PlayerPrefs.SetString("Setting_Lang", value);
        }

        public int UnitOfWeight
        {
            // There is no config default here: a player who never picked a unit reads 0.
            get => PlayerPrefs.GetInt("Setting_UnitOfWeight", 0);
            set => PlayerPrefs.SetInt("Setting_UnitOfWeight", value);
        }

        /// <summary>
        /// Booleans are stored as ints, and any nonzero value, such as 2, reads as true.
        /// </summary>
        private static bool GetBool(string key, bool defaultValue) => PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;

        private static void SetBool(string key, bool value) => PlayerPrefs.SetInt(key, value ? 1 : 0);
    }
}
