/*
 * Shows the home entry for the chain pack event, hiding itself when the event is inactive,
 * refreshing its countdown every second and opening ChainPackPanel on click. Its red dot is set
 * once in Awake from whether the current pack is free, and its icon comes from the event's icon.
 */
using System;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class ThanksGivingEntranceButton: MonoBehaviour
{
    [SerializeField] private TMP_Text textTimer;
    [SerializeField] private Button btn;
    [SerializeField] private Image icon;
    private ThanksGivingPackData _data;
    private const string RedPointKey = "home.thanks_giving";

    private void Awake()
    {
        _data = GContext.container.Resolve<FishingEventData>().ThanksGivingPackData;
        if (!_data.IsActive)
        {
            gameObject.SetActive(false);
            return;
        }

        textTimer.text = ConvertTools.ConvertTime2(_data.RemainingTime);
        // Hides when time has run out but still sets up the ticker and button below.
        if (_data.RemainingTime.TotalSeconds <= 0)
        {
            gameObject.SetActive(false);
        }

        // AddTo(this) ties the one-second ticker to this component so it stops when the component
        // is destroyed.
        Observable.Interval(TimeSpan.FromSeconds(1)).Subscribe((_) =>
        {
            textTimer.text = ConvertTools.ConvertTime2(_data.RemainingTime);
            if (!_data.IsActive)
            {
                gameObject.SetActive(false);
            }
        }).AddTo(this);

        btn.onClick.AddListener(() =>
        {
            UIManager.Instance.ShowUILoad(UITypes.ChainPackPanel);
        });
        
        RedPointManager.Instance.SetRedPointState(RedPointKey, _data.IsCurrentPackFree);
        
        GContext.container.Resolve<IUIService>().SetImageSprite(icon,_data.IconUrl);
        
    }
}
