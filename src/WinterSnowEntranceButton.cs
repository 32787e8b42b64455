/*
 * Shows the home entry button for the chain pack. The button hides itself when the pack is
 * inactive or its time has run out, and it ticks a countdown once per second. A click opens
 * ChainPackPanel, and the home red point is set from whether the current pack is free.
 */
using System;
using asap.core;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class WinterSnowEntranceButton : MonoBehaviour
{
    [SerializeField] private TMP_Text textTimer;
    [SerializeField] private Button btn;

    private ThanksGivingPackData _data;

    private const string RedPointKey = "home.thanks_giving";

    private void Awake()
    {
        _data = GContext.container.Resolve<FishingEventData>().ThanksGivingPackData;
        // An inactive pack hides the button and skips all setup, so no timer or click handler is
        // attached.
        if (!_data.IsActive)
        {
            gameObject.SetActive(false);
            return;
        }

        textTimer.text = ConvertTools.ConvertTime2(_data.RemainingTime);

        // Hiding here does not stop Awake, so the timer, the click handler and the red point are
        // still set up.
        if (_data.RemainingTime.TotalSeconds <= 0) gameObject.SetActive(false);

        Observable.Interval(TimeSpan.FromSeconds(1))
            .Subscribe(_ =>
            {
                textTimer.text = ConvertTools.ConvertTime2(_data.RemainingTime);

                if (_data.RemainingTime.TotalSeconds <= 0) gameObject.SetActive(false);
            }).AddTo(this);

        btn.onClick.AddListener(() => { UIManager.Instance.ShowUILoad(UITypes.ChainPackPanel); });

        RedPointManager.Instance.SetRedPointState(RedPointKey, _data.IsCurrentPackFree, 0);
    }
}
