/*
 * Maps the language codes from the global config table to native display names and picks the
 * active language index from the player's setting, with a config default and a fixed fallback. It
 * looks up localized strings in TbText by key and returns the key itself when no text exists.
 * Weight display scales a raw value by the selected unit factor and formats it into a localized
 * template. Init must run before GetText or SetLanguage, since both read enumLanguage and only
 * Init assigns it.
 */
using asap.core;
using cfg;
using game;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.U2D;

namespace GameCore
{
    public class ChangeLanguageEvent 
    {
        public string lang;
    }
    public static class LocalizationMgr
    {
        public static string[] LanguageLanguages;
        public static List<string> enumLanguage;
        /// <summary>
        /// Index into enumLanguage that GetText uses; it stays 1 until SetLanguage runs, and
        /// SetLanguage falls back to 1 when no match is found.
        /// </summary>
        public static int Language { get; private set; } = 1;
        private static List<string> unitOfWeightStrs = new List<string>() { "UI_FishingRewardPanel_101017", "UI_FishingRewardPanel_101017" };
        private static List<double> unitOfWeightValues = new List<double>() { 1, 2.204619884490967 };
        private static string unitOfWeightStr = "UI_FishingRewardPanel_101017";
        private static int unitOfWeight;
        private static double unitOfWeightValue = 1;

        public static string lang = "zh";

        public static void Init()
        {
            enumLanguage = GContext.container.Resolve<Tables>().TbGlobalConfig.LanguageList;
            LanguageLanguages = new string[enumLanguage.Count];
            for (int i = 0; i < enumLanguage.Count; i++)
            {
                LanguageLanguages[i] = CultureInfo.GetCultureInfo(enumLanguage[i]).NativeName;
            }
            SetLanguage();
            SetUnitOfWeight();
        }

        public static void SetLanguage()
        {
            ISettingService settingService = GContext.container.Resolve<ISettingService>();
            // An unknown stored code is replaced by the configured default and written back to the
            // setting; if that default is also missing, IndexOf gives -1 and the index falls back
            // to 1.
            if (!enumLanguage.Contains(settingService.Lang))
            {
                settingService.Lang = GContext.container.Resolve<Tables>().TbGlobalConfig.LanguageSetting;
            }
            Language = enumLanguage.IndexOf(settingService.Lang);
            if (Language == -1)
            {
                Language = 1;
            }
        }

        
        private static TbText table;

        static TbText TbText
        {
            get
            {
                if (table == null)
                {
                    table = GContext.container.Resolve<Tables>()?.TbText;
                }
                return table;
            }
        }

        public static string GetText(string text_key)
        {
            string text = string.Empty;
            // All spaces are stripped, so "A B" and "AB" look up the same entry, and a missing
            // text returns the stripped key.
            text_key = text_key.Replace(" ", "");
            if (TbText != null)
            {
                Text textData = TbText.GetOrDefault(text_key);
                if (textData != null)
                {
                    text = textData.GetText(enumLanguage[Language]);
                }
            }
            if (string.IsNullOrEmpty(text))
            {
                return text_key;
            }
            return text;
        }


        public static void SetUnitOfWeight()
        {
            unitOfWeight = GContext.container.Resolve<ISettingService>().UnitOfWeight;
            // Only indices that are too large are clamped: with two units, a stored value of 5
            // becomes 1, the last unit.
            if (unitOfWeight >= unitOfWeightStrs.Count)
            {
                unitOfWeight = unitOfWeightStrs.Count - 1;
                Debug.LogError(string.Format("[LocalizationMgr]SetUnitOfWeight: Not found unitOfWeight {0} in TbText!", unitOfWeight));
            }
            unitOfWeightStr = unitOfWeightStrs[unitOfWeight];
            unitOfWeightValue = unitOfWeightValues[unitOfWeight];
        }

        public static string GetWeight(double num)
        {
            num *= unitOfWeightValue;
            // After scaling, values below 10000 keep their fraction through GetNumberStringRetain;
            // larger ones are truncated to ulong first, so 12345.9 is formatted as 12345.
            if (num < 10000)
            {
                return GetFormatTextValue(unitOfWeightStr,
                    ConvertTools.GetNumberStringRetain(num)
                    );
            }
            else
            {
                return GetFormatTextValue(unitOfWeightStr,
                    ConvertTools.GetNumberString((ulong)num)
                    );
            }
        }


        public static string GetFormatTextValue(string text_key, params object[] str)
        {
            try
            {

                // string.Format throws FormatException when the template is malformed or
                // references more arguments than given; the error is logged and the raw key is
                // returned instead.
                return string.Format(GetText(text_key), str);
            }
            catch
            {
                Debug.LogError("Localization Format Text Error :" + text_key);
                return text_key;
            }
        }
    }
}
