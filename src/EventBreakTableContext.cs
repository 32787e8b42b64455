/*
 * Turns the configuration tables of one fishing event into drill-game data. ReadTables resolves
 * the event row, its cycle row and its drill main row, and collects the tunnels that the main row
 * lists. The instance then builds each tunnel's ring of blocks from a seed, task chains that carry
 * gem progress forward, and entrance, panel and pack data for the UI. A tunnel index passed to any
 * method is a position in the tunnel array, and drill jobs, task infos and gem lookups all share
 * that order. Item amounts come from drop rows through the player item data service.
 */
using cfg;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using asap.core;
using GameCore;
using Castle.Core.Internal;

public class EventBreakTableContext
{
    #region Readonly fields
    
    private readonly EventDrillMain _tableMain;
    private readonly EventDrillTunnel[] _tableTunnels;
    private readonly TbEventDrillReward _tableTask;
    private readonly FishingEvent _tableEvent;
    private readonly FishingEventCycleItem2 _tableCycle;

    // centralized resources
    private readonly Tables _tables = GContext.container.Resolve<Tables>();
    private readonly PlayerItemData _playerItemData = GContext.container.Resolve<PlayerItemData>();
    
    public System.Random Random;
    /// <summary>
    /// Number of slots in each tunnel's ring. Placement in GetDrillJob picks slot indexes from 0 to
    /// this count minus one.
    /// </summary>
    public readonly int BlockCountPerTunnel = 8;

    #endregion
    
    public int TunnelCount => _tableTunnels.Length;
    
    /// <summary>
    /// Private, so instances come only from ReadTables.
    /// </summary>
    private EventBreakTableContext(EventDrillMain tableMain, EventDrillTunnel[] tableTunnels, TbEventDrillReward tableTask, FishingEvent tableEvent, FishingEventCycleItem2 tableCycle, Tables tables)
    {
        _tableMain = tableMain;
        _tableTunnels = tableTunnels;
        _tableTask = tableTask;
        _tableEvent = tableEvent;
        _tableCycle = tableCycle;
        // Replaces the instance resolved by the field initializer, so every lookup uses the tables
        // passed to ReadTables.
        _tables = tables;
    }
    
    public static EventBreakTableContext ReadTables(int eventId, Tables tables)
    {
        // Two-step redirect: the event row's RedirectID picks the cycle row, and that row's own
        // RedirectID picks the drill main row.
        int redirId, cycleId = tables.TbFishingEvent[eventId].RedirectID;
        redirId = tables.TbFishingEventCycleItem2[cycleId].RedirectID;

        FishingEvent tableEvent = tables.TbFishingEvent[eventId];
        FishingEventCycleItem2 tableCycle = tables.TbFishingEventCycleItem2[cycleId];

        EventDrillMain tableMain = tables.TbEventDrillMain[redirId];

        // Tunnels keep the order of TbEventDrillTunnel.DataList, not the order of TunnelList, and
        // that order defines every tunnel index used below.
        EventDrillTunnel[] tableTunnels = tables.TbEventDrillTunnel.DataList
            .Where(t => tableMain.TunnelList.Contains(t.Tunnel))
            .ToArray();

        TbEventDrillReward tableTask = tables.TbEventDrillReward;

        return new EventBreakTableContext(tableMain, tableTunnels, tableTask, tableEvent, tableCycle, tables);
    }

    #region Local data fetching

    /// <summary>
    /// Builds the task for one tunnel. The target item is the first item of the tunnel's gem drop,
    /// and the reward is the first item produced by the task's DropGem. Returns null when the task
    /// ID or the gem drop is missing.
    /// </summary>
    public EventBreakTaskInfo GetTaskInfo(int taskId, int tunnelIdx, int gemProgress = 0)
    {
        if (!_tableTask.DataMap.TryGetValue(taskId, out EventDrillReward reward))
        {
            UnityEngine.Debug.Log($"[EventBreak]Task id {taskId} not found in table.");
            return null;
        }

        int itemId = GetItemIdFromDrop(_tableTunnels[tunnelIdx].DropGem);
        if (itemId == -1) return null;

        ItemData rewardItem = _playerItemData.GetItemDataByDropId(_tableTask[taskId].DropGem)[0];

        return new EventBreakTaskInfo
        {
            TaskId = reward.TaskID,
            TargetItemId = itemId,
            Reward = rewardItem,
            TotalGemRequired = _tableTask[taskId].TokenRequired,
            CurrentGemProgress = gemProgress
        };
    }

    /// <summary>
    /// Follows the current task's NextTarget link and carries surplus progress over: with progress
    /// 12 and 10 required, the next task starts at 2. Returns null when either row is missing,
    /// which marks the end of the chain. The target item is kept from the current task.
    /// </summary>
    public EventBreakTaskInfo GetNextTaskInfo(EventBreakTaskInfo taskInfo)
    {
        if (!_tables.TbEventDrillReward.DataMap.TryGetValue(taskInfo.TaskId, out EventDrillReward reward))
        {
            UnityEngine.Debug.Log($"[Drill]Task id {taskInfo.TaskId} not found in reward table.");
            return null;
        }
        int nextTaskId = reward.NextTarget;
        if (!_tables.TbEventDrillReward.DataMap.TryGetValue(nextTaskId, out EventDrillReward nextReward))
        {
            UnityEngine.Debug.Log($"[Drill]Next task id {nextTaskId} not found in reward table, end of mission chain.");
            return null;
        }
        ItemData rewardItem = _playerItemData.GetItemDataByDropId(nextReward.DropGem)[0];

        return new EventBreakTaskInfo
        {
            TaskId = nextTaskId,
            TargetItemId = taskInfo.TargetItemId,
            Reward = rewardItem,
            TotalGemRequired = nextReward.TokenRequired,
            CurrentGemProgress = taskInfo.CurrentGemProgress - taskInfo.TotalGemRequired,
        };
    }
    
    /// <summary>
    /// (Re)Set seeds to default stage 1, reset all tasks to first tasks, generate blocks
    /// </summary>
    public void GetFreshNewModelData(int[] jobSeeds,
        out int welcomeGift, out DrillJobModel[] drillJobs,
        out EventBreakTaskInfo[] taskInfoList)
    {
        welcomeGift = _tableCycle.WelcomeGift;

        drillJobs = new DrillJobModel[TunnelCount];

        taskInfoList = new EventBreakTaskInfo[TunnelCount];

        // jobSeeds needs at least TunnelCount entries. Each tunnel starts at the task named by its
        // TaskList field, with zero progress.
        for (int i = 0; i < TunnelCount; i++)
        {
            drillJobs[i] = GetDrillJob(i, jobSeeds[i]);
            taskInfoList[i] = GetTaskInfo(_tableTunnels[i].TaskList, i);
        }
    }

    public int GetEntranceRedDotTicketThreshold() => _tableCycle.RedDot;

    /// <summary>
    /// Seed i builds tunnel i, so seeds must not be longer than TunnelCount.
    /// </summary>
    public DrillJobModel[] GetDrillJobModels(int[] seeds)
    {
        DrillJobModel[] ret = new DrillJobModel[seeds.Length];
        for (int i = 0; i < seeds.Length; i++)
            ret[i] = GetDrillJob(i, seeds[i]);

        return ret;
    }

    /// <summary>
    /// Each tuple is (task ID, current gem progress) for the tunnel at the same index.
    /// </summary>
    public EventBreakTaskInfo[] GetTaskInfoArray((int,int)[] taskData)
    {
        EventBreakTaskInfo[] ret = new EventBreakTaskInfo[taskData.Length];
        for (int i = 0; i < taskData.Length; i++)
            ret[i] = GetTaskInfo(taskData[i].Item1, i, taskData[i].Item2);

        return ret;
    }

    /// <summary>
    /// Lays out one tunnel's ring of BlockCountPerTunnel slots. A seed inside the fixed range takes
    /// the scripted drop FixDropId[seed], and any other seed rolls drops at random. The same rng
    /// then shuffles the rewards and picks their slots, so equal inputs give equal rings.
    /// </summary>
    public DrillJobModel GetDrillJob(int idx, int seed)
    {
        EventDrillTunnel tunnel = _tableTunnels[idx];
        DrillJobModel ret = new DrillJobModel
        {
            Cost = tunnel.ItemRequired
        };

        List<DrillBlockData> blockList = new List<DrillBlockData>();
        // Create empty blocks
        List<DrillBlockData> ringBlocks = new List<DrillBlockData>();
        for (int i = 0; i < BlockCountPerTunnel; i++) ringBlocks.Add(DrillBlockData.CreateEmpty());

        System.Random rng;
        
        // Insert GEM reward item
        int gemId = GetItemIdFromDrop(tunnel.DropGem);

        if (IsSeedFixed(idx, seed))
        {
            // Seeds with seed plus tunnel index, so tunnels sharing a fixed seed get different
            // layouts; for example, seed 0 in tunnel 2 seeds with 2.
            rng = new System.Random(seed +idx); // Create seeded drop rng
            
            int dropId = tunnel.FixDropId[seed];
            List<ItemData> items = _playerItemData.GetItemDataByDropId(dropId);
            foreach (ItemData item in items)
            {
                // Gems are split into one block per unit, so a gem entry of count 3 becomes three
                // one-gem blocks. Every other item stays as a single block.
                if (item.id == gemId)
                {
                    for (long count = (long)item.count; count > 0; count--)
                        blockList.Add(new DrillBlockData
                        {
                            Item = new ItemData(item.id, 1)
                        });
                    continue;
                }

                blockList.Add(new DrillBlockData
                {
                    Item = item
                });
            }
        }
        else
        {
            // Here the seed alone drives both the drop rolls and the layout.
            rng = new System.Random(seed); // Create seeded drop rng

            List<int> dropIds = GetTunnelDropIds(_tableTunnels[idx], rng);

            // Fetch drop ID -> fetch item ID and count -> fetch itemdata from enough → build list
            foreach (int dropId in dropIds) blockList.AddRange(GetBlockDataFromDropId(dropId, rng, gemId));
        }
        
        // Shuffle
        blockList = blockList.OrderBy(x => rng.Next()).ToList();

        // Put block data into ring blocks
        if (blockList.IsNullOrEmpty())
        {
            // An empty reward list leaves every slot empty.
            Debug.LogError($"[EventBreak] No reward found in tunnel {idx}");
            ret.Blocks = ringBlocks.ToArray();
            return ret;
        }

        // Candidate slot indexes. Each placed block removes its slot, so no two blocks share one.
        List<int> ringIndexList = Enumerable.Range(0, BlockCountPerTunnel).ToList();
        int firstIdx = rng.Next(0, BlockCountPerTunnel);
        
        // Place the first reward
        ringBlocks[firstIdx] = blockList[0];
        
        // Avoid adjacency
        ringIndexList.Remove(firstIdx);
        // Remove works by value, so a neighbour of -1 or 8 is simply absent. With firstIdx 0, only
        // 0 and 1 are removed and slot 7 stays available. Only the first block's neighbours are
        // excluded; later blocks may sit side by side.
        ringIndexList.Remove(firstIdx + 1);
        ringIndexList.Remove(firstIdx - 1);

        for (int i = 1; i < blockList.Count; i++)
        {
            // After the first placement five candidates remain, or six when it landed on 0 or 7.
            // Each further block takes one of them at random.
            firstIdx = ringIndexList[rng.Next(0, ringIndexList.Count)];
            ringBlocks[firstIdx] = blockList[i];
            ringIndexList.Remove(firstIdx); // Ensure every id exists only once
        }
        
        ret.Blocks = ringBlocks.ToArray();
        return ret;
    }

    /// <summary>
    /// Seeds from 0 to FixDropId.Count - 1 select a scripted layout; negative or larger seeds use
    /// random rolls.
    /// </summary>
    public bool IsSeedFixed(int idx, int seed) => seed >= 0 && seed < _tableTunnels[idx].FixDropId.Count;
    /// <summary>
    /// True while another fixed drop follows: with three fixed drops, seeds 0 and 1 return true and
    /// seed 2 returns false.
    /// </summary>
    public bool DoesSeedNeedInc(int idx, int seed) => seed >= 0 && seed < _tableTunnels[idx].FixDropId.Count - 1;

    /// <summary>
    /// Returns the items of the fixed drop at fixedDropIdx, or null when the index falls outside
    /// the fixed list.
    /// </summary>
    List<ItemData> GetInitTunnelDropIds(EventDrillTunnel tunnel, int fixedDropIdx)
    {
        if (fixedDropIdx < 0 || fixedDropIdx >= tunnel.FixDropId.Count)
            // No fixed drop
            return null;

        return _playerItemData.GetItemDataByDropId(tunnel.FixDropId[fixedDropIdx]);
    }

    /// <summary>
    /// The gem drop always comes first, followed by DropItemId repeated a rolled number of times.
    /// The roll picks an index into DropWeightList and reads the count at the same index of
    /// DropCountList, so the two lists must line up.
    /// </summary>
    List<int> GetTunnelDropIds(EventDrillTunnel tunnel, System.Random rng)
    {
        List<int> drops = new List<int>();
        drops.Add(tunnel.DropGem);

        int rollTime = tunnel.DropCountList[FtMathUtils.GetRandomIdxFromWeightList(tunnel.DropWeightList, rng)];
        for (; rollTime > 0; rollTime--) drops.Add(tunnel.DropItemId);

        return drops;
    }

    /// <summary>
    /// Rolls one entry of a weighted drop and turns it into blocks. A missing drop, a non-weight
    /// drop type, a null rng or a failed lookup each logs and yields an empty array instead of
    /// throwing.
    /// </summary>
    DrillBlockData[] GetBlockDataFromDropId(int dropId, System.Random rng, int gemId)
    {
        List<DrillBlockData> items = new();

        if (!_tables.TbDrop.DataMap.TryGetValue(dropId, out Drop drop))
        {
            UnityEngine.Debug.Log($"[EventBreak]Drop id {dropId} not found.");
            return items.ToArray();
        }
        if (drop.Type != DropType.Weight)
        {
            UnityEngine.Debug.Log($"[EventBreak]Unsupported drop type {drop.Type} from drop Id {dropId}.");
            return items.ToArray();
        }
        if (rng == null)
        {
            UnityEngine.Debug.Log($"[EventBreak]Need random number generator for this drop type.");
            return items.ToArray();
        }

        ItemData itemData;
        try
        {
            int idx = FtMathUtils.GetRandomIdxFromWeightList(drop.DropList.DropProbList, rng);
            itemData = new ItemData(drop.DropList.DropIDList[idx], drop.DropList.DropCountList[idx]);
        }
        catch (Exception e)
        {
            Debug.LogError($"[EventBreak]Invalid drop id {drop}: {e.Message}\n{e.StackTrace}");
            return items.ToArray();
        }

        // The gem comparison runs after ItemTransition, on whatever item data it leaves.
        _playerItemData.ItemTransition(itemData);
        if (itemData.id == gemId)
        {
            // A gem roll of count 4 yields four blocks of one gem each, matching the fixed-seed
            // path.
            for (int i = 0; i < itemData.count; i++)
                items.Add(new DrillBlockData
                {
                    Item = new ItemData(gemId, 1)
                });
        }
        else
        {
            items.Add(new DrillBlockData
            {
                Item = itemData
            });
        }

        return items.ToArray();
    }

    /// <summary>
    /// Reads the first item ID of a drop, which is how a tunnel's gem item is identified. Returns
    /// -1 when the drop row is missing.
    /// </summary>
    int GetItemIdFromDrop(int dropId)
    {
        if (!_tables.TbDrop.DataMap.TryGetValue(dropId, out Drop drop))
        {
            Debug.Log($"[EventBreak]Drop id {dropId} not found.");
            return -1;
        }

        return drop.DropList.DropIDList[0];
    }

    public EventBreakEntranceData GetEntranceButtonData()
    {
        EventBreakEntranceData ret = new EventBreakEntranceData();
        ret.BtnIconUrl = _tableMain.Icon;
        ret.RedPointTicketThreshold = _tableCycle.RedDot;

        DateTime expireTime = default;
        try
        {
            // A TimeDefinition that is not LimitedTime makes the cast null and the access throw,
            // and the catch turns that into a null result.
            expireTime = DateTime.Parse((_tableEvent.TimeDefinition as LimitedTime).EndTime);
            return ret;
        }
        catch(Exception e)
        {
            Debug.Log($"[EventBreak] {e.Message}\n{e.StackTrace}");
            return null;
        }
        finally
        {
            // Runs after the return value is chosen. Because ret is a reference, the returned
            // object still receives the parsed expiry. On failure it writes default into an object
            // that is never returned.
            ret.ExpireTime = expireTime;
        }
        
    }

    public EventBreakUIData GetUIData()
    {
        EventBreakUIData ret = new EventBreakUIData
        {
            MainPanelUrl = _tableMain.UIPanel,
            InfoPanelUrl = _tableMain.InfoPanel,
            ChainPackPanelUrl = _tableMain.ChainPackPanel,
            NormalPackPanelUrl = _tableMain.PackPanel,
        };

        return ret;
    }

    public EventBreakChainPackGenerationInfo GetPackData()
    {
        // Only the first VIP pack list of the manager row named by PackId is used as the chain.
        List<int> packId = _tables.TbEventPackManager[_tableMain.PackId].VIPPackList[0]; // load from main VIP pack id

        DateTime expireTime = default;
        try
        {
            expireTime = DateTime.Parse((_tableEvent.TimeDefinition as LimitedTime).EndTime);
        }
        catch (Exception e)
        {
            Debug.Log($"[EventBreak] {e.Message}\n{e.StackTrace}");
            return null;
        }
        HashSet<int> chainListIdSet = packId.ToHashSet();
        // Packs keep TbPack order, not chain order; ChainList carries the chain order.
        Pack[] packs = _tables.TbPack.DataList
            .Where(p => chainListIdSet.Contains(p.ID))
            .ToArray();

        EventBreakChainPackGenerationInfo ret = new EventBreakChainPackGenerationInfo
        {
            ChainList = packId,
            ExpireTime = expireTime,
            Packs = packs,
        };

        return ret;
    }

    /// <summary>
    /// One flag per tunnel, in tunnel order: true when ticketCount covers that tunnel's
    /// ItemRequired.
    /// </summary>
    public bool[] IsTicketEnough(int ticketCount)
        => _tableTunnels
        .Select(t => ticketCount >= t.ItemRequired)
        .ToArray();

    /// <summary>
    /// Compares the item with each tunnel's gem item ID, so a gem from any tunnel counts.
    /// </summary>
    public bool IsItemGem(ItemData item)
        => _tableTunnels.Any(t => GetItemIdFromDrop(t.DropGem) == item.id);

    /// <summary>
    /// Returns the index of the tunnel whose gem matches, or TunnelCount when none does; callers
    /// must treat that value as not found.
    /// </summary>
    public int GetGemIdx(int gemId)
    {
        int i = 0;
        for (; i < _tableTunnels.Length; i++)
            if (GetItemIdFromDrop(_tableTunnels[i].DropGem) == gemId) return i;

        return i;
    }

    public EventBreakNormalPackInfo GetNormalPackInfo()
    {
        DateTime expireTime = default;
        try
        {
            expireTime = System.DateTime.Parse((_tableEvent.TimeDefinition as LimitedTime).EndTime);
        }
        catch (Exception e)
        {
            Debug.Log($"[EventBreak] {e.Message}\n{e.StackTrace}");
            return null;
        }

        // Uses the first VIP list of PackId2 and expects at least two IDs, shown as the left and
        // right packs.
        List<int> packIds = _tables.TbEventPackManager[_tableMain.PackId2].VIPPackList[0];

        EventBreakNormalPackInfo ret = new EventBreakNormalPackInfo
        {
            EventId = _tableEvent.ID,
            PackLeft = _tables.TbPack[packIds[0]],
            PackRight = _tables.TbPack[packIds[1]],
            ExpireTime = expireTime
        };

        return ret;
    }

    public bool IsItemFishCard(ItemData item)
        => _tables.TbItem[item.id].Type == 5; // 5 is fishing card
    #endregion
}
