/*
 * WuxingDungeonInfo keeps one WuxingInfo per type, created on the first Set for that type,
 * refreshed by later Set and UpdateData calls, and restored by Reset. Each WuxingInfo loads its
 * prize tiers lazily from WuxingPrizeDB rows whose wuxing equals its type, keyed by level. It
 * compares the best damage, maxHurt, against each tier's hurt threshold to decide reached levels,
 * claimable tiers and a progress bar value. PrizeStatus holds claim flags at indexes 1 to the tier
 * count, and the loops that read it start at 1. HD nodes form a tree: one per dungeon under
 * GetHDID(12, 1), one per WuxingInfo below it, and one per tier below that.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AOT;
using HotUpdate.Event;
using UnityEngine;

namespace HotUpdate.Play
{
    public class WuxingDungeonInfo : IDungeonInfo
    {
        private bool isInited;
        public int SystemID { get; set; }
        public int Type { get; set; }
        public int OpenLayer { get; set; }
        public WuxingInfo WuxingInfo { get; set; }
        /// <summary>
        /// Keyed by type. Entries are added only by Set, so GetWuxingInfo returns null for a type
        /// that Set has not yet received.
        /// </summary>
        public Dictionary<int, WuxingInfo> wuxingInfos = new Dictionary<int, WuxingInfo>();
        public int Layer { get; set; }

        public WuxingDungeonInfo()
        {
            // Type comes from the first WuxingMountainDB row, so the table needs at least one row
            // or First throws. Type is set before RegisterHD, which uses it to build the node id.
            var wuxingMountainDB = DB.GetAll<WuxingMountainDB>().Values.First();
            Type = wuxingMountainDB.BaseDungeonType;
            RegisterHD();
        }
        
        public void Set(int type, int times, int challengTimes, int level, BigInt maxHurt, bool[] _prizeStatus)
        {
            // The first report for a type builds its WuxingInfo and HD nodes once; later calls
            // reuse the same instance.
            if (!wuxingInfos.TryGetValue(type, out var wuxingInfo))
            {
                wuxingInfo = new WuxingInfo(DB.Get<WuxingMountainDB>(WuxingMountainDB.GetId(type)));
                wuxingInfos.Add(type, wuxingInfo);
                // type is assigned before PrizeStatus is sized because that step reads
                // PrizeDbList, which filters tiers by type once and caches the result.
                wuxingInfo.type = type;
                // One slot more than the tier count, so tiers can be indexed from 1 to Count
                // directly.
                wuxingInfo.PrizeStatus = Enumerable.Repeat(false, wuxingInfo.PrizeDbList.Count + 1).ToList();
                wuxingInfo.HDId = HDManager.GetHDID(ManagedSingleton<DungeonModule>.Ins.GetDungeonSystemId(Type), type);
                Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(ManagedSingleton<DungeonModule>.Ins.GetDungeonSystemId(Type)), wuxingInfo.HDId);
                wuxingInfo.InitHD();
            }

            wuxingInfo.type = type;
            wuxingInfo.times = times;
            wuxingInfo.challengeTimes = challengTimes;
            if (level >= 1)
            {
                // level must be a configured tier key. The server level is kept only if maxHurt
                // has reached that tier's threshold. With thresholds 100, 200 and 300 and level 2,
                // maxHurt 150 stores 1 and maxHurt 200 stores 2.
                wuxingInfo.level = maxHurt >= wuxingInfo.PrizeDbList[level].hurt ? level : level - 1;
            }
            else
            {
                wuxingInfo.level = level;
            }
            wuxingInfo.maxHurt = maxHurt;
            // Copies only as many flags as both lists hold; a shorter server array leaves the
            // remaining slots unchanged.
            for (int i = 0; i < wuxingInfo.PrizeStatus.Count; i++)
            {
                if (i < _prizeStatus.Length)
                {
                    wuxingInfo.PrizeStatus[i] = _prizeStatus[i];
                }
            }
        }

        public void SetWuxingInfo(WuxingInfo wuxingInfo)
        {
            WuxingInfo = wuxingInfo;
        }

        public WuxingInfo GetWuxingInfo(int type)
        {
            if (wuxingInfos.TryGetValue(type, out var wuxingInfo))
            {
                return wuxingInfo;
            }
            return null;
        }

        /// <summary>
        /// For every type, adds BaseFree to times and caps the sum at addMax. The VIP and
        /// month-card bonuses are added after the cap, so the result can exceed addMax. The
        /// challenge count, level, best damage and claim flags all start over.
        /// </summary>
        public void Reset()
        {
            foreach (var wuxingInfo in wuxingInfos)
            {
                wuxingInfo.Value.times += wuxingInfo.Value.db.BaseFree;
                if (wuxingInfo.Value.times > wuxingInfo.Value.db.addMax)
                {
                    wuxingInfo.Value.times = wuxingInfo.Value.db.addMax;
                }

                wuxingInfo.Value.times += ManagedSingleton<VipData>.Ins.GetVipExtraBonus(VipAttType.AddWuxingTimes,
                    GlobalModule.SelfData.Vip - 1, wuxingInfo.Value.type);
                wuxingInfo.Value.times += ManagedSingleton<MonthCardData>.Ins.GetMonthCardExtraBonus(
                    VipAttType.AddWuxingTimes, -1, wuxingInfo.Value.type);
                wuxingInfo.Value.challengeTimes = 0;
                wuxingInfo.Value.level = 0;
                wuxingInfo.Value.maxHurt.Set(0);
                wuxingInfo.Value.PrizeStatus.Clear();
                wuxingInfo.Value.PrizeStatus = Enumerable.Repeat(false, wuxingInfo.Value.PrizeDbList.Count + 1).ToList();
            }
        }

        #region 红点

        private void RegisterHD()
        {
            // The dungeon node hangs under GetHDID(12, 1). Its id comes from
            // GetDungeonSystemId(Type), which is -1 when Type has no entry in DungeonModule's map.
            var node = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(12, 1),
                HDManager.GetHDID(ManagedSingleton<DungeonModule>.Ins.GetDungeonSystemId(Type)), CheckHD);
            node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.DungeonGetEventKey, Type));
            node.RegisterEvent(EventId.DailyReset_Hero);
            node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.DungenonFreshedEventKey, Type));
            node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.SystemFunctionOpenKey, SystemID));
            node.RegisterEvent(EventId.Wuxing_Dungeon_Prize_Get_Ok);
        }

        private bool CheckHD()
        {
            foreach (var wuxingInfo in wuxingInfos.Values)
            {
                if (wuxingInfo.GetTotalStageAwardLevel().Count > 0)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion


        public void UpdateData(bool succ)
        {
        }
    }

    public class WuxingInfo
    {
        public int type;
        public int times;
        public int curLevel;
        public int challengeTimes;
        public BigInt maxHurt;
        public BigInt curHurt;
        public int costId;
        public int costNum;
        public WuxingMountainDB db;
        public int level { get; set; }
        public bool IsNewRecord { get; set; }
        public long HDId { get; set; }

        public List<bool> PrizeStatus { get; set; }

        private Dictionary<int, WuxingPrizeDB> prizeDbList;

        /// <summary>
        /// Built on first access and then cached, so type must be set before the first read. A
        /// later change of type does not rebuild it.
        /// </summary>
        public Dictionary<int, WuxingPrizeDB> PrizeDbList
        {
            get
            {
                if (prizeDbList == null)
                {
                    prizeDbList = new Dictionary<int, WuxingPrizeDB>();
                    foreach (var wuxingPrizeDB in DB.GetAll<WuxingPrizeDB>())
                    {
                        if (wuxingPrizeDB.Value.wuxing == type)
                        {
                            prizeDbList.Add(wuxingPrizeDB.Value.level, wuxingPrizeDB.Value);
                        }
                    }
                }

                return prizeDbList;
            }
        }

        public WuxingInfo(WuxingMountainDB db)
        {
            this.db = db;
            curHurt = new BigInt(0);
            // Each VIP level change and month-card activation adds that source's bonus to this
            // type's times.
            Singleton<EventModule>.Ins.WatchEvent(EventId.VIP_ChangeLevel, VIPChange);
            Singleton<EventModule>.Ins.WatchEvent(EventId.MonthCard_ActiveOk, MonthCardActive);
            
        }

        private void VIPChange(object data)
        {
            var lastLevel = (int)data;
            if (lastLevel > 0)
            {
                times += ManagedSingleton<VipData>.Ins.GetVipExtraBonus(VipAttType.AddWuxingTimes, lastLevel, type);
            }
        }

        private void MonthCardActive(object data)
        {
            var monthCardId = (int)data;
            times += ManagedSingleton<MonthCardData>.Ins.GetMonthCardExtraBonus(VipAttType.AddWuxingTimes, monthCardId, type);
        }

        /// <summary>
        /// Records one run. curLevel is the reached tier for this run's damage. Only damage above
        /// maxHurt replaces the best record and its level and sets IsNewRecord.
        /// </summary>
        public void UpdateData(bool succ, BigInt totalValue, int level1)
        {
            IsNewRecord = false;
            curHurt = totalValue;
            curLevel = level1;
            // Unlike Set, level 1 is never lowered here, because the check starts above 1.
            if (curLevel > 1)
            {
                // The comparison runs the same way as Set, keeping level1 when totalValue has
                // reached that tier.
                curLevel = totalValue >= PrizeDbList[level1].hurt ? level1 : level1 - 1;
            }

            if (maxHurt < totalValue)
            {
                maxHurt = totalValue;
                level = curLevel;
                IsNewRecord = true;
            }

            // A success always counts as a challenge; a failure counts only when BaseCostType is
            // 1. times is decremented only while positive, so this method never takes it below
            // zero.
            if (succ)
            {
                challengeTimes++;
                if (times > 0)
                {
                    times--;
                }
            }
            else
            {
                if (db.BaseCostType == 1)
                {
                    challengeTimes++;
                    if (times > 0)
                    {
                        times--;
                    }
                }
            }

            // Fires both the plain and the dynamic refresh event with 13, the key the tier nodes
            // in InitHD listen on.
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Dungenon_Freshed, null, 13);
            Singleton<EventModule>.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.DungenonFreshedEventKey, 13));
        }

        public List<CommonItemData> GetPrizes(int level)
        {
            var prize = new List<CommonItemData>();
            if (PrizeDbList.TryGetValue(level, out var prizeDB))
            {
                if (prizeDB.PRIZE_ItemStruct != null)
                {
                    foreach (var pair in prizeDB.PRIZE_ItemStruct)
                    {
                        prize.Add(new CommonItemData(pair.Key, pair.Value));
                    }
                }
            }

            return prize;
        }

        /// <summary>
        /// Sums item counts per id over tiers up to level and stops at the first higher tier, which
        /// relies on PrizeDbList enumerating in ascending level order. If tier 1 gives A×2 and tier
        /// 2 gives A×3 and B×1, level 2 returns A×5 and B×1.
        /// </summary>
        public List<CommonItemData> GetTotalPrizes()
        {
            Dictionary<int, CommonItemData> totalPrizes = new Dictionary<int, CommonItemData>();

            foreach (var prizeDB in PrizeDbList.Values)
            {
                if (prizeDB.level > level)
                {
                    break;
                }

                foreach (var pair in prizeDB.PRIZE_ItemStruct)
                {
                    if (!totalPrizes.ContainsKey(pair.Key))
                    {
                        totalPrizes.Add(pair.Key, new CommonItemData(pair.Key, pair.Value));
                    }
                    else
                    {
                        totalPrizes[pair.Key].IntNum += pair.Value;
                    }
                }
            }

            return totalPrizes.Values.ToList();
        }

        public List<BigInt> GetAllHurt()
        {
            List<BigInt> HurtList = new List<BigInt>();
            foreach (var pair in PrizeDbList)
            {
                HurtList.Add(pair.Value.hurt);
            }

            return HurtList;
        }

        /// <summary>
        /// Lists tiers that are unclaimed and whose threshold maxHurt has reached. Thresholds 100,
        /// 200 and 300 with maxHurt 250 and no claims give [1, 2].
        /// </summary>
        public List<int> GetTotalStageAwardLevel()
        {
            List<int> levels = new List<int>();
            for (int i = 1; i < PrizeStatus.Count; i++)
            {
                if (!PrizeStatus[i] && maxHurt >= PrizeDbList[i].hurt)
                {
                    levels.Add(i);
                }
            }

            return levels;
        }

        /// <summary>
        /// Maps maxHurt to a bar value for tier curLeve, returning 0 for any tier outside 1 to the
        /// tier count.
        /// </summary>
        public float GetProgressPercent(int curLeve)
        {
            if (curLeve <= 0 || curLeve > PrizeDbList.Count)
            {
                return 0f;
            }

            WuxingPrizeDB prizeDB = PrizeDbList[curLeve];
            float prevPercent = 0f;
            float nextPercent = 0f;
            float curPercent = 0f;
            BigInt prevHurt = new BigInt(0);
            BigInt nextHurt = new BigInt(0);
            // This local curHurt holds the tier threshold and hides the field of the same name.
            BigInt curHurt = prizeDB.hurt.Clone();
            BigInt hurt = maxHurt.Clone();

            float lCount = PrizeDbList.Count;
            float part = 0.566f;

            prevPercent = hurt.Clone().Divide(curHurt).ToInt();
            // Once maxHurt is at least 1.566 times this tier's threshold, the bar is full:
            // threshold 100 with maxHurt 300 returns 1.
            if (prevPercent >= 1f + part)
            {
                return 1f;
            }

            if (curLeve - 1 > 0)
            {
                prevHurt = PrizeDbList[curLeve - 1].hurt.Clone();
            }

            // curPercent is progress from the previous threshold (0 for tier 1) to this one.
            // nextPercent is progress from this threshold toward the next and stays 0 on the last
            // tier.
            curPercent = (float)BigInt.DividerToDouble(hurt - prevHurt, curHurt - prevHurt);
            if ((hurt - prevHurt) / (curHurt - prevHurt) >= 1)
            {
                curPercent *= 10;
            }

            if (curLeve < PrizeDbList.Count)
            {
                nextHurt = PrizeDbList[curLeve + 1].hurt.Clone();
                nextPercent = (float)BigInt.DividerToDouble(hurt - curHurt, nextHurt - curHurt);
            }

            if (curLeve == 1)
            {
                if (prevPercent == 1f)
                {
                    return part + nextPercent;
                }
                else
                {
                    return prevPercent * part;
                }
            }

            if (curPercent < 1f - part)
            {
                return 0;
            }

            if (prevPercent >= 1f)
            {
                if (level == lCount)
                {
                    return 1f;
                }

                return part + nextPercent;
            }
            else
            {
                // When level equals the tier count, the result is computed from the tier span
                // scaled by 0.434; otherwise curPercent minus 0.434 is returned.
                if (level == lCount)
                {
                    BigInt tempCur = curHurt - prevHurt;
                    BigInt tempCurResult = tempCur * (1f - part);
                    return (float)BigInt.DividerToDouble(hurt - tempCurResult, tempCur - tempCurResult);
                }
                else
                {
                    return curPercent - (1f - part);
                }
            }
        }

        #region HD

        public void InitHD()
        {
            int stages = PrizeStatus.Count;
            for (int i = 1; i < stages; i++)
            {
                // Copies i on each iteration so each lambda checks its own tier. The for variable
                // is shared across iterations, so without the copy every closure would see its
                // final value.
                int curLevel = i;
                var node = Singleton<HDManager>.Ins.AddNode(HDId, HDManager.GetHDID(42, type, curLevel),
                    () => CheckHd(curLevel));
                node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.DungeonGetEventKey, 13));
                node.RegisterEvent(EventId.DailyReset_Hero);
                node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.DungenonFreshedEventKey, 13));
                node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.SystemFunctionOpenKey, 42));
                node.RegisterEvent(EventId.Wuxing_Dungeon_Prize_Get_Ok);
            }
        }

        /// <summary>
        /// True only when system 42 is open, the stored level has reached curLevel and that tier is
        /// unclaimed. Unlike GetTotalStageAwardLevel, it goes by level, not maxHurt.
        /// </summary>
        private bool CheckHd(int curLevel)
        {
            if (!Singleton<SystemOpener>.Ins.IsOpened(42, false))
            {
                return false;
            }
            if (level < curLevel)
            {
                return false;
            }

            if (!PrizeStatus[curLevel])
            {
                return true;
            }

            return false;
        }

        #endregion


        #region 辅助方法

        /// <summary>
        /// Walks the tiers in order, moving past each threshold that hurt exceeds and stopping at
        /// the first one it does not reach, then clamps to the tier count. With thresholds 100, 200
        /// and 300, hurt 50 gives 1, hurt 150 and hurt 200 give 2, and hurt 400 gives 3.
        /// </summary>
        private int GetLevel(BigInt hurt)
        {
            int toRetLevel = 1;
            foreach (var wuxingPrizeDB in PrizeDbList.Values)
            {
                if (hurt > wuxingPrizeDB.hurt)
                {
                    toRetLevel = wuxingPrizeDB.level + 1;
                    continue;
                }

                if (hurt == wuxingPrizeDB.hurt)
                {
                    toRetLevel = wuxingPrizeDB.level;
                    continue;
                }

                break;
            }

            if (toRetLevel > PrizeDbList.Count)
            {
                toRetLevel = PrizeDbList.Count;
            }

            return toRetLevel;
        }
        #endregion
    }
}
