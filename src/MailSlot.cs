/*
 * Shows one in-game mail as a list row. SetData stores the mail and a list-refresh callback, then
 * SetState picks icons and background from the mail's flags and SetTimer writes the sent and
 * expiry times. Awake must run first, because it finds the child texts and objects the other
 * methods write to. A click marks unread mail as read through the mail service before it opens the
 * detail popup. Rows that expire within a day tick every second and hide themselves once the mail
 * expires.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using GameCore;
using UniRx;
using cfg;
using asap.core;

public class MailSlot : MonoBehaviour
{
    public TMP_Text text_name;
    public TMP_Text text_info;
    public TMP_Text text_expireTime;
    public TMP_Text text_time;
    Head btn_head;
    GameObject go_normal;
    GameObject go_normalDone;
    GameObject go_reward;
    GameObject go_rewardDone;
    GameObject go_bg;
    GameObject go_bg_done;
    Button btn;

    GameMail data;
    Action refreshMailList;
    /// <summary>
    /// Per-second countdown subscription; it is disposed before each new timer, so one row holds at
    /// most one.
    /// </summary>
    IDisposable expireTicker;

    /// <summary>
    /// Expiry further away than 400 days leaves the expiry text empty; e.g. mail expiring in 500
    /// days shows no expiry, while mail expiring in 3 days shows a fixed, non-ticking text.
    /// </summary>
    static TimeSpan _MaxExpireTime = TimeSpan.FromDays(400);
    /// <summary>
    /// Rows with at most one day left get the ticking countdown. This includes mail already past
    /// expiry: its ticker completes on the first tick, one second later, and hides the row.
    /// </summary>
    static TimeSpan _CountDownTime = TimeSpan.FromDays(1);

    void Awake()
    {
        text_name = transform.Find("info/text_name").GetComponent<TMP_Text>();
        text_info = transform.Find("info/text_info").GetComponent<TMP_Text>();
        text_time = transform.Find("text_time").GetComponent<TMP_Text>();
        text_expireTime = transform.Find("text_overdue").GetComponent<TMP_Text>();
        btn_head = transform.Find("btn_head").GetComponent<Head>();
        go_normal = transform.Find("icon_mail").gameObject;
        go_normalDone = transform.Find("icon_mail_done").gameObject;
        go_reward = transform.Find("icon_gift").gameObject;
        go_rewardDone = transform.Find("icon_gift_done").gameObject;
        go_bg = transform.Find("bg").gameObject;
        go_bg_done = transform.Find("bg_done").gameObject;
        btn = transform.transform.Find("btn").GetComponent<Button>();
        btn_head.gameObject.SetActive(false);
    }

    // Start is called before the first frame update
    void Start()
    {
        // AddTo ties the subscription to this object, so it ends when the row is destroyed.
        btn.OnClickAsObservable().Subscribe(_ =>
        {
            OnClick();
        }).AddTo(this);
    }
    async void OnClick()
    {
        bool canOpen = false;
        // Unread mail must be marked read through the mail service before the popup opens, with
        // the waiting block covering the await. If MarkRead returns false, no popup is shown.
        if (!data.IsRead)
        {
            UIManager.ShowWaitingBlock("MailSlot::OnClick", null, 1500, 10000);

            var res = await GContext.container.Resolve<IInGameMailService>().MarkRead(data);
            if (res)
            {
                SetState();
                canOpen = true;
            }

            UIManager.HideWaitingBlock("MailSlot::OnClick");
        }
        else
        {
            canOpen = true;
        }
        if (canOpen)
        {
            var go = await UIManager.Instance.ShowUI(UITypes.FishingMailInfoPopupPanel);
            // The popup receives the same mail and the list-refresh callback that SetData stored.
            go.GetComponent<FishingMailInfoPopupPanel>().SetData(data, refreshMailList);
        }

    }

    public void SetData(GameMail data, Action refreshMailList)
    {
        this.refreshMailList = refreshMailList;
        this.data = data;
        // Activated before SetState, which may hide the row again for deleted mail.
        this.gameObject.SetActive(true);
        text_name.text = data.Title;
        SetState();
        SetTimer();
    }

    void SetTimer()
    {
        // The time is captured here for the first text; the interval below reads the time again
        // on each tick so the text advances.
        var utcNowOffset = ZZTimeHelper.UtcNow();
        text_time.text = LocalizationMgr.GetFormatTextValue("UI_FishingMailPopupPanel_6", ConvertTools.ConvertTime3(utcNowOffset - data.SendTime));
        // Negative once the mail has expired; such a row still falls into the countdown branch
        // below.
        var leftTime = data.ExpireTime - utcNowOffset;
        if (leftTime > _MaxExpireTime)
        {
            text_expireTime.text = string.Empty;
        }
        else
        {
            text_expireTime.text = LocalizationMgr.GetFormatTextValue("UI_FishingMailPopupPanel_5", ConvertTools.ConvertTime3(leftTime));
        }

        // Only rows expiring within one day get a ticking subscription; other rows keep their
        // first text. A reused row stops the ticker of the mail it showed before.
        expireTicker?.Dispose();
        if (leftTime <= _CountDownTime)
        {
            expireTicker = Observable.Interval(TimeSpan.FromSeconds(1))
                .TakeWhile(_ => data.ExpireTime >= ZZTimeHelper.UtcNow())
                .Subscribe(_ =>
            {
                var now = ZZTimeHelper.UtcNow();
                text_time.text = LocalizationMgr.GetFormatTextValue("UI_FishingMailPopupPanel_6", ConvertTools.ConvertTime3(now - data.SendTime));
                text_expireTime.text = LocalizationMgr.GetFormatTextValue("UI_FishingMailPopupPanel_5", ConvertTools.ConvertTime3(data.ExpireTime - now));
            }, () => {
                // Runs when the mail expires, and then hides the row.
                gameObject.SetActive(false);
            }).AddTo(this);
        }
    }

    void SetState()
    {
        // Deleted mail hides the row and leaves the icons as they were.
        if (data.IsDeleted)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        // Mail with drops uses the gift icons, switching to the done variant when HasReward is
        // true. Plain mail uses the mail icons, switched by IsRead. The background follows the
        // same flag as the icon.
        if (data.HasDrops)
        {
            go_normal.SetActive(false);
            go_normalDone.SetActive(false);
            go_reward.SetActive(!data.HasReward);
            go_rewardDone.SetActive(data.HasReward);
            go_bg.SetActive(!data.HasReward);
            go_bg_done.SetActive(data.HasReward);
        }
        else
        {
            go_reward.SetActive(false);
            go_rewardDone.SetActive(false);
            go_normal.SetActive(!data.IsRead);
            go_normalDone.SetActive(data.IsRead);
            go_bg.SetActive(!data.IsRead);
            go_bg_done.SetActive(data.IsRead);
        }
    }
}
