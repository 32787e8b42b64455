/*
 * Shows the 1A1 gift pack button with a red dot and a countdown to the event end. Awake hides the
 * button when no pack data exists or its index is 2 or more. While enabled, the button is
 * registered with RedPointManager under redKey and takes the current state at once.
 * SetRedPointState applies later changes, and OnDisable unregisters. A timer hides the button at
 * the end time and refreshes the text each tick.
 */
using System;
using cfg;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HomeBtnOneOnePack : MonoBehaviour, IUIRedPoint
{
    public const string redKey = "Home.OneOne";
    Image redpoint;
    Button btn_enter;
    TMP_Text text_time;
    FishingEventData fishingEventData;
    void Awake()
    {
        fishingEventData = GContext.container.Resolve<FishingEventData>();
        btn_enter = GetComponent<Button>();
        redpoint = transform.Find("redpoint").GetComponent<Image>();
        text_time = transform.Find("text_time").GetComponent<TMP_Text>();
        // Index 0 or 1 keeps the button. From 2 on, it is hidden before any timer or red dot is
        // set up.
        if (fishingEventData.Pack1A1Data == null || fishingEventData.Pack1A1Data.index >= 2)
        {
            gameObject.SetActive(false);
            return;
        }
    }
    private void OnEnable()
    {
        SetEndTime();
        // Registering on enable and removing on disable keeps the key registered only while the
        // button is visible. The state read right after makes the dot correct before any update
        // arrives.
        RedPointManager.Instance.AddRedPoint(redKey, this);
        redpoint.enabled = RedPointManager.Instance.GetRedPointState(redKey);
    }
    void Start()
    {
        btn_enter.onClick.AddListener(async () =>
        {
            await UIManager.Instance.GetUIAsync(UITypes.GiftPopupPanel_10);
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
        DateTime endTime = fishingEventData.GetEvent1A1EndTime();
        TimeSpan timeSpan = endTime - ZZTimeHelper.UtcNow().UtcNowOffset();
        double totalMs = timeSpan.TotalSeconds;
        // A span under one second hides the button without attaching a timer.
        if (totalMs < 1)
        { gameObject.SetActive(false); return; }
        this.AttachTimer((float)totalMs, () =>
        {
            gameObject.SetActive(false);
        }, (float elapsed) =>
        {
            // The span is recomputed from the clock on each tick, not counted down from elapsed
            // time.
            timeSpan = endTime - ZZTimeHelper.UtcNow().UtcNowOffset();
            text_time.text = ConvertTools.ConvertTime2(timeSpan.Days, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
        });
    }
}
