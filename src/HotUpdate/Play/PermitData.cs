/*
 * Keeps the client-side state of every permit (battle-pass) track, which are tiers read from
 * PassLevelTaskTargetDB and grouped by PermitType. Initialize builds one summary per enum value
 * and one PermitInfo per DB row, and records each tier's id in its summary's Ids in load order.
 * List positions in Ids are the "index" used by the setters and lookups. Progress, claim status
 * and purchase status are changed through setters that fire permit events only on real change.
 * RegisterHD attaches condition nodes that call CanGetPrize to those events. GetAllPrize collects
 * unclaimed finished tiers and sends them through PermitRequester.
 */
using System;
using System.Collections.Generic;
using HotUpdate.Event;
using AOT;
using System.Linq;

namespace HotUpdate.Play
{
    /// <summary>
    /// One permit tier: its goal (TargetId, TargetCount, ExtraArg), current progress, the free and
    /// paid prize, and whether each prize has been claimed.
    /// </summary>
    public class PermitInfo
    {
        public PermitType Type { get; set; }
        public int Id { get; set; }
        public int Index { get; set; }
        public string Group { get; set; }
        public int TargetId { get; set; }
        public int CurrentCount { get; set; }
        public int TargetCount { get; set; }
        public int[] ExtraArg { get; set; }
        public int freePrizeId { get; set; }
        public int freePrizeCount { get; set; }
        public int payPrizeId { get; set; }
        public int payPrizeCount { get; set; }
        public bool FreePrizeStatus { get; set; }
        public bool PayPrizeStatus { get; set; }
        public int ItemIndex { get; set; }

        /// <summary>
        /// The free and paid prizes are each resolved in the same order: bound gold if above 0,
        /// otherwise poker fragments if above 0, otherwise the item string. Gold wins when both are
        /// set.
        /// </summary>
        public PermitInfo(PassLevelTaskTargetDB db)
        {
            Type = (PermitType)db.buyType;
            Id = DBId.GetId(db.levelId, db.buyType);
            Index = db.levelId;
            Group = db.group;
            TargetId = db.targetID;
            TargetCount = db.targetCount;
            ExtraArg = db.extraArg;
            if (db.PRIZE_FREE_gold_bound > 0)
            {
                freePrizeId = (int)PrizeType.Gold;
                freePrizeCount = db.PRIZE_FREE_gold_bound;
            }
            else if (db.PRIZE_FREE_poker_fragment > 0)
            {
                freePrizeId = (int)PrizeType.Fragment;
                freePrizeCount = db.PRIZE_FREE_poker_fragment;
            }
            else
            {
                // The item string is split on both '_' and '='. The second piece becomes the id
                // and the fourth the count. A string with fewer than four pieces, or non-numeric
                // pieces there, throws.
                string[] Prize_freeItem = db.PRIZE_FREE_item.Split(new char[2] { '_', '=' });
                freePrizeId = int.Parse(Prize_freeItem[1]);
                freePrizeCount = int.Parse(Prize_freeItem[3]);
            }

            if (db.PRIZE_gold_bound > 0)
            {
                payPrizeId = (int)PrizeType.Gold;
                payPrizeCount = db.PRIZE_gold_bound;
            }
            else if (db.PRIZE_poker_fragment > 0)
            {
                payPrizeId = (int)PrizeType.Fragment;
                payPrizeCount = db.PRIZE_poker_fragment;
            }
            else
            {
                string[] Prize_item = db.PRIZE_item.Split(new char[2] { '_', '=' });
                payPrizeId = int.Parse(Prize_item[1]);
                payPrizeCount = int.Parse(Prize_item[3]);
            }
        }

        /// <summary>
        /// Tries CommonUtil's parser first. If that fails and the whole string is an integer, it is
        /// read as a gold amount. If both fail, id keeps whatever CommonUtil wrote and count is 0
        /// from TryParse.
        /// </summary>
        public void GetPrizeIdAndCount(string s, out int id, out int count)
        {
            if (!CommonUtil.GetPrizeIdAndCount(s, out id, out count))
            {
                if (int.TryParse(s, out count))
                {
                    id = (int)PrizeType.Gold;
                }
            }
        }
    }

    /// <summary>
    /// Per-type totals: the tier ids in load order, the distinct group names, the overall progress
    /// Count, the purchase flag, and ReachIdIndex, the position where SetProgress starts scanning
    /// tiers.
    /// </summary>
    public class PermitSummaryInfo
    {
        public PermitType Type { get; set; }
        public List<string> Group { get; set; } = new List<string>();
        public List<int> Ids { get; set; } = new List<int>();
        public int Count { get; set; }
        public bool HasBuy { get; set; }
        public int ReachIdIndex { get; set; }
    }

    public class PermitGetRewardParam
    {
        public int Id { get; set; }
        public bool IsPay { get; set; }
    }

    /// <summary>
    /// Shared permit state. Initialize must run before any lookup, because every getter indexes the
    /// dictionaries directly.
    /// </summary>
    public class PermitData : DataSingleton<PermitData>
    {
        /// <summary>
        /// 当日日期
        /// </summary>
        public DateTime Today { get; set; }

        private Dictionary<int, PermitInfo> dicPermitInfo = new Dictionary<int, PermitInfo>();
        private Dictionary<PermitType, PermitSummaryInfo> dicPermitSummaryInfo = new Dictionary<PermitType, PermitSummaryInfo>();

        /// <summary>
        /// TestList and testPermitType record the tier Indexes and the type from the last
        /// GetAllPrize call.
        /// </summary>
        public List<int> TestList = new List<int>();
        public PermitType testPermitType;

        public override void Initialize()
        {
            base.Initialize();
            Singleton<EventModule>.Ins.WatchEvent(EventId.DailyReset_System, DailyUpdate);
            // Every PermitType gets a summary before the DB rows are read, because the loop below
            // indexes dicPermitSummaryInfo by the row's buyType. A buyType with no matching enum
            // value would throw there.
            foreach (PermitType type in Enum.GetValues(typeof(PermitType)))
            {
                dicPermitSummaryInfo.Add(type, new PermitSummaryInfo { Type = type });
            }
            List<PassLevelTaskTargetDB> list = DB.GetAll<PassLevelTaskTargetDB>().Values.ToList();
            for (int i = 0; i < list.Count; i++)
            {
                PassLevelTaskTargetDB db = list[i];
                int id = DBId.GetId(db.levelId, db.buyType);
                PermitType type = (PermitType)db.buyType;
                PermitSummaryInfo permitSummaryInfo = dicPermitSummaryInfo[type];
                // Empty and "0" group names are not recorded as groups, and each name is added
                // once per type.
                if (!string.IsNullOrEmpty(db.group) && !db.group.Equals("0") &&
                    !permitSummaryInfo.Group.Contains(db.group))
                {
                    permitSummaryInfo.Group.Add(db.group);
                }
                // Dictionary.Add throws if two rows produce the same DBId, so (levelId, buyType)
                // must be unique in the table.
                dicPermitInfo.Add(id, new PermitInfo(db));
                permitSummaryInfo.Ids.Add(id);
            }
            // Condition nodes and the kill-monster hook are attached only after all tiers exist,
            // because both read the tier tables.
            RegisterHD();
            ManagedSingleton<TaskModule>.Ins.AddKillMonsterHandle(KillMonsterHandle);
        }

        /// <summary>
        /// Clears both tables. GetPermitSummaryInfo throws KeyNotFoundException after this until
        /// Initialize runs again.
        /// </summary>
        public override void Clean()
        {
            dicPermitInfo.Clear();
            dicPermitSummaryInfo.Clear();
            TestList.Clear();
            ManagedSingleton<TaskModule>.Ins.RemoveKillMonsterHandle(KillMonsterHandle);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.DailyReset_System, DailyUpdate);
            base.Clean();
        }

        private void RegisterHD()
        {
            // Two parent nodes with no condition hang under NewBee2. Every child node checks
            // CanGetPrize for one permit type and registers the progress, prize-status and
            // buy-state events this class fires, plus a module-initialized event for its parent.
            Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((int)HD.NewBee2), HDManager.GetHDID((int)HD.Get_Hunt_Prize), null);
            HDNode hdHuntPrized = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((int)HD.Get_Hunt_Prize), HDManager.GetHDID((int)HD.Hunt_Tip), () => CanGetPrize(PermitType.Hunt));
            hdHuntPrized.RegisterEvent(EventId.Permit_Progress_Update);
            hdHuntPrized.RegisterEvent(EventId.Permit_Prize_Status_Update);
            hdHuntPrized.RegisterEvent(EventId.Permit_Buy_State_Update);
            hdHuntPrized.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.ModuleInitializedEventKey, (int)HD.Get_Hunt_Prize));

            HDNode hdLevelPrized = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((int)HD.Get_Hunt_Prize), HDManager.GetHDID((int)HD.Level_Tip), () => CanGetPrize(PermitType.Dungeon));
            hdLevelPrized.RegisterEvent(EventId.Permit_Progress_Update);
            hdLevelPrized.RegisterEvent(EventId.Permit_Prize_Status_Update);
            hdLevelPrized.RegisterEvent(EventId.Permit_Buy_State_Update);
            hdLevelPrized.RegisterEvent(EventId.MainDungeon_Data_Change);
            hdLevelPrized.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.ModuleInitializedEventKey, (int)HD.Get_Hunt_Prize));

            HDNode hdDungeonPrized = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((int)HD.Get_Hunt_Prize), HDManager.GetHDID((int)HD.Dungeon_Tip), () => CanGetPrize(PermitType.Level));
            hdDungeonPrized.RegisterEvent(EventId.Permit_Progress_Update);
            hdDungeonPrized.RegisterEvent(EventId.Permit_Prize_Status_Update);
            hdDungeonPrized.RegisterEvent(EventId.Permit_Buy_State_Update);
            hdDungeonPrized.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.ModuleInitializedEventKey, (int)HD.Get_Hunt_Prize));

            HDNode hdCallPrized = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((int)HD.Get_Hunt_Prize), HDManager.GetHDID((int)HD.Call_Tip), () => CanGetPrize(PermitType.Call));
            hdCallPrized.RegisterEvent(EventId.Permit_Progress_Update);
            hdCallPrized.RegisterEvent(EventId.Permit_Prize_Status_Update);
            hdCallPrized.RegisterEvent(EventId.Permit_Buy_State_Update);
            hdCallPrized.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.ModuleInitializedEventKey, (int)HD.Get_Hunt_Prize));

            Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((int)HD.NewBee2), HDManager.GetHDID((int)HD.Momentum_Levelup_Prize), null);
            HDNode hdRoleLevelPrized = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((int)HD.Momentum_Levelup_Prize), HDManager.GetHDID((int)HD.Role_Level_Tip), () => CanGetPrize(PermitType.Actor));
            hdRoleLevelPrized.RegisterEvent(EventId.Permit_Progress_Update);
            hdRoleLevelPrized.RegisterEvent(EventId.Permit_Prize_Status_Update);
            hdRoleLevelPrized.RegisterEvent(EventId.Permit_Buy_State_Update);
            hdRoleLevelPrized.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.ModuleInitializedEventKey, (int)HD.Momentum_Levelup_Prize));

            HDNode hdRoleEquipPrized = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((int)HD.Get_Hunt_Prize), HDManager.GetHDID((int)HD.Role_Equip_Tip), () => CanGetPrize(PermitType.Equip));
            hdRoleEquipPrized.RegisterEvent(EventId.Permit_Progress_Update);
            hdRoleEquipPrized.RegisterEvent(EventId.Permit_Prize_Status_Update);
            hdRoleEquipPrized.RegisterEvent(EventId.Permit_Buy_State_Update);
            hdRoleEquipPrized.RegisterEvent(EventId.MainDungeon_Data_Change);
            hdRoleEquipPrized.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.ModuleInitializedEventKey, (int)HD.Momentum_Levelup_Prize));

            HDNode hdPetLevelPrized = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((int)HD.Momentum_Levelup_Prize), HDManager.GetHDID((int)HD.Pet_Level_Tip), () => CanGetPrize(PermitType.Pet));
            hdPetLevelPrized.RegisterEvent(EventId.Permit_Progress_Update);
            hdPetLevelPrized.RegisterEvent(EventId.Permit_Prize_Status_Update);
            hdPetLevelPrized.RegisterEvent(EventId.Permit_Buy_State_Update);
            hdPetLevelPrized.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.ModuleInitializedEventKey, (int)HD.Momentum_Levelup_Prize));

            HDNode hdCardLevelPrized = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((int)HD.Momentum_Levelup_Prize), HDManager.GetHDID((int)HD.Poker_Level_Tip), () => CanGetPrize(PermitType.Card));
            hdCardLevelPrized.RegisterEvent(EventId.Permit_Progress_Update);
            hdCardLevelPrized.RegisterEvent(EventId.Permit_Prize_Status_Update);
            hdCardLevelPrized.RegisterEvent(EventId.Permit_Buy_State_Update);
            hdCardLevelPrized.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.ModuleInitializedEventKey, (int)HD.Momentum_Levelup_Prize));
        }

        /// <summary>
        /// index is a position in the type's Ids list, not a tier's levelId. A position at or past
        /// the end is ignored. Permit_Prize_Status_Update fires only if the chosen flag actually
        /// changes.
        /// </summary>
        public void SetPermitPrizeStatus(PermitType type, int index, bool isPay, bool status)
        {
            if (dicPermitSummaryInfo[type].Ids.Count <= index) return;
            PermitInfo permitInfo = dicPermitInfo[dicPermitSummaryInfo[type].Ids[index]];
            if (permitInfo != null)
            {
                bool change = false;
                if (!isPay)
                {
                    if (permitInfo.FreePrizeStatus != status)
                    {
                        permitInfo.FreePrizeStatus = status;
                        change = true;
                    }
                }
                else
                {
                    if (permitInfo.PayPrizeStatus != status)
                    {
                        permitInfo.PayPrizeStatus = status;
                        change = true;
                    }
                }

                if (change)
                {
                    Singleton<EventModule>.Ins.TriggerEvent(EventId.Permit_Prize_Status_Update, null, permitInfo);
                }
            }
        }

        /// <summary>
        /// Fires Permit_Buy_State_Update only on a real change, so repeated server pushes of the
        /// same state stay silent.
        /// </summary>
        public void SetPermitBuyStatus(PermitType type, bool hasBuy)
        {
            if (dicPermitSummaryInfo[type].HasBuy != hasBuy)
            {
                dicPermitSummaryInfo[type].HasBuy = hasBuy;
                Singleton<EventModule>.Ins.TriggerEvent(EventId.Permit_Buy_State_Update, null, type);
            }
        }

        /// <summary>
        /// Stores the total for the type. For every type except Dungeon it also spreads that total
        /// over the tiers, starting at ReachIdIndex. Each tier whose target is below the total is
        /// filled to its target, and the first tier whose target is at or above the total gets the
        /// total, then the scan stops. For example, with targets 10, 20, 30 and a total of 25, the
        /// tiers end at 10, 20 and 25.
        /// </summary>
        public void SetProgress(PermitType type, int count)
        {
            PermitSummaryInfo permitSummaryInfo = GetPermitSummaryInfo(type);
            if (permitSummaryInfo == null) return;
            permitSummaryInfo.Count = count;
            if (type != PermitType.Dungeon)
            {
                // 同时刷新指定条数奖励进度
                for (int i = permitSummaryInfo.ReachIdIndex; i < permitSummaryInfo.Ids.Count; i++)
                {
                    int value = GetPermitInfo(permitSummaryInfo.Ids[i]).TargetCount;
                    if (value < count)
                    {
                        SetProgress(type, i, value);
                        // ReachIdIndex moves to the last tier passed, so later scans skip tiers
                        // already below the total.
                        permitSummaryInfo.ReachIdIndex = i;
                    }
                    else
                    {
                        SetProgress(type, i, count);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns false without changes for a missing tier, a negative count, a count not above
        /// the tier's current one, or an earlier tier that is not complete. Otherwise it sets
        /// CurrentCount, capped at TargetCount, and passes the count back to the summary overload.
        /// That call overwrites Count and rescans; the recursion ends because tiers already at a
        /// value refuse it again.
        /// </summary>
        public bool SetProgress(PermitType type, int index, int count)
        {
            PermitInfo permitInfo = GetPermitInfo(type, index);
            if (permitInfo == null || count < 0) return false;
            if (permitInfo.CurrentCount == count || permitInfo.CurrentCount > count)
                return false;
            PermitInfo other = GetPermitInfo(type, index - 1);
            if (other != null && other.CurrentCount != other.TargetCount)
            {
                return false;
            }
            permitInfo.CurrentCount = count > permitInfo.TargetCount ? permitInfo.TargetCount : count;
            SetProgress(type, count);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Permit_Progress_Update, null, permitInfo);
            // When a tier reaches its target, earlier tiers are pushed to their targets in turn.
            // The walk stops at the first one that refuses because it is already there.
            if (index > 0 && permitInfo.CurrentCount == permitInfo.TargetCount)
            {
                for (int i = index - 1; i >= 0; i--)
                {
                    PermitInfo pInfo = GetPermitInfo(type, i);
                    if (!SetProgress(type, i, pInfo.TargetCount)) break;
                }
            }
            return true;
        }

        /// <summary>
        /// Gives a fill fraction for one tier's progress bar. Each bar covers its tier with its
        /// first 0.566 and previews the next span with the rest. Neighbour tiers are fetched by
        /// list position Index - 2 and Index. The result depends on where the progress falls
        /// relative to those neighbours and on ItemIndex: 1, 3, or any other value.
        /// </summary>
        public float GetProgressPercent(PermitInfo permitInfo)
        {
            if (permitInfo == null) return 0;
            float previewPercent = 0.566f;
            PermitInfo lastPermitInfo = GetPermitInfo(permitInfo.Type, permitInfo.Index - 2);
            PermitInfo nextPermitInfo = GetPermitInfo(permitInfo.Type, permitInfo.Index);
            float ratioLast = 0;
            float ratioNext = 0;
            float lastTargerCount = 0;
            float nextTargerCount = 0;
            float targetCount = 0;
            float extraCount = 10;
            float permitCount = 0;
            PermitSummaryInfo permitSum = GetPermitSummaryInfo(permitInfo.Type);
            if (permitInfo.Type == PermitType.Dungeon)
            {
                // Dungeon targets are flattened to layer * 10 + wave. For example, TargetId 3 with
                // ExtraArg[0] 5 gives 25, and a player at MaxLayer 3, MaxWave 6 gives 2 * 10 + 6 -
                // 1 = 25, so ratioTarget is exactly 1.
                targetCount = (permitInfo.TargetId == 1 ? 0 : (permitInfo.TargetId - 1)) * extraCount + permitInfo.ExtraArg[0];
                permitCount = (ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxLayer == 1 ? 0 : (ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxLayer - 1)) * extraCount + ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxWave - 1;
            }
            else
            {
                permitCount = permitSum.Count;
                targetCount = permitInfo.TargetCount;
            }

            float ratioTarget = permitCount / targetCount;
            // Progress at or beyond 1.566 times the target fills the bar completely whatever the
            // neighbours are.
            if (ratioTarget >= 1 + previewPercent)
            {
                return 1;
            }
            if (lastPermitInfo != null)
            {
                lastTargerCount = lastPermitInfo.TargetCount;
                if (permitInfo.Type == PermitType.Dungeon)
                {
                    lastTargerCount = (lastPermitInfo.TargetId == 1 ? 0 : (lastPermitInfo.TargetId - 1)) * extraCount + lastPermitInfo.ExtraArg[0];
                }
                // ratioLast is progress across the span from the previous tier's target to this
                // one. For example, a count of 15 between targets 10 and 20 gives 0.5.
                ratioLast = (permitCount - lastTargerCount) / (targetCount - lastTargerCount);
            }
            if (nextPermitInfo != null)
            {
                nextTargerCount = nextPermitInfo.TargetCount;
                if (permitInfo.Type == PermitType.Dungeon)
                {
                    nextTargerCount = (nextPermitInfo.TargetId == 1 ? 0 : (nextPermitInfo.TargetId - 1)) * extraCount + nextPermitInfo.ExtraArg[0];
                }
                ratioNext = (permitCount - targetCount) / (nextTargerCount - targetCount);
            }
            // The ItemIndex 1 bar fills up to 0.566 as this tier is approached and then adds
            // ratioNext once it is reached. With no previous tier, it uses the ratio to this
            // tier's own target.
            if (permitInfo.ItemIndex == 1)
            {
                if (lastPermitInfo == null)
                {
                    return ratioTarget >= 1 ? (previewPercent + ratioNext) : (ratioTarget * previewPercent);
                }
                else
                {
                    return ratioTarget >= 1 ? (previewPercent + ratioNext) : (ratioLast * previewPercent);
                }
            }

            // Other bars stay empty until the progress covers the first 0.434 of the span from the
            // previous tier. Without a previous tier ratioLast is 0, so they return 0 here.
            if (ratioLast < 1 - previewPercent)
            {
                return 0;
            }

            if (ratioTarget == 1)
            {
                if (permitInfo.ItemIndex == 3)
                {
                    return 1;
                }
                return previewPercent + ratioNext;
            }

            if (permitInfo.ItemIndex == 3)
            {
                return ratioLast;
            }
            // For example, ratioLast 0.5 gives 0.5 - 0.434 = 0.066.
            return ratioLast - (1 - previewPercent);

        }

        /// <summary>
        /// Uses the dictionary indexer, so an unknown type throws rather than returning null.
        /// </summary>
        public PermitSummaryInfo GetPermitSummaryInfo(PermitType type)
        {
            return dicPermitSummaryInfo[type];
        }

        public PermitInfo GetPermitInfo(int id)
        {
            if (dicPermitInfo.ContainsKey(id))
                return dicPermitInfo[id];
            return null;
        }

        /// <summary>
        /// index is a position in the type's Ids list. Out-of-range positions, including -1 from
        /// neighbour lookups, return null.
        /// </summary>
        public PermitInfo GetPermitInfo(PermitType type, int index)
        {
            PermitSummaryInfo permitSummaryInfo = GetPermitSummaryInfo(type);
            if (permitSummaryInfo == null)
                return null;
            if (index < 0 || index >= permitSummaryInfo.Ids.Count)
                return null;
            return GetPermitInfo(permitSummaryInfo.Ids[index]);
        }

        /// <summary>
        /// An empty group returns every tier of the type in load order. A known group returns only
        /// its tiers. An unknown group returns an empty list.
        /// </summary>
        public List<PermitInfo> GetPermitInfos(PermitType type, string group)
        {
            List<PermitInfo> permitInfos = new List<PermitInfo>();
            if (string.IsNullOrEmpty(group))
            {
                for (int i = 0; i < dicPermitSummaryInfo[type].Ids.Count; i++)
                {
                    permitInfos.Add(GetPermitInfo(dicPermitSummaryInfo[type].Ids[i]));
                }
                return permitInfos;
            }

            if (dicPermitSummaryInfo[type].Group.Contains(group))
            {
                // 获取通行证信息
                for (int i = 0; i < dicPermitSummaryInfo[type].Ids.Count; i++)
                {
                    PermitInfo permitInfo = GetPermitInfo(dicPermitSummaryInfo[type].Ids[i]);
                    if (permitInfo.Group.Equals(group))
                    {
                        permitInfos.Add(permitInfo);
                    }
                }
                return permitInfos;
            }
            return permitInfos;
        }

        /// <summary>
        /// Counts claimable rewards one by one. A finished tier adds 1 for an unclaimed free prize
        /// and another 1 for an unclaimed paid prize, but only once the permit is bought. It gives
        /// 2 at most per tier.
        /// </summary>
        public int GetCanGetPrizeCount(PermitType type)
        {
            PermitSummaryInfo permitSummaryInfo = GetPermitSummaryInfo(type);
            int count = 0;
            for (int i = 0; i < permitSummaryInfo.Ids.Count; i++)
            {
                PermitInfo permitInfo = GetPermitInfo(permitSummaryInfo.Ids[i]);
                if (CheckProgressFinish(permitInfo))
                {
                    if (!permitInfo.FreePrizeStatus)
                    {
                        count++;
                    }
                    if (permitSummaryInfo.HasBuy && !permitInfo.PayPrizeStatus)
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Same test as GetCanGetPrizeCount, but it stops at the first claimable reward. The
        /// condition nodes in RegisterHD use it.
        /// </summary>
        public bool CanGetPrize(PermitType type)
        {
            PermitSummaryInfo permitSummaryInfo = GetPermitSummaryInfo(type);
            for (int i = 0; i < permitSummaryInfo.Ids.Count; i++)
            {
                PermitInfo permitInfo = GetPermitInfo(permitSummaryInfo.Ids[i]);
                if (CheckProgressFinish(permitInfo))
                {
                    if (!permitInfo.FreePrizeStatus)
                    {
                        return true;
                    }
                    if (permitSummaryInfo.HasBuy && !permitInfo.PayPrizeStatus)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Collects every unclaimed free prize, and every unclaimed paid prize if bought, from
        /// finished tiers into one request keyed by each tier's Index. The request is sent even
        /// when the list is empty.
        /// </summary>
        public void GetAllPrize(PermitType type)
        {
            TestList.Clear();
            testPermitType = type;
            PermitSummaryInfo permitSummaryInfo = GetPermitSummaryInfo(type);
            List<PermitGetRewardParam> param = new List<PermitGetRewardParam>();
            for (int i = 0; i < permitSummaryInfo.Ids.Count; i++)
            {
                PermitInfo permitInfo = GetPermitInfo(permitSummaryInfo.Ids[i]);
                if (CheckProgressFinish(permitInfo))
                {
                    if (!permitInfo.FreePrizeStatus)
                    {
                        param.Add(new PermitGetRewardParam { Id = permitInfo.Index, IsPay = false });
                    }
                    if (permitSummaryInfo.HasBuy && !permitInfo.PayPrizeStatus)
                    {
                        param.Add(new PermitGetRewardParam { Id = permitInfo.Index, IsPay = true });
                    }
                    // Every finished tier is recorded here, including tiers with nothing left to
                    // claim.
                    TestList.Add(permitInfo.Index);
                }
            }
            BaseRequester<PermitRequester>.Ins.GetPassLevelPrize(type, param);
        }

        /// <summary>
        /// A Dungeon tier counts as done once the player's MaxLayer passes TargetId, or equals it
        /// with MaxWave above ExtraArg[0]. Other types compare TargetCount with the type's total
        /// Count.
        /// </summary>
        public bool CheckProgressFinish(PermitInfo permitInfo)
        {
            if (permitInfo == null)
                return false;
            PermitSummaryInfo permitSummaryInfo = GetPermitSummaryInfo(permitInfo.Type);
            if (permitInfo.Type == PermitType.Dungeon)
            {
                if (permitInfo.TargetId < ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxLayer)
                {
                    return true;
                }
                else if (permitInfo.TargetId == ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxLayer &&
                     permitInfo.ExtraArg[0] < ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxWave)
                {
                    return true;
                }
                return false;
            }
            return permitInfo.TargetCount <= permitSummaryInfo.Count;
        }

        /// <summary>
        /// 切换次日重置数据
        /// </summary>
        public void CheckNewDate()
        {
            // Today starts as DateTime's default value, so the first call always resets the Hunt
            // tiers.
            if (Today != DateTime.Now.Date)
            {
                PermitSummaryInfo permitSummaryInfo = GetPermitSummaryInfo(PermitType.Hunt);
                permitSummaryInfo.Count = 0;
                // ReachIdIndex is reset so the tier scan starts again from the first tier.
                permitSummaryInfo.ReachIdIndex = 0;
                for (int i = 0; i < permitSummaryInfo.Ids.Count; i++)
                {
                    PermitInfo permitInfo = GetPermitInfo(permitSummaryInfo.Ids[i]);
                    permitInfo.CurrentCount = 0;
                    permitInfo.FreePrizeStatus = false;
                    permitInfo.PayPrizeStatus = false;
                }

                Today = DateTime.Now.Date;
            }
        }

        /// <summary>
        /// The target argument is not used. Each kill report adds its count to the Hunt total and
        /// spreads it over the tiers.
        /// </summary>
        private void KillMonsterHandle(int target, int count)
        {
            PermitSummaryInfo permitSummaryInfo = GetPermitSummaryInfo(PermitType.Hunt);
            if (permitSummaryInfo != null)
            {
                SetProgress(PermitType.Hunt, permitSummaryInfo.Count + count);
            }
        }

        private void DailyUpdate()
        {
            // 每日定时刷新刷新猎杀怪物额外通行证任务
            BaseRequester<PermitRequester>.Ins.GetPassInfo();
        }
    }
}
