/*
 * Home ad button that shows either a task label or a countdown for the daily gift pack, plus its
 * red point. It registers with RedPointManager while enabled, and each red point change goes
 * through SetRedPointState. When no red point is set and the ad pack and VIP timer apply,
 * StartTimer finds the daily pack whose time window holds the current time. If that pack has been
 * bought at least twice, it counts down to the window's end. When the countdown ends, EndTimer
 * re-checks the red point state.
 */
using asap.core;
using cfg;
using GameCore;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HomeBtnAdvert : MonoBehaviour, IUIRedPoint
{
    public const string redKey = "Home.Advert";
    private PlayerShopData shopData;

    private Button btn_advert;
    private TMP_Text text_time;
    private GameObject redpoint;
    private GameObject text_task;

    private Timer timer;

    private void Awake()
    {
        shopData = GContext.container.Resolve<PlayerShopData>();
        btn_advert = GetComponent<Button>();
        redpoint = transform.Find("redpoint").gameObject;
        text_time = transform.Find("text_time").GetComponent<TMP_Text>();
        text_task = transform.Find("text_task").gameObject;

        // Hidden from the start when the ad pack is not open.
        gameObject.SetActive(shopData.IsOpenAdPack());
    }

    private void Start()
    {
        btn_advert.onClick.AddListener(OnClickAdvert);
    }

    private void OnEnable()
    {
        RedPointManager.Instance.AddRedPoint(redKey, this);
        SetRedPointState(RedPointManager.Instance.GetRedPointState(redKey));
    }

    private async void OnClickAdvert()
    {
        await UIManager.Instance.ShowUILoad(UITypes.AdvertPanel);
    }

    public void SetRedPointState(bool state)
    {
        redpoint.SetActive(state);
        //显示控制条件还在,有红点不显示/没有打开不显示/如果已经购买过不显示
        if (!state && shopData.IsOpenAdPack() && shopData.IsShowVIPAdTimer())
        {
            StartTimer();
        }
        else
        {
            // Any running countdown is cancelled so it cannot overwrite the task label.
            if (timer != null)
            {
                timer.Cancel();
                timer = null;
            }
            SetState(true);
        }
    }

    private void StartTimer()
    {
        // StartTime and EndTime are seconds from midnight, compared with the time of day of this
        // value.
        var now = ZZTimeHelper.UtcNow().UtcNowOffset();
        //默认第一档礼包
        int defaultPackid = GContext.container.Resolve<PlayerData>().priceLevel.DailyGiftPackList[0];
        ShopPackManager shopPackManager = shopData.TbPackManagerGetOrDefault(defaultPackid);
        Pack tagPackInfo = GContext.container.Resolve<Tables>().TbPack.GetOrDefault(shopPackManager.PackID[0]);

        Daily daily = shopPackManager.TimeDefinition as Daily;
        var DailyGiftPackList = GContext.container.Resolve<PlayerData>().priceLevel.DailyGiftPackList;
        //找命中的已购买的礼包(最高级已购买完显示最高级冷却,没有购买礼包显示第一档冷却)
        for (int i = 0; i < DailyGiftPackList.Count; i++)
        {
            defaultPackid = DailyGiftPackList[i];
            ShopPackManager shopPackManagerTemp = shopData.TbPackManagerGetOrDefault(defaultPackid);
            if (shopPackManagerTemp == null)
                break;
            Daily dailyTemp = shopPackManagerTemp.TimeDefinition as Daily;
            if (TimeSpan.FromSeconds(dailyTemp.StartTime) <= now.TimeOfDay && TimeSpan.FromSeconds(dailyTemp.EndTime) > now.TimeOfDay)
            {
                shopPackManager = shopPackManagerTemp;
                daily = dailyTemp;
                break;
            }
        }

        // Fewer than two purchases of the chosen pack shows the task label instead of a countdown.
        if (shopData.GetShopPackBuyCount(shopPackManager.ID) < 2)
        {
            SetState(true);
            return;
        }

        SetState(false);
        // With EndTime 86400 and a time of day of 20:30:00, ts is 3h30m0s.
        TimeSpan ts = TimeSpan.FromSeconds(daily.EndTime) - now.TimeOfDay;
        text_time.text = ConvertTools.ConvertTime2(0, ts.Hours, ts.Minutes, ts.Seconds);

        // An existing timer is left running, so repeated calls do not stack timers; its tick
        // closure keeps the daily captured when it was created.
        if (timer == null)
        {
            timer = this.AttachTimer((float)ts.TotalSeconds, EndTimer, (float elapsed) =>
            {
                now = ZZTimeHelper.UtcNow().UtcNowOffset();
                ts = TimeSpan.FromSeconds(daily.EndTime) - now.TimeOfDay;
                text_time.text = ConvertTools.ConvertTime2(0, ts.Hours, ts.Minutes, ts.Seconds);
            });
        }
    }

    private void EndTimer()
    {
        // Cleared first so the following check can start a fresh timer.
        timer = null;
        SetRedPointState(RedPointManager.Instance.GetRedPointState(redKey));
    }

    private void SetState(bool value)
    {
        // true shows the task label and hides the countdown; false does the reverse.
        text_time.gameObject.SetActive(!value);
        text_task.SetActive(value);
    }

    private void OnDisable()
    {
        RedPointManager.Instance.RemoveRedPoint(redKey);
    }

    private void OnDestroy()
    {
        if (timer != null)
        {
            timer.Cancel();
            timer = null;
        }
    }
}
