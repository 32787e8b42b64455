/*
 * Shows a countdown button for the current limited-time event pack. Awake hides the button when
 * there is no current event or the event has ended. Start also hides it when the account is
 * younger than, or the player level lower than, the event's first two conditions, or when
 * purchases reached the pack maximum. Each OnEnable starts a one-second timer that refreshes the
 * text and hides the button on expiry or sell-out, and OnDisable disposes it.
 */
using System;
using cfg;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class HomeBtnEventPack : MonoBehaviour
{

    private EventPackData _epd;
    private FishingEvent _currentEvent;
    private Tables _tables;
    private TMP_Text _timeText;
    private Button _btn;
    private EventPackManager _epm;
    private IDisposable _timer;

    /// <summary>
    /// Re-parses the event's EndTime on every read and subtracts UtcNow with no offset applied. It
    /// requires the event's TimeDefinition to be a LimitedTime.
    /// </summary>
    private TimeSpan RemainingTime => DateTime.Parse((_currentEvent.TimeDefinition as LimitedTime).EndTime) - ZZTimeHelper.UtcNow();


    void Awake()
    {
        _btn = GetComponent<Button>();
        _timeText = transform.Find("text_time").GetComponent<TMP_Text>();
        _tables = GContext.container.Resolve<Tables>();
        _epd = GContext.container.Resolve<EventPackData>();

        if(_epd.CurrentEventID == 0)
        {
            gameObject.SetActive(false);
            return;
        }

        _currentEvent = _tables.TbFishingEvent.DataMap[_epd.CurrentEventID];
        if(RemainingTime.TotalSeconds <= 0)
        {
            gameObject.SetActive(false);
            return;
        }
    }

    void Start()
    {
        if(_epd == null || _epd.CurrentEventID == 0) 
        {
            gameObject.SetActive(false);
            return;
        }

        // The first condition is in hours, compared with account age in seconds ("48" means
        // 172800). The second is a minimum player level.
        if(GContext.container.Resolve<game.IUserService>().CreateTotalSeconds() < int.Parse(_currentEvent.ConditionList[0].Param[0]) * 3600
            || GContext.container.Resolve<PlayerData>().lv < int.Parse(_currentEvent.ConditionList[1].Param[0]))
        {
            gameObject.SetActive(false);
            return;
        }

        // The pack config comes from the event's RedirectID and supplies MaxCount for the checks
        // below.
        _epm = _tables.TbEventPackManager.DataMap[_currentEvent.RedirectID];
        gameObject.SetActive(RemainingTime.TotalSeconds > 0);
        if (RemainingTime.TotalSeconds <= 0f || _epd.PurchaseCount >= _epm.MaxCount)
        {
            gameObject.SetActive(false);
        }
        
        _btn.onClick.AddListener(() => {
            UIManager.Instance.ShowUI(UITypes.GiftPopupPanel_9);
        });
    }

    private void OnEnable()
    {
        // The first tick comes a second later, after Start has set _epm.
        _timeText.text = ConvertTools.ConvertTime2(TimeSpan.FromSeconds(RemainingTime.TotalSeconds));

        _timer = Observable.Interval(TimeSpan.FromSeconds(1f)).Subscribe(_ => {

            _timeText.text = ConvertTools.ConvertTime2(RemainingTime);

            if (RemainingTime.TotalSeconds <= 0f || _epd.PurchaseCount >= _epm.MaxCount)
            {
                this.gameObject.SetActive(false);
            }
        });
    }

    private void OnDisable()
    {
        _timer?.Dispose();
    }
}
