/*
 * Shows a seven-day sign-in event popup. It builds the day items from the sign-in tables, shows a
 * running reward multiplier, counts down to the event end, and closes itself when the time runs
 * out. Start reads the current event from SigninData, walks its configured day list to fill each
 * day item, and subscribes to OnSignEvent so that a later sign-in recomputes the multiplier and
 * refreshes the claim panel. Start and OnSignEvent both rebuild Multiplier from 1.
 */
using UnityEngine;
using UnityEngine.UI;
using cfg;
using System.Collections.Generic;
using asap.core;
using TMPro;
using System.Collections;
using System;
using GameCore;
using UniRx;

public class EventSignupPopupPanel : BasePanel
{
    TMP_Text text_num;

    /// <summary>
    /// Awake fills this with day1 to day7 in order, so list position i is day i+1. OnClickReward
    /// and OnSignEvent index into it by that position.
    /// </summary>
    private List<SignupDayItem> signupDayItems = new List<SignupDayItem>()
    {

    };
    SigninData signupData;
    Button btn_close;

    TMP_Text text_time;

    Tables tables;
    int Multiplier;

    List<int> signDayList;
    TimeSpan remaining;
    private void Awake()
    {
        tables = GContext.container.Resolve<Tables>();
        signupData = GContext.container.Resolve<SigninData>();

        for (int i = 1; i < 8; i++)
        {
            var item = transform.Find("root/day" + i.ToString()).GetComponent<SignupDayItem>();
            signupDayItems.Add(item);
        }
        // The multiplier label sits under the seventh day, which shows the accumulated total.
        text_num = transform.Find("root/day7/text_num_new").GetComponent<TMP_Text>();
        btn_close = transform.Find("btn_close").GetComponent<Button>();

        text_time = transform.Find("root/text_time").GetComponent<TMP_Text>();
        rewardPanel = transform.Find("reward").gameObject;
        reward_button = transform.Find("reward/btn_play/btn_green").GetComponent<Button>();
    }
    protected override void Start()
    {
        Multiplier = 1;


        oldPanelName = panelName;
        base.Start();
        btn_close.onClick.AddListener(OnClose);

        ShowRewardPanel();
        var item = signupData.newSignEvent;
        var idItem = tables.TbSignInit.GetOrDefault(item.ID);
        signDayList = idItem.SignDayList;
        for (int i = 0; i < signDayList.Count; i++)
        {
            var tbitem = tables.TbSignReward.GetOrDefault(signDayList[i]);
            // Each day before the current index adds its table multiplier, except the last entry,
            // so the value passed to ShowData is the running total at that day. For example, index
            // 3 with every day at multiplier 1 gives 2, 3 and 4 for days one to three, and 4 for
            // every later day.
            if (i < item.index && i < signDayList.Count - 1)
            {
                Multiplier += tbitem.Multiplier;
            }
            if (tbitem != null)
            {
                var idDrop = tbitem.DropID;

                signupDayItems[i].ShowData(i, idDrop, item.ID, Multiplier);
            }
        }
        text_num.text = string.Format("x{0}", Multiplier);

        GContext.OnEvent<OnSignEvent>().Subscribe(OnSignEvent).AddTo(disposables);

        var nowTime = DateTimeExtensions.UtcNowOffset(ZZTimeHelper.UtcNow());
        var endTime = GlobalUtils.TryParseDateTime(signupData.newSignEvent.time, nowTime);
        remaining = endTime - nowTime;
        text_time.text = ConvertTools.ConvertTime2(remaining.Days, remaining.Hours, remaining.Minutes, remaining.Seconds);
        StartCoroutine(Countdown());

        reward_button.onClick.AddListener(OnClickReward);
    }

    IEnumerator Countdown()
    {
        // Because this is a do-while loop it runs at least once, so an event that has already
        // expired stays on screen for one second before OnClose.
        do
        {
            yield return new WaitForSeconds(1f);
            remaining = remaining.Subtract(TimeSpan.FromSeconds(1));
            text_time.text = ConvertTools.ConvertTime2(remaining.Days, remaining.Hours, remaining.Minutes, remaining.Seconds);

        } while (remaining.TotalSeconds > 0);

        OnClose();
    }


    private void OnSignEvent(OnSignEvent onSignEvent)
    {
        // Recomputes the same running total as Start, counting only the days below the current
        // index, then pushes it to the seventh day item.
        Multiplier = 1;
        var item = signupData.newSignEvent;


        for (int i = 0; i < item.index; i++)
        {
            var tbitem = tables.TbSignReward.GetOrDefault(signDayList[i]);

            if (i < signDayList.Count - 1)
            {
                Multiplier += tbitem.Multiplier;
            }
        }
        text_num.text = string.Format("x{0}", Multiplier);
        ShowRewardPanel();
        signupDayItems[6].SetMultiplier(Multiplier);
    }

    GameObject rewardPanel;
    Button reward_button;

    void ShowRewardPanel()
    {
        var item = signupData.newSignEvent;
        // The claim panel shows only while lastID differs from today's UTC day-of-year and index
        // is below 7.
        rewardPanel.SetActive(item.lastID != DateTimeExtensions.UtcNowOffset(ZZTimeHelper.UtcNow()).DayOfYear && item.index < 7);
    }

    void OnClickReward()
    {
        // The bounds check ignores the click once index reaches the item count of seven.
        if (signupData.newSignEvent.index < signupDayItems.Count)
        {
            signupDayItems[signupData.newSignEvent.index].OnClaimBtnClick();
        }
    }


    void OnClose()
    {
        UIManager.Instance.DestroyUI(UITypes.EventSignupPopupPanel);
    }
}
