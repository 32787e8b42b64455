/*
 * Drives one row of the language list. Initialize finds the row's background button, check mark
 * and label once and hooks the click. SetData stores the language key, shows its localized name,
 * and shows the check mark only when the key equals AppData.language.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Random = System.Random;
using Object = System.Object;
using Type = System.Type;
using HotUpdate.UIExtern;
using UnityEngine.Serialization;
using UnityEngine.UI;
using AOT;

namespace HotUpdate.Play
{
public class SettingLanguateItem : LoopScrollCellItemDelegate
{
    LanguageDB db;
    S3Button bgBtn;
    Image checkMark;
    Text languageTxt;

    string language;

    public override void Initialize(LoopScrollCellItem item, Transform transform)
    {
        base.Initialize(item, transform);
        bgBtn = transform.Find("BG").GetComponent<S3Button>();
        checkMark = transform.Find("CheckMark").GetComponent<Image>();
        languageTxt = transform.Find("LanguageTxt").GetComponent<Text>();

        bgBtn.OnClickEvent = OnSelectLanguage;
    }

    public override void SetData(object data)
    {
        base.SetData(data);
        // data must be non-null; its ToString() result is both the stored key and the Lang lookup
        // key.
        language = data.ToString();
        languageTxt.text = Singleton<Lang>.Ins.Get(language);
        GameObjectUtil.SetActive(checkMark, AppData.language == language);
    }

    void OnSelectLanguage()
    {
        // The row index CellIdx is what SettingData stores, while the key string goes to AppData,
        // PlayerPrefs and Lang.
        ManagedSingleton<SettingData>.Ins.Set(SettingType.Language, CellIdx, false);
        AppData.language = language;
        // PlayerPrefs keeps the key under GAME_LANGUAGE so the choice persists across launches.
        PlayerPrefs.SetString("GAME_LANGUAGE", AppData.language);
        Singleton<Lang>.Ins.SetLanguage(AppData.language);
        Singleton<WindowManager>.Ins.Close<SettingLanguageSelectWindow>(true);
    }
}
}
