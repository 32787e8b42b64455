using System;
using asap.core;
using GameCore;
using game;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Aquarium speedup popup: shows the ads left, and a watched ad (or an ad ticket) speeds the tanks
/// up. Opened with no callbacks when no ads are left, then the ad button is grey.
/// </summary>
public class SpeedupPopupPanel : MonoBehaviour
{
    private Button btn_close;
    private TMP_Text text_content;
    private AdvertButton btn_advert;
    private Action onAdsSucceed;
    private Action<bool> startSpeedUp;

    private void Awake()
    {
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        text_content = transform.Find("root/text_content").GetComponent<TMP_Text>();
        btn_advert = transform.Find("root/AdvertBtn").GetComponent<AdvertButton>();
    }

    private void Start()
    {
        btn_close.onClick.AddListener(Close);
    }

    public void SetData(Action onAdsSucceed, Action<bool> startSpeedUp, string content)
    {
        this.onAdsSucceed = onAdsSucceed;
        this.startSpeedUp = startSpeedUp;
        text_content.text = content;
        if (onAdsSucceed == null)
        {
            btn_advert.SetGray();
            return;
        }
        btn_advert.SetData(OnAdvertSucceed, AdvertPopupType.Shop);
    }

    private void OnAdvertSucceed()
    {
        // The aquarium guide's speedup uses the first-time acceleration.
        bool isGuide = GContext.container.Resolve<GuideDataCenter>().IsGuide(nameof(SpeedupPopupPanel));
        startSpeedUp?.Invoke(isGuide);
        Close();
        onAdsSucceed?.Invoke();
    }

    private void Close()
    {
        UIManager.Instance.DestroyUI(UITypes.SpeedupPopupPanel);
    }
}
