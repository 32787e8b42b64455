/*
 * Shows the 1A2 VIP gift pack button with a red dot and a countdown. Awake hides the button when
 * there is no pack data, or when the bought index has reached the number of packs configured for
 * the player's VIP level. While enabled, the button is registered with RedPointManager under
 * redKey and reads the current dot state. It is unregistered on disable. A timer hides the button
 * at the event end and refreshes the time text each tick.
 */
using System;
using System.Collections.Generic;
using cfg;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HomeBtnOneTwoPack : MonoBehaviour, IUIRedPoint
{
    public const string redKey = "Home.OneTwo";
    Image redpoint;
    Button btn_enter;
    TMP_Text text_time;
    FishingEventData fishingEventData;
    int packCount;
    void Awake()
    {
        fishingEventData = GContext.container.Resolve<FishingEventData>();
        btn_enter = GetComponent<Button>();
        redpoint = transform.Find("redpoint").GetComponent<Image>();
        text_time = transform.Find("text_time").GetComponent<TMP_Text>();
        Pack1A2Data vipData = fishingEventData.Pack1A2Data;
        if (vipData == null)
        {
            gameObject.SetActive(false);
            return;
        }
        // The pack list is chosen by the player's VIP level. Its length is how many packs this
        // tier offers.
        List<int> ids = fishingEventData.Get1A2EventPackManager().VIPPackList[vipData.vipLevel];
        packCount = ids.Count;
        // For example, 3 packs with index 3 means all were bought, so the button hides. Index 2
        // keeps it.
        if (packCount <= vipData.index)
        {
            gameObject.SetActive(false);
            return;
        }

    }
    private void OnEnable()
    {
        SetEndTime();
        // Registered only while enabled, and the current state is read at once so the dot is
        // correct on show.
        RedPointManager.Instance.AddRedPoint(redKey, this);
        redpoint.enabled = RedPointManager.Instance.GetRedPointState(redKey);
    }
    void Start()
    {
        btn_enter.onClick.AddListener(async () =>
        {
            await UIManager.Instance.GetUIAsync(UITypes.GiftPopupPanel_11);
        });
    }
    /// <summary>
    /// IUIRedPoint member that applies a pushed state to the dot image.
    /// </summary>
    public void SetRedPointState(bool state)
    {
        redpoint.enabled = state;
    }

    private void OnDisable()
    {
        RedPointManager.Instance.RemoveRedPoint(redKey);
    }
    void SetEndTime()
    {
        DateTime endTime = fishingEventData.GetEvent1A2EndTime();
        TimeSpan timeSpan = endTime - ZZTimeHelper.UtcNow().UtcNowOffset();
        double totalMs = timeSpan.TotalSeconds;
        // A span under one second hides the button without attaching a timer.
        if (totalMs < 1)
        { gameObject.SetActive(false); return; }
        // Runs for the remaining seconds and hides the button on completion. Each tick recomputes
        // the span from the clock for the text.
        this.AttachTimer((float)totalMs, () =>
        {
            gameObject.SetActive(false);
        }, (float elapsed) =>
        {
            timeSpan = endTime - ZZTimeHelper.UtcNow().UtcNowOffset();
            text_time.text = ConvertTools.ConvertTime2(timeSpan.Days, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
        });
    }
}
