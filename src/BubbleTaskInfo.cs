/*
 * Bubble that shows the active collecting target from FishingEventData: its localized title, the
 * token item's icon and an Addressables background-title prefab spawned under the "bg" child.
 * Start fills it once if a target exists and subscribes to language changes, which re-read the
 * title. OnDestroy releases the spawned prefab and the subscription. SetInfo must run before a
 * language change can touch text_title, since that field is only looked up there.
 */
using asap.core;
using cfg;
using GameCore;
using System;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.UI;

public class BubbleTaskInfo : MonoBehaviour
{
    protected CompositeDisposable disposables = new CompositeDisposable();
    private Image require;
    private TMP_Text text_title;
    private GameObject BgTitle;
    private Image bgTitlePos;
    private string curBgTitle;
    void Start()
    {
        var event_data = asap.core.GContext.Resolve<FishingEventData>();
        if (event_data.collectingTarget != null)
        {
            var info = event_data.collectingTargetInit;
            SetInfo(info);
        }

        GContext.OnEvent<ChangeLanguageEvent>().Subscribe(OnChangeLanguage).AddTo(disposables);
    }

    private void OnChangeLanguage(ChangeLanguageEvent changeLanguageEvent = null)
    {
        var event_data = asap.core.GContext.Resolve<FishingEventData>();
        if (event_data.collectingTarget != null)
        {
            text_title.text = LocalizationMgr.GetText(event_data.collectingTargetInit.Title_l10n_key);
        }
    }

    public void SetInfo(CollectingTargetInit init)
    {
        require = transform.Find("btn_icon/icon").GetComponent<Image>();
        bgTitlePos = transform.Find("bg").GetComponent<Image>();
        text_title = transform.Find("text_title").GetComponent<TMP_Text>();
        // The bg image itself is hidden, and the bg object only serves as the parent for the
        // spawned title prefab.
        bgTitlePos.enabled = false;
        Tables tables = GContext.Resolve<Tables>();
        IUIService uiService = GContext.Resolve<IUIService>();

        text_title.text = LocalizationMgr.GetText(init.Title_l10n_key);

        var tokenItem = tables.TbItem[init.TokenID];
        uiService.SetImageSprite(require, tokenItem.Icon);
        ShowFxTitle(init.BgTitle);
    }

    /// <summary>
    /// An instance whose name differs from the request is released first. curBgTitle blocks a
    /// second load of the same key while one is pending. After the await, the result is dropped if
    /// the component was disabled or a different title was asked for meanwhile. The kept instance
    /// is renamed to its key so the next call can compare against it.
    /// </summary>
    private async void ShowFxTitle(string bgTitle)
    {
        if (BgTitle != null && BgTitle.name != bgTitle)
        {
            Addressables.ReleaseInstance(BgTitle);
            BgTitle = null;
        }
        if (!string.IsNullOrEmpty(bgTitle) &&BgTitle == null)
        {
            if (curBgTitle == bgTitle)
            {
                return;
            }
            curBgTitle = bgTitle;
            var go = await Addressables.InstantiateAsync(bgTitle,bgTitlePos.transform).Task;
            BgTitle = go;
            if (BgTitle != null)
            {
                if (!enabled || curBgTitle != bgTitle)
                {
                    Addressables.ReleaseInstance(BgTitle);
                    BgTitle = null;
                }
                else
                {
                    BgTitle.name = bgTitle;
                }
            }
        }
    }

    void OnDestroy()
    {
        if (BgTitle != null)
        {
            Addressables.ReleaseInstance(BgTitle);
            BgTitle = null;
        }
        disposables?.Dispose();
    }
}
