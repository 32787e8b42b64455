/*
 * Shows the ads gift button for the first trigger pack of type 5, with a countdown to its end.
 * Awake hides the button when no such pack exists or it has already expired. Each enable attaches
 * a timer that hides the button at the end time, or early once the pack's index becomes positive.
 * A click opens the ads pack panel and blocks further clicks until it has loaded.
 */
using System;
using cfg;
using Cysharp.Threading.Tasks;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HomeBtnGiftAds : MonoBehaviour
{
    Button btn_enter;
    TMP_Text text_time;
    TriggerPackData triggerPackData;
    TriggerPackBuyData triggerPack;
    void Awake()
    {
        triggerPackData = GContext.container.Resolve<TriggerPackData>();
        btn_enter = GetComponent<Button>();
        text_time = transform.Find("text_time").GetComponent<TMP_Text>();
        System.Collections.Generic.List<TriggerPackBuyData> triggerPackBuyDatas = triggerPackData.GetTriggerPackList(5);
        if (triggerPackBuyDatas.Count <= 0)
        {
            gameObject.SetActive(false);
            return;
        }
        // Only the first pack in the list drives this button.
        triggerPack = triggerPackBuyDatas[0];
        if (triggerPackData.GetCurTriggerPackEndTime(triggerPack).TotalSeconds < 0)
        {
            gameObject.SetActive(false);
            return;
        }
    }
    private void OnEnable()
    {
        SetEndTime();
    }

    void Start()
    {
        btn_enter.onClick.AddListener(OnClick);
    }

    private async void OnClick()
    {
        // Disabling the Button component blocks repeat clicks while the panel loads.
        btn_enter.enabled = false;
        await UIManager.Instance.ShowUILoad(UITypes.AdsPackPanel);
        btn_enter.enabled = true;
    }

    void SetEndTime()
    {
        DateTime dateTimeUtc = ZZTimeHelper.UtcNow().UtcNowOffset();
        DateTime endTime = GlobalUtils.TryParseDateTime(triggerPack.time, dateTimeUtc);
        TimeSpan timeSpan = endTime - dateTimeUtc;
        double totalMs = timeSpan.TotalSeconds;
        // A span under one second hides the button without starting a timer.
        if (totalMs < 1)
        { gameObject.SetActive(false); return; }
        // The timer runs for the remaining seconds and hides the button when it finishes. Each
        // tick recomputes the span from the clock and refreshes the text.
        this.AttachTimer((float)totalMs, () =>
        {
            gameObject.SetActive(false);
        }, (float elapsed) =>
        {
            // A positive index hides the button before the countdown ends.
            if (triggerPack.index > 0) { gameObject.SetActive(false); return; }
            timeSpan = endTime - ZZTimeHelper.UtcNow().UtcNowOffset();
            text_time.text = ConvertTools.ConvertTime2(timeSpan.Days, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
        });
    }
}
