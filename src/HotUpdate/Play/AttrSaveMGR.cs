using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// Keeps a player's local settings in PlayerPrefs. onLoad picks the key space: per hero (the
    /// logged-in hero's id) or shared by every hero on the device.
    /// </summary>
    public static class AttrSaveMGR
    {
        private static string prefix = "attr_";

        public static void onLoad(object owner, bool perHero)
        {
            prefix = "attr_" + owner.GetType().Name + "_";
            if (perHero && GlobalModule.SelfData != null && GlobalModule.SelfData.HeroId != null)
            {
                prefix += GlobalModule.SelfData.HeroId.ToLong() + "_";
            }
        }

        public static string GetString(string key, string defaultValue)
        {
            return PlayerPrefs.GetString(prefix + key, defaultValue);
        }

        public static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(prefix + key, value);
            PlayerPrefs.Save();
        }
    }
}
