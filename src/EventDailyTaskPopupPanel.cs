/*
 * Popup for the daily and weekly task event. Start initialises the event data, fills the three
 * DailyTaskItem rows and the weekly milestone rewards, and counts down to the start of the next
 * day in ZZTimeHelper's offset time; the panel closes when the count reaches zero. Weekly progress
 * is TaskData.FinishTaskAmount measured against each WeeklyTask's FinishTaskAmount, and the last
 * entry is the big reward. On a QuestRewardEvent, a coroutine animates the row's reward, flies its
 * done icon to the bar, refreshes the milestones, and shows a newly reached milestone's reward and
 * tip.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameCore;
using cfg;
using UnityEngine.UI;
using UnityEngine;
using asap.core;
using TMPro;
using DG.Tweening;
using UniRx;

public class EventDailyTaskPopupPanel : BasePanel
{
    Tables tables;
    TaskData taskData;
    List<cfg.WeeklyTask> weeklyTask;

    public Button btn_close;

    TMP_Text text_time;
    Image bar;
    Transform icon_done;
    TimeSpan remaining;

    /// <summary>
    /// The three rows come from fixed paths. Their list order is the index passed to
    /// DailyTaskItem.SetData and expected in QuestRewardEvent.index.
    /// </summary>
    List<DailyTaskItem> dailyTaskItems = new List<DailyTaskItem>();
    Transform reward;
    List<RewardItem> rewardItems = new List<RewardItem>();
    List<ItemData> itemDatas = new List<ItemData>();
    RewardItem bigreward;
    RewardItemNew getReward;
    RewardItem tips;
    TMP_Text text_condition;

    int curIndex;
    Button btn_tips_close;

    void Awake()
    {
        tables = GContext.container.Resolve<Tables>();
        taskData = GContext.container.Resolve<TaskData>();
        weeklyTask = tables.TbWeeklyTask.DataList;
        btn_close = transform.Find("btn_close").GetComponent<Button>();

        dailyTaskItems.Add(transform.Find("root/ScrollView/Viewport/Content/task1").GetComponent<DailyTaskItem>());
        dailyTaskItems.Add(transform.Find("root/ScrollView/Viewport/Content/task2").GetComponent<DailyTaskItem>());
        dailyTaskItems.Add(transform.Find("root/ScrollView/Viewport/Content/task3").GetComponent<DailyTaskItem>());

        text_time = transform.Find("root/text_time").GetComponent<TMP_Text>();
        bar = transform.Find("root/weekly_reward/bg_bar/bar").GetComponent<Image>();
        icon_done = transform.Find("root/weekly_reward/bg_bar/icon_done");

        reward = transform.Find("root/weekly_reward/reward");
        // Every child of the reward node is treated as a milestone item, and child order is
        // matched to weeklyTask order.
        for (int i = 0; i < reward.childCount; i++)
        {
            rewardItems.Add(reward.GetChild(i).GetComponent<RewardItem>());
        }
        bigreward = transform.Find("root/weekly_reward/bigreward").GetComponent<RewardItem>();
        getReward = transform.Find("root/weekly_reward/rewardNew").GetComponent<RewardItemNew>();

        tips = transform.Find("tips").GetComponent<RewardItem>();
        text_condition = tips.transform.Find("text_condition").GetComponent<TMP_Text>();

        btn_tips_close = transform.Find("btn_tips_close").GetComponent<Button>();
    }

    protected override void Start()
    {
        oldPanelName = BasePanel.panelName;

        base.Start();
        btn_close.onClick.AddListener(OnClose);
        GContext.container.Resolve<FishingEventData>().GetEventAndInit(EventID.FishingEventRV, (int)EFishingEvent.WeeklyTask);

        SetData();
        disposables.Add(GContext.OnEvent<QuestRewardEvent>().Subscribe(QuestRewardEvent));

        var utcNow = ZZTimeHelper.UtcNow().UtcNowOffset();
        var nextday = utcNow.AddDays(1).Date;
        // Example: at 22:30:15 offset time, remaining is 1:29:45.
        remaining = nextday - utcNow;
        text_time.text = ConvertTools.ConvertTime2(remaining.Days, remaining.Hours, remaining.Minutes, remaining.Seconds);
        StartCoroutine(Countdown());

        btn_tips_close.onClick.AddListener(() =>
        {
            tips.gameObject.SetActive(false);
            btn_tips_close.gameObject.SetActive(false);
        });
        tips.gameObject.SetActive(false);
        btn_tips_close.gameObject.SetActive(false);
    }

    private IEnumerator Countdown()
    {
        while (true)
        {
            // Counts down locally, one second per wait, from the value computed in Start, instead
            // of reading the clock again.
            yield return new WaitForSeconds(1f);
            remaining = remaining.Subtract(TimeSpan.FromSeconds(1));
            text_time.text = ConvertTools.ConvertTime2(remaining.Days, remaining.Hours, remaining.Minutes, remaining.Seconds);
            if (remaining.TotalSeconds <= 0)
            {
                // Event data is initialised again for the new day before the panel closes.
                GContext.container.Resolve<FishingEventData>().GetEventAndInit(EventID.FishingEventRV, (int)EFishingEvent.WeeklyTask);
                OnClose();
                yield break;
            }
        }
    }
       

    /// <summary>
    /// Opens the tip at pos for milestone index. The condition text caps progress at the goal: with
    /// a goal of 10, a finished amount of 4 shows "4/10" and 12 shows "10/10".
    /// </summary>
    void OnClickReward(int index,Vector3 pos)
    {
        tips.SetData(itemDatas[index], false);
        btn_tips_close.gameObject.SetActive(true);

        var getAmount = weeklyTask[index].FinishTaskAmount;
        var text = $"{getAmount}" + "/" + $"{getAmount}" +"  <sprite=0>";
        if(taskData.FinishTaskAmount < getAmount)
        {
            text = $"{taskData.FinishTaskAmount}" + "/" + $"{getAmount}" + "  <sprite=0>";
        }
        text_condition.text = text;
        tips.transform.position = pos;
    }

    void SetData()
    {
        for (int i = 0; i < rewardItems.Count; i++)
        {
            rewardItems[i].gameObject.SetActive(false);
        }

        // maxTask is the index of the last weekly entry. Entries before it map to rewardItems, and
        // the last maps to bigreward. Drop list entries are offset by 3 past the daily rows; with
        // 4 weekly entries, the milestones use entries 3, 4 and 5 and the big reward uses entry 6.
        int maxTask = weeklyTask.Count - 1;
        for (int i = 0;i < maxTask;i++)
        {
            // Copying i into a local gives each lambda its own value instead of the loop
            // variable's final value.
            int index = i;
            var _itemdata = GContext.container.Resolve<PlayerItemData>().GetItemDataOne(GContext.container.Resolve<PlayerData>().curVipData.WeeklyTaskDropList[i+3]);
            itemDatas.Add(_itemdata);
            rewardItems[i].SetData(_itemdata, false);

            // Clearing the listeners first keeps a repeated SetData from stacking handlers.
            rewardItems[i].btn_click.onClick.RemoveAllListeners();
            rewardItems[i].btn_click.onClick.AddListener(()=> OnClickReward(index, rewardItems[index].transform.position));
        }

        var itemdata = GContext.container.Resolve<PlayerItemData>().GetItemDataOne(GContext.container.Resolve<PlayerData>().curVipData.WeeklyTaskDropList[maxTask + 3]);
        // itemDatas ends up indexed like weeklyTask, so curIndex and milestone indexes can look up
        // their reward data directly.
        itemDatas.Add(itemdata);
        bigreward.SetData(itemdata, false);

        bigreward.btn_click.onClick.RemoveAllListeners();
        bigreward.btn_click.onClick.AddListener(() => OnClickReward(maxTask, bigreward.transform.position));

        for (int i = 0;i < dailyTaskItems.Count; i++)
        {
            dailyTaskItems[i].SetData(i);
        }

        int finalTask = weeklyTask[weeklyTask.Count - 1].FinishTaskAmount;
        // Example: 6 done of a final 20 gives 0.3. Setting the fill here makes RefreshPanel see a
        // zero change and snap instead of animating on open.
        float time = taskData.FinishTaskAmount / (float)finalTask;
        bar.fillAmount = time;

        RefreshPanel();
    }

    void RefreshPanel()
    {
        // Starts at -1, meaning no milestone is reached. It ends as the highest reached index,
        // with the big reward counted as weeklyTask.Count - 1.
        curIndex = -1;
        int finalTask = weeklyTask[weeklyTask.Count -1].FinishTaskAmount;

        // Killing the running tween makes the new fill start from the bar's current value.
        bar.DOKill();
        float time = taskData.FinishTaskAmount / (float)finalTask;
        float value = time - bar.fillAmount;

        // Growth above 0.02 animates for twice the change in seconds; for example, 0.3 to 0.5
        // takes 0.4 s. Smaller or negative changes snap.
        if (value > 0.02)
        {
            bar.DOFillAmount(time, value * 2);
        }
        else
        {
            bar.fillAmount = time;
        }

        // Marks each reached milestone as received and moves getReward over the latest one
        // reached.
        for (int i = 0; i < weeklyTask.Count - 1; i++)
        {
            var get = weeklyTask[i].FinishTaskAmount;
            if (taskData.FinishTaskAmount >= get)
            {
                curIndex = i;
                rewardItems[i].SetReceived(true);
                getReward.transform.position = rewardItems[i].transform.position;
            }
        }

        var final = weeklyTask[weeklyTask.Count - 1].FinishTaskAmount;
        if (taskData.FinishTaskAmount >= final)
        {
            curIndex = weeklyTask.Count - 1;
            bigreward.SetReceived(true);
            getReward.transform.position = bigreward.transform.position;
        }
    }

    void QuestRewardEvent(QuestRewardEvent questRewardEvent)
    {
        StartCoroutine(QuestRewardEvent(questRewardEvent.index));
    }
    /// <summary>
    /// preIndex is read before RefreshPanel, so the comparison afterwards detects a milestone
    /// reached by this reward.
    /// </summary>
    IEnumerator QuestRewardEvent(int index)
    {
        var item = dailyTaskItems[index];
        yield return item.ShowReward().AsIEnumerator();
        int preIndex = curIndex;

        // The row's done icon is reset to its local origin, then tweened to the popup's bar icon
        // over 0.5 s. The 0.5 s wait below lets it arrive before the refresh.
        item.icon_done.localPosition = Vector3.zero;
        item.icon_done.gameObject.SetActive(true);
        item.icon_done.DOMove(icon_done.position, 0.5f).OnComplete(() =>
        {
            item.icon_done.gameObject.SetActive(false);
        });

        yield return Awaiters.Seconds(0.5f);

        RefreshPanel();

        // If several milestones are crossed at once, only the highest one's reward is played and
        // its tip opened.
        if (preIndex != curIndex)
        {
            getReward.SetData(itemDatas[curIndex], false);

            yield return Awaiters.Seconds(0.34f);

            // The reward sequence runs in order: close animation, then particles, then the tip at
            // getReward's position.
            yield return getReward.PlayClose().AsIEnumerator();
            yield return getReward.ParticleAttractor().AsIEnumerator();

            OnClickReward(curIndex,getReward.transform.position);
        }
    }


    private void OnClose()
    {
        // The countdown and the close button both close the popup here.
        UIManager.Instance.DestroyUI(UITypes.EventDailyTaskPopupPanel);

    }


}
