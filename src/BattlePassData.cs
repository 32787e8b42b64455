/*
 * Holds the player's battle pass record and task lists, loading each from a JSON string. Each is
 * saved under its own user data key, after the red point is refreshed. RefreshBattlePassRecord
 * resets the record when the fishing event changes or ends. It then rebuilds the daily and weekly
 * tasks from the pass config that the record's event redirects to.
 */
using asap.core;
using cfg;
using game;
using Newtonsoft.Json;
using UnityEngine;

public class BattlePassData
{
    public BattlePassData(Tables tables)
    {
        if (BattlePassRecord == null)
        {
            BattlePassRecord = new BattlePassRecord();
        }

        if (BattleTask == null)
        {
            BattleTask = new BattleTask();
        }
        _tables = tables;
    }

    public BattlePassRecord BattlePassRecord;
    public BattleTask BattleTask;
    private Tables _tables;

    /// <summary>
    /// 加载战斗通行证记录
    /// </summary>
    /// <param name="data"></param>
    public void LoadBattlePassRecord(string data)
    {
        // Replaces the whole record object and saves nothing.
        BattlePassRecord = JsonConvert.DeserializeObject<BattlePassRecord>(data);
    }

    /// <summary>
    /// 加载战斗通行证任务
    /// </summary>
    /// <param name="data"></param>
    public void LoadBattleTask(string data)
    {
        BattleTask = JsonConvert.DeserializeObject<BattleTask>(data);
    }

    /// <summary>
    /// 保存战斗通行证记录
    /// </summary>
    public void SaveBattlePassRecord()
    {
        // The red point state is updated before the record is persisted, on every save.
        GContext.container.Resolve<BattlePassDataProvider>().SetRedPoint();
        PlayFabMgr.Instance.UpdateUserDataValue("BattlePassRecord", JsonConvert.SerializeObject(BattlePassRecord), true);
    }

    /// <summary>
    /// 保存战斗通行证任务
    /// </summary>
    public void SaveBattleTask()
    {
        GContext.container.Resolve<BattlePassDataProvider>().SetRedPoint();
        PlayFabMgr.Instance.UpdateUserDataValue("BattleTask", JsonConvert.SerializeObject(BattleTask), true);
    }

    /// <summary>
    /// 刷新战斗通行证记录
    /// </summary>
    /// <param name="t"></param>
    public void RefreshBattlePassRecord(FishingEvent t = null)
    {
        // With no event, unclaimed drops of the old pass are recorded, ID 0 marks that no pass is
        // running, and the record is saved.
        if (t == null)
        {
            GContext.container.Resolve<BattlePassDataProvider>().RecordLastBPUnGetDropIDs();
            BattlePassRecord.ID = 0;
            SaveBattlePassRecord();
            return;
        }

        // Only a change of event resets anything, and the same ID leaves record and tasks
        // untouched. The tasks are rebuilt after Init because both refreshes look up the pass
        // through the new record ID.
        if (t.ID != BattlePassRecord.ID)
        {
            GContext.container.Resolve<BattlePassDataProvider>().RecordLastBPUnGetDropIDs();
            BattlePassRecord.Init(t.ID);
            RefreshDaiyTask();
            RefreshWeeklyTask();
            SaveBattlePassRecord();
        }
    }

    /// <summary>
    /// The record's event mapped to its pass config through RedirectID, as
    /// BattlePassDataProvider.curPassMain does; null if either lookup fails.
    /// </summary>
    private BattlePassMain GetCurPassMain()
    {
        FishingEvent fishingEvent = _tables.TbFishingEvent.GetOrDefault(BattlePassRecord.ID);
        return fishingEvent != null ? _tables.TbBattlePassMain.GetOrDefault(fishingEvent.RedirectID) : null;
    }

    /// <summary>
    /// 刷新战斗通行证每日任务
    /// </summary>
    public void RefreshDaiyTask()
    {
        // An event ID missing from the tables returns null here and leads to the fallback below.
        BattlePassMain data = GetCurPassMain();
        if (data != null)
        {
            // Expires one day after the date that GetDateTimeYMD gives for the offset current
            // time.
            BattleTask.DailyTaskEndTime = ConvertTools.GetDateTimeYMD(DateTimeExtensions.UtcNowOffset(ZZTimeHelper.UtcNow())).AddDays(1);
            var tempDaiyList = data.DailyTaskList;
            BattleTask.dic_dailyTasks.Clear();
            foreach (var index in tempDaiyList)
            {
                // Every listed task starts at count 0.
                BattleTask.dic_dailyTasks.Add(index, 0);
            }
        }
        else
        {
            // Replaces both the daily and the weekly task state with an empty BattleTask.
            BattleTask = new BattleTask();
        }
        GContext.Publish(new ConditionTypeEvent { type = ConditionType.LoginDays, count = 1 }); // 刷新每日登录
        SaveBattleTask();
    }

    /// <summary>
    /// 刷新战斗通行证每周任务
    /// </summary>
    public void RefreshWeeklyTask()
    {
        BattlePassMain data = GetCurPassMain();
        if (data != null)
        {
            var tempWeeklyList = data.WeeklyTaskList;
            BattleTask.dic_weeklyTasks.Clear();
            foreach (var index in tempWeeklyList)
            {
                BattleTask.dic_weeklyTasks.Add(index, 0);
            }
            // Expires one day after the date that GetDateTimeSunDay returns for the offset current
            // time.
            BattleTask.WeeklyTaskEndTime = ConvertTools.GetDateTimeSunDay(DateTimeExtensions.UtcNowOffset(ZZTimeHelper.UtcNow())).AddDays(1);
        }
        else
        {
            BattleTask = new BattleTask();
        }
        GContext.Publish(new ConditionTypeEvent { type = ConditionType.LoginDays, count = 1 }); // 刷新每日登录
        // Login days are cleared only after the LoginDays event has been published.
        BattleTask.loginDays.Clear();
        SaveBattleTask();
    }

}
