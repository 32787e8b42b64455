/*
 * Tracks a player's battle pass: level, experience, free and paid reward claims, and daily and
 * weekly task counters. It reads config tables against the persisted BattlePassData. The active
 * pass config comes from mapping the record's ID through TbFishingEvent's RedirectID into
 * TbBattlePassMain, whose LevelList and reward lists are indexed by level minus one. The
 * constructor subscribes to ConditionTypeEvent so task counters advance as game events arrive, and
 * Dispose ends that subscription. Methods that change state write into the record and then call
 * SaveBattlePassRecord or SaveBattleTask. On expiry, unclaimed rewards are stashed in LastDropIDs
 * so CheckIfGetLastBpRewards can grant them later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using asap.core;
using GameCore;
using Newtonsoft.Json;
using UniRx;
using UnityEngine;
using cfg;
using game;

public class BattlePassDataProvider : IDisposable
{
    /// <summary>
    /// True only when IsUnlock is set and the record holds a non-zero pass ID; UpdateTaskData
    /// ignores every event while this is false.
    /// </summary>
    public bool IsActivating => IsUnlock && Data.BattlePassRecord.ID != 0;
    public bool IsUnlockVip => Data.BattlePassRecord.IsUnlockVip == 1;
    public BattlePassData Data;
    
    private PlayerItemData _itemData;
    
    public bool IsUnlock = false;
    public int LockTipID = 0;
    private Tables _tables;

    /// <summary>
    /// Maps level-config IDs taken from curPassMain.LevelList to level rows, whose Exp is the
    /// experience needed to leave that level.
    /// </summary>
    private Dictionary<int, BattlePassLevel> dic_BPLevel;
    
    //获得当前配置,怀旧服特权奖励的开启会造成数据结构不同,需要做个兼容
    public BattlePassMain curPassMain {
        get {
            // Returns null when the record's ID has no event row; otherwise the event's RedirectID
            // selects the pass config, which may itself be missing. Every access repeats both
            // lookups, so callers that read it in a loop cache it in a local.
            FishingEvent config = _tables.TbFishingEvent.GetOrDefault(Data.BattlePassRecord.ID);
            if (config == null)
                return null;
            return _tables.TbBattlePassMain.GetOrDefault(config.RedirectID);
        }
    }
    
    public BattlePassLevel curPassLevel
    {
        get
        {
            // Level is 1-based, so Level - 1 indexes LevelList; a level beyond the list throws
            // rather than returning null.
            if (curPassMain != null)
                return dic_BPLevel.GetValueOrDefault(curPassMain.LevelList[Data.BattlePassRecord.Level - 1]);
            return null;
        }
    }

    //默认购买等级，关联value:DefaultBuyLevel
    public int DefaultBuyLevel => curPassMain.BuyLevel;


    
    private CompositeDisposable disposables = new();
    public BattlePassDataProvider(Tables tables, BattlePassData data,PlayerItemData itemData)
    {
        _tables = tables;
        Data = data;
        dic_BPLevel = tables.TbBattlePassLevel.DataMap;
        _itemData = itemData;

        // The subscription is kept in disposables so Dispose can stop task updates.
        GContext.OnEvent<ConditionTypeEvent>().Subscribe(UpdateTaskData).AddTo(disposables);
    }

    //检查冲级福袋是否过期,并通知上一页DropID给玩家
    public void CheckIfRefreshBattblePass()
    {
        // Unclaimed rewards are recorded before RefreshBattlePassRecord, while the record and
        // curPassMain still describe the expiring pass; reversing the order would lose them.
        DateTime bpEndTime = GContext.container.Resolve<FishingEventData>().GetEventEndTime(Data.BattlePassRecord.ID);
        if (ZZTimeHelper.UtcNow().UtcNowOffset() >= bpEndTime && IsUnlock)
        {
            RecordLastBPUnGetDropIDs();
            Data.RefreshBattlePassRecord(null);
        }
    }

    //检查每日任务刷新是否刷新
    public void CheckIfRefreshDailyTask()
    {
        // Refresh happens only once the end time has passed and the pass is unlocked; otherwise
        // counters stay as they are.
        if (ZZTimeHelper.UtcNow().UtcNowOffset() >= Data.BattleTask.DailyTaskEndTime && IsUnlock)
        {
            Data.RefreshDaiyTask();
        }
    }

    public void CheckIfRefreshWeekTask()
    {
        if (ZZTimeHelper.UtcNow().UtcNowOffset() >= Data.BattleTask.WeeklyTaskEndTime && IsUnlock)
        {
            Data.RefreshWeeklyTask();
        }
    }

    public bool CheckIfPopBuyVipPanel()
    {
        // RemindLevel is a list of level thresholds, and BuyVipToastIndex points at the next
        // unused one. Example: RemindLevel [5,10], index 0, Level 6, no VIP gives true. After
        // UpdateVipToastLevel the index is 1 and level 10 is needed. At index 2 the result is
        // always false.
        if (Data.BattlePassRecord.BuyVipToastIndex < curPassMain.RemindLevel.Count &&
            Data.BattlePassRecord.Level >= curPassMain.RemindLevel[Data.BattlePassRecord.BuyVipToastIndex] && Data.BattlePassRecord.IsUnlockVip==0)
        {
            return true;
        }
        return false;
    }

    public bool CheckIfGetLastBpRewards()
    {
        // Entry 0 of the stash is handled as a cash amount, and entries 1 onward as drop IDs. A
        // non-empty list guarantees GetRange(1, Count - 1) is valid, even when it yields an empty
        // range.
        if (LastBpDropIds.Count != 0)
        {
            PlayerItemData itemData = GContext.container.Resolve<PlayerItemData>();
            List<ItemData> list = itemData.AddItemByDropList(LastBpDropIds.GetRange(1, LastBpDropIds.Count - 1), true);
            using (var e = GEvent.GameEvent("bp_level_reward")) 
            {
                e.AddContent("bp_level", GetBPCurLevel).AddContent("drop_id_list", JsonConvert.SerializeObject(LastBpDropIds.GetRange(1, LastBpDropIds.Count - 1)));

                // 添加奖励数据
                if (list != null && list.Count > 0)
                {
                    for (var k = 0; k < list.Count; k++)
                    {
                        // Only items 1001 and 1002 are reported in the analytics event; other
                        // granted items are not listed.
                        if (list[k].id == 1001) //钻石
                        {
                            e.AddContent("reward_hook", list[k].count);
                        }
                        else if (list[k].id == 1002)
                        {
                            e.AddContent("reward_cash", list[k].count);
                        }
                    }
                }
            }
            //发放金币盒子
            if (LastBpDropIds[0] > 0)
            {
                //bp_cash_reward
                using (var e = GEvent.GameEvent("bp_cash_reward")) 
                {
                    e.AddContent("bp_level", GetBPCurLevel).AddContent("cash_num", LastBpDropIds[0]);
                }
                // The cash box is granted as item 1002, with entry 0 of the stash as its count.
                ItemData boxData = new ItemData() { id = 1002, count = LastBpDropIds[0] };
                itemData.AddItem(boxData, false);
                GContext.Publish(new ShowData(boxData));
            }

            GContext.Publish(new ShowData(RewardType.Open, textKey: "UI_BattlePassPanel_25"));

            // Clearing and saving right after granting keeps the stash from paying out twice;
            // RecordLastBPUnGetDropIDs only refills an empty list.
            LastBpDropIds.Clear();
            Data.SaveBattlePassRecord();
            return true;
        }
        return false;
    }


    /// <summary>
    /// Goes negative once the end time has passed; the weekly variant below behaves the same.
    /// </summary>
    public TimeSpan GetDailyTaskDuration()
    {
        return Data.BattleTask.DailyTaskEndTime - ZZTimeHelper.UtcNow().UtcNowOffset();
    }
    
    public TimeSpan GetWeeklyTaskDuration()
    {
        return Data.BattleTask.WeeklyTaskEndTime - ZZTimeHelper.UtcNow().UtcNowOffset();
    }

    //获取当前等级
    public int GetBPCurLevel => Data.BattlePassRecord.Level;

    //获取下等级
    public int GetBPNextLevel => Mathf.Clamp(Data.BattlePassRecord.Level+1, 1, BPMaxLevel);

    //最大等级
    public int BPMaxLevel => curPassMain.LevelList.Count;

    //上次通行证获得的DropID记录
    public List<int> LastBpDropIds => Data.BattlePassRecord.LastDropIDs;

    //获取默认等级的经验表
    public BattlePassLevel GetBPLevel(int level) => dic_BPLevel[curPassMain.LevelList[level - 1]];

    //获取当前等级经验
    public int GetBPCurExp() => Data.BattlePassRecord.Exp;

    //获得升级所需全部经验
    public int GetNeedExpToLevelUp(int upLevel)
    {
        int curLevel = Data.BattlePassRecord.Level;
        // Example with level rows of Exp 100, 200 and 300: at level 1 with 50 Exp, upLevel 2 sums
        // levels 1 and 2 to 300, minus 50 gives 250. At max level the sum is 0, so the result is
        // minus the stored Exp.
        int Exp = GetTotalExpFromLevelRange(curLevel, curLevel + upLevel) - Data.BattlePassRecord.Exp;
        return Exp;
        
    }

    /// 获取额外的金币盒子
    /// <returns>金币盒子数量</returns>
    public int GetCashBoxCount()
    {
        int cashCount = 0;
        if(GetBPCurLevel == BPMaxLevel)
        {
            // Only at max level: leftover Exp in whole hundreds times ExpToCash. For example, Exp
            // 250 with ExpToCash 3 gives 2 * 3 = 6.
            cashCount = (GetBPCurExp() / 100) * curPassMain.ExpToCash;
        }
        return cashCount;
    }

    //获得 | 开始等级 | ~ | 目标等级 | 经验总和
    public int GetTotalExpFromLevelRange(int startLevel,int endLevel)
    {
        int curLevel = 0;
        // Sums the Exp rows of levels startLevel through endLevel - 1, which is the cost of
        // climbing from startLevel to endLevel. endLevel is clamped to BPMaxLevel, so the max
        // level's row never counts. An empty range returns 0.
        endLevel = endLevel > BPMaxLevel ? BPMaxLevel : endLevel;
        for (int i = startLevel; i < endLevel; i++)
        {
            curLevel += dic_BPLevel[curPassMain.LevelList[i - 1]].Exp;
        }
        return curLevel;
    }
    
    //获取等级奖励格子状态
    public BPRewardSlot.ESlotState GetSlotState(int level,bool isNormalReward)
    {
        //等级是否未达到格子等级 || 是否付费格子并未解锁付费
        if (Data.BattlePassRecord.Level < level || (isNormalReward == false && !IsUnlockVip)) 
            return BPRewardSlot.ESlotState.LevelLock;
        // LevelLock covers both levels not yet reached and paid slots without VIP; past that, only
        // the claimed lists decide between claimed and claimable.
        if(isNormalReward)
        {
            if(Data.BattlePassRecord.NormalRewardGet.Contains(level)) 
                return BPRewardSlot.ESlotState.HasGotReward; //已经获得过这个奖励
        }
        else
        {
            if(Data.BattlePassRecord.VipRewardGet.Contains(level)) 
                return BPRewardSlot.ESlotState.HasGotReward; //已经获得过这个奖励
        }
        return BPRewardSlot.ESlotState.CanGetReward; //可以获得
    }

    public void GetAllBpRewards()
    {
        PlayerItemData resolve = GContext.container.Resolve<PlayerItemData>();
        List<int> GetRewardsIds = new();
        // Each claimable slot is marked claimed as its drop ID is collected, free slots first,
        // then paid slots. The record is saved before items are granted.
        for (int i = 1; i <= Data.BattlePassRecord.Level; i++)
        {
            if (GetSlotState(i, true) == BPRewardSlot.ESlotState.CanGetReward)
            {
                GetRewardsIds.Add(GetSlotDropID(i, true));
                SetLevelRewardGet(i, true);
            }
        }
        if (IsUnlockVip)
        {
            for (int i = 1; i <= Data.BattlePassRecord.Level; i++)
            {
                if (GetSlotState(i, false) == BPRewardSlot.ESlotState.CanGetReward)
                {
                    GetRewardsIds.Add(GetSlotDropID(i, false));
                    SetLevelRewardGet(i, false);
                }
            }
        }
        Data.SaveBattlePassRecord();
        List<ItemData>items =  resolve.AddItemByDropList(GetRewardsIds, true);
        using (var e = GEvent.GameEvent("bp_level_reward")) 
        {
            // The level is read from the provider resolved from the container, not from this
            // instance.
            e.AddContent("bp_level", GContext.container.Resolve<BattlePassDataProvider>().GetBPCurLevel).AddContent("drop_id_list", JsonConvert.SerializeObject(GetRewardsIds));

            // 添加奖励数据
            if (items != null && items.Count > 0)
            {
                for (var k = 0; k < items.Count; k++)
                {
                    if (items[k].id == 1001) //钻石
                    {
                        e.AddContent("reward_hook", items[k].count);
                    }
                    else if (items[k].id == 1002)
                    {
                        e.AddContent("reward_cash", items[k].count);
                    }
                }
            }
        }
    }
    
    //获取全部等级可领取奖励
    public int GetAllToGetRewardCount()
    {
        // Uses the same loops and state checks as GetAllBpRewards, so the count equals the number
        // of drop IDs that method would collect.
        int AllGetRewardCount = 0;
        for (int i = 1; i <= Data.BattlePassRecord.Level; i++)
        {
            if (GetSlotState(i, true) == BPRewardSlot.ESlotState.CanGetReward)
            {
                AllGetRewardCount ++;
            }
        }
        if (IsUnlockVip)
        {
            for (int i = 1; i <= Data.BattlePassRecord.Level; i++)
            {
                if (GetSlotState(i, false) == BPRewardSlot.ESlotState.CanGetReward)
                {
                    AllGetRewardCount++;
                }
            }
        }
        return AllGetRewardCount;
    }
    
    //获取奖励格子掉落ID
    public int GetSlotDropID(int level,bool isNormalReward)
    {
        // level is 1-based; levels outside the list throw.
        if (isNormalReward)
        {
            return curPassMain.FreeRewardList[level-1];
        }
        return curPassMain.PrimeRewardList[level - 1];
    }
    
    //获得ItemData
    public ItemData GetSlotDropItem(int level, bool isNormalReward)
    {
        if (isNormalReward)
        {
            // Uses the injected PlayerItemData, while most other methods resolve it from the
            // container.
            return _itemData.GetItemDataOne(curPassMain.FreeRewardList[level-1],0);
        }
        return _itemData.GetItemDataOne(curPassMain.PrimeRewardList[level - 1], 0);
    }

    //获得钻石的购买方式 花费的Exp可能会不连续，所以需要向上取整到100
    public int GetDiamondCostByUpLevel(int upLevel)
    {
        // Exp is rounded up to the next hundred, then priced per hundred. For example, 250 becomes
        // 300, which costs 3 * ExpPrice. Zero or negative need costs 0.
        int Exp = GetNeedExpToLevelUp(upLevel);
        if (Exp % 100 > 0)
        {
            Exp = ((Exp / 100) + 1) * 100;
        }
        return (Exp / 100) * curPassMain.ExpPrice;
    }

    //根据经验获得当前通行证增加等级
    public int GetUpLevelByExp(int exp)
    {
        // Mirrors the SetBPExp loop without writing anything. Example with rows 100, 200 and 300:
        // at level 1 with 50 Exp, adding 300 gives 350. That passes 100 and 300 but not 600, so
        // the result is 2. It never goes past BPMaxLevel.
        exp +=  Data.BattlePassRecord.Exp;
        int curLevel = Data.BattlePassRecord.Level;
        int addLevel = 0;
        int needExp = GetTotalExpFromLevelRange(curLevel, curLevel + addLevel + 1);
        while (exp >= needExp && addLevel + curLevel < BPMaxLevel)
            needExp=GetTotalExpFromLevelRange(curLevel, curLevel + (++addLevel) + 1);
        return addLevel;
    }

    //根据等级增加获得当前赠送Item List
    public List<ItemData> GetRewardsByUpLevel(int upLevel,bool isNormal)
    {
        // Covers the levels after the current one, up to current + upLevel inclusive.
        return GetRewardsByLevelRange(GetBPCurLevel + 1, GetBPCurLevel + upLevel, isNormal);
    }

    //获得 | 开始等级 | ~ | 目标等级 | 奖励总和
    public List<ItemData> GetRewardsByLevelRange(int startLevel,int endLevel,bool isNormal)
    {
        // startLevel is 1-based and becomes index startLevel - 1. The loop runs through index
        // endLevel - 1 and never past the list length. Counts of the same item ID are merged as
        // floats, and the result is sorted by descending TbItem Quality.
        int startIdx = startLevel;
        int endIdx = BPMaxLevel;
        var curPassMain = this.curPassMain;
        //合并相同物品结果
        Dictionary<int,float> mergedItemDict = new();
        Dictionary<int, Item> dic_items = GContext.container.Resolve<Tables>().TbItem.DataMap;
        PlayerItemData itemData = GContext.container.Resolve<PlayerItemData>();
        var dropIDList =  isNormal ? curPassMain.FreeRewardList : curPassMain.PrimeRewardList;
        for (int i = startIdx-1; i < endLevel && i < endIdx; i++)
        {
            // Only the first item produced by each drop ID is counted.
            ItemData item =  itemData.GetItemDataByDropId(dropIDList[i], -1)[0];
            if(mergedItemDict.ContainsKey(item.id))
                mergedItemDict[item.id] += (item.count);
            else
                mergedItemDict.Add(item.id, item.count);
        }
        var result = mergedItemDict.OrderByDescending(x=>dic_items[x.Key].Quality).Select(x=> new ItemData(){id = x.Key,count = x.Value} ).ToList();
        return result;
    }

    //根据满足条件领取返回DefaultPos
    public int GetBarsDefaultPos()
    {
        // Returns the first level with a claimable free or paid slot, minus one, clamped to [1,
        // BPMaxLevel - 3]. With a max of 30, level 5 gives 4, level 1 gives 1, and level 30 gives
        // 27. With nothing claimable it falls back to the current level.
        for (int i = 1; i <= GetBPCurLevel; i++)
        {
            if (GetSlotState( i , true) == BPRewardSlot.ESlotState.CanGetReward)
                return Mathf.Clamp(i - 1, 1, BPMaxLevel - 3);
            if (GetSlotState(i, false) == BPRewardSlot.ESlotState.CanGetReward)
                return Mathf.Clamp(i - 1, 1, BPMaxLevel - 3);
        }
        return Mathf.Clamp(GetBPCurLevel - 1, 1, BPMaxLevel - 3);
    }

    //过期前记录下所有没有领取的未领取盲盒奖励, 仅用于打开时的没过期领取提示;
    public void RecordLastBPUnGetDropIDs()
    {
        // Nothing is recorded without a config, with pass ID 0, or when a stash already exists, so
        // repeated calls add no duplicates.
        if (curPassMain ==null)
            return;
        List<int> DropIDs = Data.BattlePassRecord.LastDropIDs;
        if (Data.BattlePassRecord.ID == 0 || DropIDs.Count > 0)
        {
           return;
        }
        //记录金币盲盒
        DropIDs.Add(GContext.container.Resolve<PlayerItemData>().GetExtraCoinMag( GetCashBoxCount()));
        
        // Free and paid drop IDs are appended level by level after the cash entry at index 0,
        // which CheckIfGetLastBpRewards reads apart.
        for (int i = 1; i <= GetBPCurLevel; i++)
        {
            if (GetSlotState(i, true) == BPRewardSlot.ESlotState.CanGetReward)
            {
                DropIDs.Add(curPassMain.FreeRewardList[i-1]);
            }

            if (GetSlotState(i, false) == BPRewardSlot.ESlotState.CanGetReward)
            {
                DropIDs.Add(curPassMain.PrimeRewardList[i - 1]);
            }
        }
    }

    public void SetRedPoint()
    {
        // The reward dot is lit if any reached level has a claimable slot. The task dot is lit if
        // any counter has reached its Param[0] target; a claimed task holds -1, which stays below
        // any non-negative target.
        int flagRedPoint = 0;
        for (int i = 1; i <= GetBPCurLevel; i++)
        {
            if (GetSlotState(i, false) == BPRewardSlot.ESlotState.CanGetReward ||
                GetSlotState(i, true) == BPRewardSlot.ESlotState.CanGetReward)
            {
                RedPointManager.Instance.SetRedPointState("Home.BattlePass.Reward", true);
                flagRedPoint = 1;
                break;
            }
        }

        if (flagRedPoint == 0)
        {
            RedPointManager.Instance.SetRedPointState("Home.BattlePass.Reward", false);
        }

        foreach (var kvPair in Data.BattleTask.dic_dailyTasks)
        {
            // Get is used here, unlike GetOrDefault in UpdateTaskData, so a task ID missing from
            // the table is not skipped.
            var bpTask = _tables.TbBattlePassTask.Get(kvPair.Key);
            if (kvPair.Value >= int.Parse(bpTask.Param[0]))
            {
                RedPointManager.Instance.SetRedPointState("Home.BattlePass.Task", true);
                return;
            } 
        }
        foreach (var kvPair in Data.BattleTask.dic_weeklyTasks)
        {
            var bpTask = _tables.TbBattlePassTask.Get(kvPair.Key);
            if (kvPair.Value >= int.Parse(bpTask.Param[0]))
            {
                RedPointManager.Instance.SetRedPointState("Home.BattlePass.Task", true);
                return;
            } 
        }
        RedPointManager.Instance.SetRedPointState("Home.BattlePass.Task", false);
    }

    //设置开启付费

    public void SetVipUnlock()
    {
        // Saves immediately; GetSlotState and the paid loops read this flag.
        Data.BattlePassRecord.IsUnlockVip = 1;
        Data.SaveBattlePassRecord();
    }

    
    public void SetLevelRewardGet(int level,bool isNormal)
    {
        if (isNormal)
        {
            // A level already claimed is logged and ignored. This method does not save, so callers
            // such as GetAllBpRewards save afterward.
            if (Data.BattlePassRecord.NormalRewardGet.Contains(level))
            {
                Debug.LogError("Has Get Reward" + level);
                return;
            }
            Data.BattlePassRecord.NormalRewardGet.Add(level); 
        }
        else
        {
            if (Data.BattlePassRecord.VipRewardGet.Contains(level))
            {
                Debug.LogError("Has Get Reward" + level);
                return;
            }
            Data.BattlePassRecord.VipRewardGet.Add(level);
        }
    }

    
    //设置经验及对应等级
    public void SetBPExp(int exp)
    {
        // Example with rows 100, 200 and 300: at level 1 with 50 Exp, adding 300 gives 350. The
        // loop passes 100 and 300 but stops at 600, leaving Level 3 and Exp 50. At max level the
        // loop stops, and all further Exp stays in the record, which GetCashBoxCount reads.
        int Exp = GetBPCurExp() + exp;
        int curLevel = 0;
        int OriginLevel = GetBPCurLevel;
        while (Exp-GetTotalExpFromLevelRange(OriginLevel, OriginLevel + curLevel+1)>= 0 && OriginLevel + curLevel < BPMaxLevel)
        {
            curLevel++; 
        }

        Data.BattlePassRecord.Exp = Exp - GetTotalExpFromLevelRange(OriginLevel, OriginLevel + curLevel);
        Data.BattlePassRecord.Level =  OriginLevel + curLevel;
        Data.SaveBattlePassRecord();
        // Red dots are recomputed because a level-up can make new slots claimable.
        SetRedPoint();
    }
    
    
    public void UpdateVipToastLevel()
    {
        // Moves to the next RemindLevel threshold for CheckIfPopBuyVipPanel.
        Data.BattlePassRecord.BuyVipToastIndex++;
        Data.SaveBattlePassRecord();
    }
    
    private void UpdateTaskData(ConditionTypeEvent conditionTypeEvent)
    {
        // Counters hold progress toward Param[0]. A counter equal to the target is complete, and
        // -1 means claimed; both are skipped. Progress is raised by the event count and capped at
        // the target. Keys are copied with ToList so values can be written while looping.
        if (!IsActivating)
            return;
        bool updated = false;
        var bpTasks = _tables.TbBattlePassTask;
        var dataDicTask = Data.BattleTask.dic_dailyTasks;
        foreach (int taskID in Data.BattleTask.dic_dailyTasks.Keys.ToList())
        {
            var bpTask = bpTasks.GetOrDefault(taskID);
            if (bpTask != null && 
                bpTask.Type == conditionTypeEvent.type &&
                dataDicTask[taskID] !=  int.Parse(bpTask.Param[0]) && dataDicTask[taskID] != -1)
            {
                // LoginDays tasks are counted once per weekday: if today's DayOfWeek is already in
                // loginDays, the task is skipped.
                if (bpTask.Type == ConditionType.LoginDays)
                {
                    if (Data.BattleTask.loginDays.Contains((int)ZZTimeHelper.UtcNow().UtcNowOffset().DayOfWeek))
                        continue;
                }
                dataDicTask[taskID] += conditionTypeEvent.count;
                if (dataDicTask[taskID] >= int.Parse(bpTask.Param[0]))
                {
                    dataDicTask[taskID] = int.Parse(bpTask.Param[0]);
                }
                updated = true;
            }
        }
        // Weekly tasks follow the same rules as daily tasks.
        dataDicTask = Data.BattleTask.dic_weeklyTasks;
        foreach (int taskID in Data.BattleTask.dic_weeklyTasks.Keys.ToList())
        {
            var bpTask = bpTasks.GetOrDefault(taskID);
            if (bpTask != null && 
                bpTask.Type == conditionTypeEvent.type &&
                dataDicTask[taskID] !=  int.Parse(bpTask.Param[0]) && dataDicTask[taskID] != -1)
            {
                if (bpTask.Type == ConditionType.LoginDays)
                {
                    if (Data.BattleTask.loginDays.Contains((int)ZZTimeHelper.UtcNow().UtcNowOffset().DayOfWeek))
                        continue;
                }
                dataDicTask[taskID] += conditionTypeEvent.count;
                if (dataDicTask[taskID] >= int.Parse(bpTask.Param[0]))
                {
                    dataDicTask[taskID] = int.Parse(bpTask.Param[0]);
                }
                updated = true;
            }
        }
        if (updated)
        {
            // Today's weekday is added only after both loops, so a single LoginDays event advances
            // daily and weekly tasks alike.
            if (conditionTypeEvent.type == ConditionType.LoginDays)
            {
               if(!Data.BattleTask.loginDays.Contains((int)ZZTimeHelper.UtcNow().UtcNowOffset().DayOfWeek))
                   Data.BattleTask.loginDays.Add((int)ZZTimeHelper.UtcNow().UtcNowOffset().DayOfWeek);
            }
            Data.SaveBattleTask();
        }
    }
    
    /// <summary>
    /// Setting -1 marks the task claimed; UpdateTaskData stops advancing it, and it no longer
    /// lights the task dot.
    /// </summary>
    public void SetTaskDone(int taskID,bool isDailyTask)
    {
        (isDailyTask ? Data.BattleTask.dic_dailyTasks : Data.BattleTask.dic_weeklyTasks)[taskID] = -1;
        Data.SaveBattleTask();
    }
    public void Dispose()
    {
        // Nulling the field makes a second call do nothing through the null-conditional call.
        disposables?.Dispose();
        disposables = null;
    }
}

/// <summary>
/// Persisted progress for one pass. IsUnlockVip is 0 or 1, and BuyVipToastIndex indexes
/// curPassMain.RemindLevel.
/// </summary>
public class BattlePassRecord
{
    public int ID;
    public int Level;
    public int Exp;
    public int IsUnlockVip;
    public int BuyVipToastIndex;
    
    //普通盲盒领取状态
    public List<int> NormalRewardGet;
    //付费盲盒领取状态
    public List<int> VipRewardGet;

    //过期前所有没领取的领取ID
    public List<int> LastDropIDs;

    /// <summary>
    /// Level starts at 1 because levels are 1-based indexes into the config lists.
    /// </summary>
    public BattlePassRecord()
    {
        ID = 0;
        BuyVipToastIndex = 0;
        Level = 1;
        NormalRewardGet = new List<int>();
        VipRewardGet = new List<int>();
        LastDropIDs = new List<int>();
        
    }

    /// <summary>
    /// Resets progress for a new pass ID. LastDropIDs is left as is, so a stash from the previous
    /// pass survives the reset.
    /// </summary>
    public void Init(int id)
    {
        ID = id;
        Level= 1;
        Exp = 0;
        BuyVipToastIndex = 0;
        IsUnlockVip = 0;
        NormalRewardGet.Clear();
        VipRewardGet.Clear();
    }
  
}

/// <summary>
/// Persisted task state, where each dictionary maps a task ID to a progress counter, or -1 once
/// claimed.
/// </summary>
public class BattleTask
{
    public Dictionary<int,int> dic_dailyTasks;
    
    public Dictionary<int,int> dic_weeklyTasks;
    //七天签到所需
    public List<int> loginDays;

    //时间戳,过期在这个时间之后
    public DateTime DailyTaskEndTime;
    
    /// <summary>
    /// Compared against the offset UTC now by CheckIfRefreshWeekTask and GetWeeklyTaskDuration.
    /// </summary>
    public DateTime WeeklyTaskEndTime;

    /// <summary>
    /// Collections start empty, so a fresh instance has no tasks and no recorded login days.
    /// </summary>
    public BattleTask()
    {
        dic_dailyTasks = new();
        dic_weeklyTasks = new();
        loginDays = new();
    }
}
