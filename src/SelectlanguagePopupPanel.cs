/*
 * Builds one toggle per entry of LocalizationMgr.LanguageLanguages by cloning a hidden template,
 * and keeps the index of the last toggle switched on as the pending choice. Confirming applies
 * that choice only if it differs from the current language. In that case the setting service gets
 * the matching enumLanguage entry, LocalizationMgr reapplies the language and the user service is
 * told, and then the popup closes. Closing with the mask or the close button drops the choice.
 */
using asap.core;
using game;
using GameCore;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectlanguagePopupPanel : MonoBehaviour
{
    public Button btn_close;
    public Button btn_mask;
    public GameObject item;
    public Transform content;
    public Button btn_sure;

    List<Toggle> toggles = new List<Toggle>();
    int language;

    void Awake()
    {
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        btn_mask = transform.Find("mask").GetComponent<Button>();
        content = transform.Find("root/panel_list/ScrollView/Viewport/Content").GetComponent<Transform>();
        btn_sure = transform.Find("root/btn_sure/btn_green").GetComponent<Button>();
    }

    void Start()
    {
        item.SetActive(false);
        btn_close.onClick.AddListener(() =>
        {
            UIManager.Instance.DestroyUI(UITypes.SelectlanguagePopupPanel);
        });

        btn_mask.onClick.AddListener(() =>
        {
            UIManager.Instance.DestroyUI(UITypes.SelectlanguagePopupPanel);
        });

        for (int i = 0; i < GameCore.LocalizationMgr.LanguageLanguages.Length; i++)
        {
            var go = UnityEngine.Object.Instantiate(item, content);
            go.SetActive(true);
            var txt = go.transform.Find("text_name").GetComponent<TMPro.TMP_Text>();
            txt.text = GameCore.LocalizationMgr.LanguageLanguages[i];
            // A C# for-loop shares one variable across all passes, so this copy gives each
            // listener its own value; for example, the third toggle always writes 2.
            int my_i = i;
            var tgl = go.GetComponent<Toggle>();
            tgl.onValueChanged.AddListener((isOn) =>
            {
                if (isOn)
                {
                    language = my_i;
                }
            });
            toggles.Add(tgl);
        }

        // Set after the toggles exist. The loop below then switches on only the toggle at this
        // index, whose listener writes the same value back.
        language = GameCore.LocalizationMgr.Language;

        for (int i = 0; i < toggles.Count; i++)
        {
            toggles[i].isOn = (language == i);
        }

        btn_sure.onClick.AddListener(OnBtnLanguage);
    }

    private async void OnBtnLanguage()
    {
        if (GameCore.LocalizationMgr.Language != language)
        {
            var setting_ = asap.core.GContext.GetService<ISettingService>();
            // Toggle indices also index enumLanguage, so that array must stay in the same order as
            // LanguageLanguages.
            setting_.Lang = GameCore.LocalizationMgr.enumLanguage[this.language];
            GameCore.LocalizationMgr.SetLanguage();


            // The server update is awaited only after the language has been switched locally.
            await asap.core.GContext.GetService<IUserService>().UpdateLanguage(setting_.Lang);
        }

        UIManager.Instance.DestroyUI(UITypes.SelectlanguagePopupPanel);
    }

}
