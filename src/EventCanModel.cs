using System;
using System.Collections.Generic;
using System.Linq;
using GameCore;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// One entry of the can reward pool (an EventCanRange row). ItemID 1 to 5 name the gem colours
/// and the supply basket (the values of EEventCanRewardType); any other id is an item reward.
/// </summary>
public class EventCanRewardInfo
{
    public int RewardId { get; set; }
    public EEventCanRewardType RewardType { get; set; }
    public int ItemId { get; set; }
    public int Count { get; set; }
    public int BaseWeight { get; set; }

    public static EventCanRewardInfo FromTable(cfg.EventCanRange row)
    {
        var type = row.ItemID >= (int)EEventCanRewardType.Green && row.ItemID <= (int)EEventCanRewardType.Supply
            ? (EEventCanRewardType)row.ItemID
            : EEventCanRewardType.Item;
        return new EventCanRewardInfo
        {
            RewardId = row.RangeID,
            RewardType = type,
            ItemId = row.ItemID,
            Count = row.ItemNum,
            BaseWeight = row.Weight,
        };
    }

    public ItemData ToItemData()
    {
        return new ItemData(ItemId, Count);
    }
}

/// <summary>One can on the shelf; an opened can no longer exists until a supply refills it.</summary>
public class EventCanCanInfo
{
    public bool DoesExist { get; set; } = true;
}

/// <summary>Collect gems of one colour: every gem from a can counts; a finished task gives its reward and moves to the next of its chain.</summary>
public class EventCanGemTaskInfo
{
    public EEventCanRewardType GemType { get; set; }
    public int TaskId { get; set; }
    public int NextTaskId { get; set; }
    public ItemData Reward { get; set; }
    public int TotalGemRequired { get; set; }
    public int CurrentGemProgress { get; set; }
    /// <summary>The last task of the chain is done; gems of this colour count no more.</summary>
    public bool IsFinished { get; set; }

    /// <summary>
    /// Adds the gems of rewardInfo; reward is the finished task's reward, else null. Gems over the
    /// requirement carry into the next task.
    /// </summary>
    public void UpdateGemTasks(EventCanRewardInfo rewardInfo, out ItemData reward)
    {
        reward = null;
        if (IsFinished)
        {
            return;
        }
        CurrentGemProgress += rewardInfo.Count;
        if (CurrentGemProgress < TotalGemRequired)
        {
            return;
        }
        reward = Reward;
        var next = EventCanAct.TableContext.GetGemTask(GemType, NextTaskId, CurrentGemProgress - TotalGemRequired);
        if (next == null)
        {
            CurrentGemProgress = TotalGemRequired;
            IsFinished = true;
            return;
        }
        TaskId = next.TaskId;
        NextTaskId = next.NextTaskId;
        Reward = next.Reward;
        TotalGemRequired = next.TotalGemRequired;
        CurrentGemProgress = next.CurrentGemProgress;
    }
}

/// <summary>Open cans: every opened can counts one; a finished task gives its reward and the next task begins at zero.</summary>
public class EventCanProgressTaskInfo
{
    public int TaskIdx { get; set; }
    public int CurrentProgress { get; set; }
    public int TotalProgressRequired { get; set; }
    public ItemData Reward { get; set; }

    public void UpdateProgressTask(out ItemData reward)
    {
        reward = null;
        CurrentProgress++;
        if (CurrentProgress < TotalProgressRequired)
        {
            return;
        }
        reward = Reward;
        var next = EventCanAct.TableContext.GetProgressTask(TaskIdx + 1, 0);
        TaskIdx = next.TaskIdx;
        CurrentProgress = 0;
        TotalProgressRequired = next.TotalProgressRequired;
        Reward = next.Reward;
    }

    public EventCanProgressTaskInfo DeepCopy()
    {
        return new EventCanProgressTaskInfo
        {
            TaskIdx = TaskIdx,
            CurrentProgress = CurrentProgress,
            TotalProgressRequired = TotalProgressRequired,
            Reward = Reward == null ? null : new ItemData { id = Reward.id, count = Reward.count, curCount = Reward.curCount },
        };
    }
}

/// <summary>
/// Keeps the draws since each pool entry last came out. An entry's MinMax [min, max] is its drop
/// interval: before min draws it cannot come out, from max draws on it is due (over weight).
/// </summary>
public class EventCanWeightModifier
{
    public Dictionary<int, int> DrawsSinceLastReward { get; set; } = new Dictionary<int, int>();

    public void UpdateDrawsSinceLastRewards(int rewardId)
    {
        foreach (var id in DrawsSinceLastReward.Keys.ToList())
        {
            DrawsSinceLastReward[id]++;
        }
        foreach (var info in EventCanAct.Model.RewardPool)
        {
            if (!DrawsSinceLastReward.ContainsKey(info.RewardId))
            {
                DrawsSinceLastReward[info.RewardId] = 1;
            }
        }
        DrawsSinceLastReward[rewardId] = 0;
    }

    public void GetWeightDelta(int rewardId, out int delta, out bool isOverWeight)
    {
        delta = 0;
        isOverWeight = false;
        List<int> interval = EventCanAct.TableContext.GetRewardInterval(rewardId);
        if (interval == null)
        {
            return;
        }
        DrawsSinceLastReward.TryGetValue(rewardId, out int draws);
        if (draws < interval[0])
        {
            var info = EventCanAct.Model.RewardPool.First(r => r.RewardId == rewardId);
            delta = -info.BaseWeight;
        }
        else if (draws >= interval[1])
        {
            isOverWeight = true;
        }
    }
}

public class EventCanModel
{
    public int EventId { get; set; }
    /// <summary>Tickets (can hammers) of the event, kept apart from the items.</summary>
    public int TicketCount { get; set; }
    public EventCanCanInfo[] CanList { get; set; }
    public EventCanRewardInfo[] RewardPool { get; set; }
    public Dictionary<EEventCanRewardType, EventCanGemTaskInfo> GemTasks { get; set; }
    public EventCanProgressTaskInfo ProgressTaskInfo { get; set; }
    public EventCanWeightModifier WeightModifier { get; set; }

    /// <summary>
    /// The saved model when the server copy is of this event, else a new one; the cans come from
    /// the local copy when it is of this event and newer than the server's.
    /// </summary>
    public static EventCanModel GetModel(int eventId, EventCanPlayfabData pfData, EventCanPlayerPreferenceData ppData)
    {
        var ctx = EventCanAct.TableContext;
        EventCanModel result = new EventCanModel
        {
            EventId = eventId,
            RewardPool = ctx.GetRewardPool(),
            CanList = Enumerable.Range(0, ctx.CanCount).Select(_ => new EventCanCanInfo()).ToArray(),
            GemTasks = ctx.GetFirstGemTasks(),
            ProgressTaskInfo = ctx.GetProgressTask(0, 0),
            WeightModifier = new EventCanWeightModifier(),
        };
        if (pfData == null || pfData.EventId != eventId)
        {
            result.ToPlayfabData().Save();
            return result;
        }

        result.TicketCount = pfData.TicketCount;
        bool[] cans = ppData != null && ppData.EventId == eventId && ppData.SaveTime > pfData.SaveTime
            ? ppData.CanExists
            : pfData.CanExists;
        for (int i = 0; i < result.CanList.Length && cans != null && i < cans.Length; i++)
        {
            result.CanList[i].DoesExist = cans[i];
        }
        foreach (var task in pfData.GemTasks ?? new List<EventCanPlayfabData.GemTaskSave>())
        {
            var info = ctx.GetGemTask(task.GemType, task.TaskId, task.Progress);
            if (info == null)
            {
                continue;
            }
            info.IsFinished = task.IsFinished;
            result.GemTasks[task.GemType] = info;
        }
        result.ProgressTaskInfo = ctx.GetProgressTask(pfData.ProgressTaskIdx, pfData.Progress);
        result.WeightModifier.DrawsSinceLastReward = pfData.DrawsSinceLastReward ?? new Dictionary<int, int>();
        return result;
    }

    /// <summary>Rejects a change that would make the count negative; saves on success.</summary>
    public bool AddTicket(int add)
    {
        if (TicketCount + add < 0)
        {
            return false;
        }
        TicketCount += add;
        ToPlayfabData().Save();
        return true;
    }

    public EventCanPlayfabData ToPlayfabData()
    {
        return new EventCanPlayfabData
        {
            EventId = EventId,
            SaveTime = DateTime.UtcNow.Ticks,
            TicketCount = TicketCount,
            CanExists = CanList.Select(c => c.DoesExist).ToArray(),
            GemTasks = GemTasks.Values.Select(t => new EventCanPlayfabData.GemTaskSave
            {
                GemType = t.GemType, TaskId = t.TaskId, Progress = t.CurrentGemProgress, IsFinished = t.IsFinished,
            }).ToList(),
            ProgressTaskIdx = ProgressTaskInfo?.TaskIdx ?? 0,
            Progress = ProgressTaskInfo?.CurrentProgress ?? 0,
            DrawsSinceLastReward = WeightModifier.DrawsSinceLastReward,
        };
    }

    public EventCanPlayerPreferenceData ToPlayerPreferenceData()
    {
        return new EventCanPlayerPreferenceData
        {
            EventId = EventId,
            SaveTime = DateTime.UtcNow.Ticks,
            CanExists = CanList.Select(c => c.DoesExist).ToArray(),
        };
    }
}

/// <summary>The server copy of the can event, saved under the PlayFab user data key "EventCan".</summary>
public class EventCanPlayfabData
{
    public const string PfKey = "EventCan";

    public class GemTaskSave
    {
        public EEventCanRewardType GemType;
        public int TaskId;
        public int Progress;
        public bool IsFinished;
    }

    public int EventId;
    public long SaveTime;
    public int TicketCount;
    public bool[] CanExists;
    public List<GemTaskSave> GemTasks;
    public int ProgressTaskIdx;
    public int Progress;
    public Dictionary<int, int> DrawsSinceLastReward;

    /// <summary>Null when there is no saved copy or it cannot be read.</summary>
    public static EventCanPlayfabData Deserialize(string s)
    {
        if (string.IsNullOrEmpty(s))
        {
            return null;
        }
        try
        {
            return JsonConvert.DeserializeObject<EventCanPlayfabData>(s);
        }
        catch (Exception e)
        {
            Debug.Log("[EventCan]Possible parse error: " + e.Message);
            return null;
        }
    }

    public void Save()
    {
        PlayFabMgr.Instance.UpdateUserDataValue(PfKey, JsonConvert.SerializeObject(this), true);
    }
}

/// <summary>The local copy of the cans on the shelf, kept in PlayerPrefs.</summary>
public class EventCanPlayerPreferenceData
{
    public const string PlayerPrefsKey = "EventCanCache";

    public int EventId;
    public long SaveTime;
    public bool[] CanExists;

    /// <summary>Null when there is no local copy or it cannot be read.</summary>
    public static EventCanPlayerPreferenceData Desereialize(string s)
    {
        if (string.IsNullOrEmpty(s))
        {
            return null;
        }
        try
        {
            return JsonConvert.DeserializeObject<EventCanPlayerPreferenceData>(s);
        }
        catch (Exception e)
        {
            Debug.Log("[EventCan]Possible parse error: " + e.Message);
            return null;
        }
    }

    public void Save()
    {
        PlayerPrefs.SetString(PlayerPrefsKey, JsonConvert.SerializeObject(this));
    }
}
