using System;
using System.Collections.Generic;
using System.Linq;
using asap.core;
using cfg;
using GameCore;
using UnityEngine;

/// <summary>
/// Reads the can event's tables once: the main row (found through the event row and its cycle
/// row, as for the break event), the can reward pool, the gem task chains and the progress tasks.
/// </summary>
public class EventCanTableContext
{
    private readonly EventCanMain _tableMain;
    private readonly FishingEvent _tableEvent;
    private readonly FishingEventCycleItem2 _tableCycle;
    private readonly Tables _tables;

    public int CanCount => _tableMain.CanMax;
    public string MainPanelUrl => _tableMain.UIPanel;
    public string InfoPanelUrl => _tableMain.InfoPanel;

    private EventCanTableContext(EventCanMain tableMain, FishingEvent tableEvent, FishingEventCycleItem2 tableCycle, Tables tables)
    {
        _tableMain = tableMain;
        _tableEvent = tableEvent;
        _tableCycle = tableCycle;
        _tables = tables;
    }

    public static EventCanTableContext ReadTables(int eventId)
    {
        Tables tables = GContext.container.Resolve<Tables>();
        // event row -> cycle row -> can main row
        int cycleId = tables.TbFishingEvent[eventId].RedirectID;
        FishingEventCycleItem2 tableCycle = tables.TbFishingEventCycleItem2[cycleId];
        EventCanMain tableMain = tables.TbEventCanMain[tableCycle.RedirectID];
        return new EventCanTableContext(tableMain, tables.TbFishingEvent[eventId], tableCycle, tables);
    }

    /// <summary>Null when the event row has no end time.</summary>
    public EventBreakEntranceData GetEntranceBtnData()
    {
        EventBreakEntranceData ret = new EventBreakEntranceData
        {
            BtnIconUrl = _tableMain.Icon,
            RedPointTicketThreshold = _tableCycle.RedDot,
        };
        try
        {
            ret.ExpireTime = DateTime.Parse((_tableEvent.TimeDefinition as LimitedTime).EndTime);
            return ret;
        }
        catch (Exception e)
        {
            Debug.Log($"[EventCan] {e.Message}\n{e.StackTrace}");
            return null;
        }
    }

    /// <summary>The can reward pool, one entry per CanRange row of the main row, in its order.</summary>
    public EventCanRewardInfo[] GetRewardPool()
    {
        return _tableMain.CanRange
            .Where(id => _tables.TbEventCanRange.DataMap.ContainsKey(id))
            .Select(id => EventCanRewardInfo.FromTable(_tables.TbEventCanRange[id]))
            .ToArray();
    }

    /// <summary>Draw interval [min, max] of a pool entry; null when the row gives none.</summary>
    public List<int> GetRewardInterval(int rewardId)
    {
        if (!_tables.TbEventCanRange.DataMap.TryGetValue(rewardId, out EventCanRange row) || row.MinMax.Count < 2)
        {
            return null;
        }
        return row.MinMax;
    }

    /// <summary>
    /// The first task of each gem colour: GemReward lists one chain per colour in the order of
    /// EEventCanRewardType (Green, Blue, Purple, Red).
    /// </summary>
    public Dictionary<EEventCanRewardType, EventCanGemTaskInfo> GetFirstGemTasks()
    {
        var result = new Dictionary<EEventCanRewardType, EventCanGemTaskInfo>();
        for (int i = 0; i < _tableMain.GemReward.Count; i++)
        {
            var type = (EEventCanRewardType)(i + 1);
            result[type] = GetGemTask(type, _tableMain.GemReward[i], 0);
        }
        return result;
    }

    /// <summary>Null when the task id is not in the table (the end of a chain).</summary>
    public EventCanGemTaskInfo GetGemTask(EEventCanRewardType gemType, int taskId, int progress)
    {
        if (!_tables.TbEventCanGemReward.DataMap.TryGetValue(taskId, out EventCanGemReward row))
        {
            return null;
        }
        return new EventCanGemTaskInfo
        {
            GemType = gemType,
            TaskId = row.TaskID,
            NextTaskId = row.NextTarget,
            TotalGemRequired = row.GemRequired,
            CurrentGemProgress = progress,
            Reward = new ItemData(row.ItemDrop, row.ItemDropNum),
        };
    }

    /// <summary>
    /// The progress task at taskIdx in the main row's CanReward list; past the end of the list the
    /// last task repeats, so the index keeps counting.
    /// </summary>
    public EventCanProgressTaskInfo GetProgressTask(int taskIdx, int progress)
    {
        if (_tableMain.CanReward.Count == 0)
        {
            return null;
        }
        int rewardId = _tableMain.CanReward[Math.Min(taskIdx, _tableMain.CanReward.Count - 1)];
        EventCanReward row = _tables.TbEventCanReward[rewardId];
        return new EventCanProgressTaskInfo
        {
            TaskIdx = taskIdx,
            CurrentProgress = progress,
            TotalProgressRequired = row.Consume,
            Reward = new ItemData(row.ItemID, row.Num),
        };
    }
}
