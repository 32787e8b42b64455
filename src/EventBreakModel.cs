/*
 * Holds the break game's data: tile contents, drill jobs, task progress and DrillModel. DrillModel
 * is either built from fresh all-zero seeds or restored from saved data through the table context.
 * Every change to tickets, seeds or chain progress is saved as a comma-separated EventBreakPfData
 * string under one PlayFab key. Drill jobs are not written out; they are rebuilt from the
 * per-tunnel seeds. A legacy type keeps seeds in PlayerPrefs.
 */
using LitJson;
using System;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// 一个地块的数据
/// 不可被序列化以上传
/// </summary>
public class DrillBlockData
{
    public GameCore.ItemData Item { get; set; }
    /// <summary>
    /// An item with id 5 and count 0 still counts as empty, as does a block made by CreateEmpty,
    /// whose Item stays null.
    /// </summary>
    public bool IsEmpty => Item == null || Item.id == -1 || Item.count == 0;

    public static DrillBlockData CreateEmpty()
    {
        DrillBlockData block = new();
        return block;
    }
}

/// <summary>
/// 钻孔进度
/// </summary>
public class DrillJobModel
{
    public int Cost { get; set; }
    public DrillBlockData[] Blocks { get; set; }
}

public class EventBreakTaskGenerationInfo
{
    public int TableId { get; set; }
    public int CurrentGemProgress { get; set; }
    public int TargetItemId { get; set; }
}

public class EventBreakTaskInfo
{
    public int TaskId { get; set; }
    public int TargetItemId { get; set; }
    public GameCore.ItemData Reward { get; set; }
    public int TotalGemRequired { get; set; }
    public int CurrentGemProgress { get; set; }
}

public class DrillModel
{
    public int EventId { get; set; }
    /// <summary>
    /// 游戏进度，使用的钻头的数量，和道具是隔离的
    /// </summary>
    public int TicketCount { get; private set; }
    public DrillJobModel[] DrillJobList { get; set; }
    public EventBreakTaskInfo[] TaskInfoList { get; set; }
    public int[] DrillJobSeeds { get; set; }

    /// <summary>
    /// 如果玩家的数据给出当前活动id就返回存档模型，否则返回新的
    /// </summary>
    public static DrillModel GetDrillModel(int eventId, EventBreakPfData pfData = null)
    {
        DrillModel result = new();


        // A missing save, or one from a different event id, starts a fresh model and saves it at
        // once. Otherwise the saved tickets, seeds, task progress and chain progress are restored.
        if (pfData == null || pfData.EventId != eventId)
        {
            result.GenSeeds();
            EventBreakAct.Ctx.GetFreshNewModelData(result.DrillJobSeeds, out int ticketCount,
                out DrillJobModel[] drillJobList, out EventBreakTaskInfo[] taskInfoList);
            result.EventId = eventId;
            result.TicketCount = ticketCount;
            result.DrillJobList = drillJobList;
            result.TaskInfoList = taskInfoList;
            result.ChainPackProgress = 0;
            result.ToPlayfabData().Save();
            return result;
        }
        else
        {
            result.EventId = eventId;
            result.TicketCount = pfData.TicketCount;
            result.DrillJobSeeds = pfData.DrillJobSeeds;
            // Jobs are rebuilt from the saved seeds, since the saved data holds no job contents.
            result.DrillJobList = EventBreakAct.Ctx.GetDrillJobModels(pfData.DrillJobSeeds);
            result.TaskInfoList = EventBreakAct.Ctx.GetTaskInfoArray(pfData.TaskData);
            result.ChainPackProgress = pfData.ChainPackProgress;
            return result;
        }
    }

    private void GenSeeds()
    {
        // Allocates only when no array exists, sized by the context's tunnel count, then zeroes
        // every entry.
        DrillJobSeeds ??= new int[EventBreakAct.Ctx.TunnelCount];
        for (int i = 0; i < DrillJobSeeds.Length; i++)
        {
            DrillJobSeeds[i] = 0;
        }
    }

    /// <summary>
    /// 当钻孔结束时调用该方法，更新种子
    /// 如果该种子需要自增就加一
    /// 否则就随机化一个
    /// </summary>
    public void UpdateSeed(int idx)
    {
        // Both branches save immediately. The random branch seeds System.Random with the current
        // millisecond (0–999) and stores its first Next() value.
        if (EventBreakAct.Ctx.DoesSeedNeedInc(idx, DrillJobSeeds[idx]))
        {
            DrillJobSeeds[idx]++;
            ToPlayfabData().Save();
        }
        else
        {
            int tick = DateTime.Now.Millisecond;
            DrillJobSeeds[idx] = new System.Random(tick).Next();
            ToPlayfabData().Save();
        }
    }

    public bool AddTicket(int add)
    {
        // A negative add is allowed only if the count stays at zero or above. With 3 tickets, add
        // -4 returns false and changes nothing, while add -3 leaves 0, then saves and publishes.
        if (TicketCount + add < 0)
        {
            return false;
        }
        TicketCount += add;
        ToPlayfabData().Save();
        EventBreakAct.EventAggregator.Publish(new EventBreakTicketUpdate());
        return true;
    }

    public EventBreakPfData ToPlayfabData()
    {
        EventBreakPfData result = new()
        {
            EventId = EventId,
            TicketCount = TicketCount,
            TaskData = TaskInfoList.Select((i) => (i.TaskId, i.CurrentGemProgress)).ToArray(),
            ChainPackProgress = ChainPackProgress,
            DrillJobSeeds = DrillJobSeeds,
        };
        return result;
    }

    public int ChainPackProgress;
}

public class EventBreakPfData
{
    private const string Splitter = ",";
    /// <summary>
    /// Three header values, three (task id, progress) pairs and three seeds make 12 tokens, so
    /// Deserialize accepts only strings with exactly three tasks and three seeds.
    /// </summary>
    private const int TokenCount = 3 + (3 * 2) + 3;
    public const string PfKey = "EventBreak";
    public int EventId { get; set; }
    public int TicketCount { get; set; }
    public int ChainPackProgress { get; set; }
    public (int taskId, int taskProgress)[] TaskData { get; set; }
    public int[] DrillJobSeeds { get; set; }
    /// <summary>
    /// Writes the header, the task pairs and the seeds, each followed by a comma. For example,
    /// event 5, 2 tickets, chain 1, tasks (10,3),(11,0),(12,0) and seeds 7,0,0 give
    /// "5,2,1,10,3,11,0,12,0,7,0,0,".
    /// </summary>
    public string Serialize()
    {
        StringBuilder sb = new();
        sb.Append(EventId + Splitter);
        sb.Append(TicketCount + Splitter);
        sb.Append(ChainPackProgress + Splitter);
        foreach (var i in TaskData) {
            var (taskId, taskProgress) = i;
            sb.Append(taskId + Splitter + taskProgress + Splitter);
        }
        foreach (var seed in DrillJobSeeds) {
            sb.Append(seed + Splitter);
        }
        return sb.ToString();
    }

    public static EventBreakPfData Deserialize(string s)
    {
        if (s == null)
        {
            Debug.Log("[EventBreak]Null string.");
            return null;
        }

        EventBreakPfData data = new();
        // Trimming commas at both ends removes the trailing comma that Serialize adds, so the
        // example string splits into exactly 12 tokens.
        string[] tokens = s.Trim(','.ToString().ToCharArray()).Split(',');
        if (tokens.Length != TokenCount)
        {
            Debug.Log($"[EventBreak]Wrong string format: string \"{s}\" has {tokens.Length} tokens, and the expected number is {TokenCount}");
            return null;
        }

        try
        {
            data.EventId = int.Parse(tokens[0]);
            data.TicketCount = int.Parse(tokens[1]);
            data.ChainPackProgress = int.Parse(tokens[2]);
            data.TaskData = new (int taskId, int taskProgress)[3];
            int index = 3;
            // Indexes 3, 5 and 7 map to task slots 0, 1 and 2 through index / 2 - 1.
            for (; index < 3 + 3 * 2; index += 2)
            {
                data.TaskData[index / 2 - 1] = (int.Parse(tokens[index]), int.Parse(tokens[index + 1]));
            }
            data.DrillJobSeeds = new int[3];
            // Continues from index 9, so tokens 9 to 11 fill seeds 0 to 2.
            for (; index < TokenCount; index ++)
            {
                data.DrillJobSeeds[index - 3 - 3 * 2] = int.Parse(tokens[index]);
            }
            return data;
        }
        catch (Exception e)
        {
            // Any non-integer token ends here and yields null, the same result as a null or
            // wrongly sized string.
            Debug.Log("[EventBreak]Possible parse error: " + e.Message + "\n" + e.StackTrace);
            return null;
        }
    }

    public void Save()
    {
        string to = Serialize();
        PlayFabMgr.Instance.UpdateUserDataValue(PfKey, to, true);
    }
}

[Obsolete]
public class EventBreakPlayerPreferenceDataLegacy
{
    private const string Splitter = ",";
    private const string PpKey = "EventBreakCache";
    /// <summary>
    /// 依次对应Model中地块数据的数组中每一项对应地块数据的生成器的种子
    /// </summary>
    public int[] Seeds { get; set; }

    /// <summary>
    /// A missing or unparsable stored value falls back to seedCount fresh random seeds. Those seeds
    /// are not stored until Save is called.
    /// </summary>
    public static EventBreakPlayerPreferenceDataLegacy Get(int seedCount = 3)
    {
        string got = PlayerPrefs.GetString(PpKey);
        if (got == "")
        {
            return GenSeeds(seedCount);
        }
        EventBreakPlayerPreferenceDataLegacy data = Desereialize(got);
        if (data == null)
        {
            return GenSeeds(seedCount);
        }
        return data;
    }

    private static EventBreakPlayerPreferenceDataLegacy GenSeeds(int count)
    {
        int[] result = new int[count];
        System.Random rand = new (DateTime.Now.Millisecond);
        for (int i = 0; i < count; i++)
        {
            result[i] = rand.Next();
        }
        return new EventBreakPlayerPreferenceDataLegacy()
        {
            Seeds = result
        };
    }
    private static EventBreakPlayerPreferenceDataLegacy Desereialize(string s)
    {
        string[] tokens = s.Trim(','.ToString().ToCharArray()).Split(',');
        int[] resultSeed = new int[tokens.Length];
        try
        {
            for (int i = 0; i < tokens.Length; i++)
            {
                resultSeed[i] = int.Parse(tokens[i]);
            }
            return new EventBreakPlayerPreferenceDataLegacy()
            {
                Seeds = resultSeed
            };
        }
        catch (Exception e)
        {
            Debug.Log("[EventBreak]Possible parse error: " + e.Message + "\n" + e.StackTrace);
            return null;
        }

    }

    private string Serialize()
    {
        StringBuilder sb = new();
        foreach (int seed in Seeds)
        {
            sb.Append(seed + Splitter);
        }
        return sb.ToString();
    }

    public void Save()
    {
        string to = Serialize();
        PlayerPrefs.SetString(PpKey, to);
    }
}
