/*
 * Stores booleans in PlayerPrefs as 1 or 0; when reading, any stored value other than 1 counts as
 * false.
 */
using UnityEngine;

namespace HotUpdate{public static class PlayerPrefsEX
{
    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    public static bool GetBool(string key, bool defaultValue = false)
    {
        var defaultInt = defaultValue ? 1 : 0;
        return PlayerPrefs.GetInt(key, defaultInt) == 1;
    }
}}
