/*
 * Defines the daily material dungeons. MaterialDungeonInfo holds entry times, the challenge count,
 * the cost item and the current layer. Set(db, vipType) must run first: it parses the cost and the
 * monster HP curve, registers a node with HDManager and subscribes to VIP and month-card events,
 * and every other member reads db. Reset refills times on the daily reset, and UpdateData applies
 * a fight result and fires refresh events. Subclasses differ only in how the prize item and amount
 * for a level are found: two use '_'-separated range tables, three use a linear rule on the
 * table's first prize.
 */
using System.Collections.Generic;
using System.Linq;
using System;

using AOT;
using HotUpdate.Event;
using Proto;

namespace HotUpdate.Play
{
    public class MaterialDungeonInfo : IDungeonInfo
    {
        public MapBaseDB db;

        /// <summary>
        /// Level of the fight being entered; UpdateData advances Layer only when this equals Layer.
        /// </summary>
        public int enterLevel;
        public int times;
        /// <summary>
        /// Counts entries made since the last Reset; times holds the entries still available.
        /// </summary>
        public int challengeTimes;
        public int costId;
        public int costNum;
        public int prizeId;
        protected VipAttType vipType;

        public int Type { get; set; }
        public int Layer { get; set; }
       
        /// <summary>
        /// Monster HP ranges, each read as [min level, max level, base exponent, step]; parsed in
        /// Set.
        /// </summary>
        List<int[]> attrParam_max_hp = null;
        public virtual void Set(MapBaseDB db, VipAttType vipType)
        {
            this.db = db;
            // The cost id and count are set before RegisterHD, which registers on the bag-change
            // event for costId.
            int[] costArr = db.BaseCOST_item.ToIntArr();
            costId = costArr[0];
            costNum = costArr[1];
            Type = db.BaseDungeonType;
            this.vipType = vipType;
            RegisterHD(Type);
            // '_' separates the range groups, and each group becomes an int array via ToIntArr.
            string[] param = this.db.BaseMonsterAttrParam_max_hp.Split('_');
            attrParam_max_hp = param.Select(x => x.ToIntArr()).ToList();
            // With VipAttType.None, no VIP or month-card events are subscribed.
            if (vipType != VipAttType.None)
            {
                Singleton<Event.EventModule>.Ins.WatchEvent(EventId.VIP_ChangeLevel, VIPChange);
                Singleton<Event.EventModule>.Ins.WatchEvent(EventId.MonthCard_ActiveOk, MonthCardActive);
            }
        }

        public virtual void Set(int layer, int times, int challengeTimes)
        {
            Layer = layer;
            this.times = times;
            this.challengeTimes = challengeTimes;
        }

        void VIPChange(object data)
        {
            int par = (int)data;
            if (par > 0)
            {
                times += ManagedSingleton<VipData>.Ins.GetVipExtraBonus(vipType, par);
            }
        }

        void MonthCardActive(object data)
        {
            int arg = (int)data;
            times += ManagedSingleton<MonthCardData>.Ins.GetMonthCardExtraBonus(vipType, arg);
        }

        public virtual long GetPrizeNum(int level)
        {
            return 0;
        }

        public virtual List<CommonItemData> GetPrize(int level)
        {
            return null;
        }

        /// <summary>
        /// Scales initHp by 10^t, where t is base / 1,000,000 plus (level − min) / 1000 × step /
        /// 1000 for the range containing level. Example: range [1, 50, 2000000, 500] at level 11
        /// gives t = 2 + 0.01 × 0.5 = 2.005, so HP ≈ initHp × 101.2. A non-positive level gives 0,
        /// and a level outside every range gives 0 with a logged error.
        /// </summary>
        public BigInt GetMonsterHd(BigInt initHp, int level)
        {
            if (level <= 0)
            {
                return new BigInt(0);
            }
            foreach (int[] param in attrParam_max_hp)
            {
                if (level >= param[0] && level <= param[1])
                {
                    float t = param[2] / 1000000f + ((level - param[0]) / 1000f) * (param[3] / 1000f);
                    return initHp * Math.Pow(10d, t);
                }
            }
            LogUtil.LogError($"副本血条获取错误：没有等级{level}的对应系数范围");
            return new BigInt(0);
        }

        /// <summary>
        /// Free times are added and capped at BaseAddMax before the VIP and month-card bonuses, so
        /// the bonuses can lift times above the cap. Example: times 1, free 3, cap 3 and VIP bonus
        /// 1 give 4, capped to 3, then 4. The VIP bonus is read with level Vip − 1, and
        /// challengeTimes restarts at 0.
        /// </summary>
        public virtual void Reset()
        {
            times += db.BaseFree;
            if (times > db.BaseAddMax)
            {
                times = db.BaseAddMax;
            }
            times += ManagedSingleton<VipData>.Ins.GetVipExtraBonus(vipType, GlobalModule.SelfData.Vip - 1);
            times += ManagedSingleton<MonthCardData>.Ins.GetMonthCardExtraBonus(vipType);
            challengeTimes = 0;
        }

        /// <summary>
        /// A win always counts a challenge and spends a time if any remain. Layer advances only
        /// when the fight was at the current layer, so replaying a lower layer does not skip ahead.
        /// A loss counts and spends a time only when BaseCostType is 1. Both outcomes fire the
        /// all-dungeon event carrying Type and the type-specific refresh event.
        /// </summary>
        public virtual void UpdateData(bool succ)
        {
            if (succ)
            {
                challengeTimes++;
                if (enterLevel == Layer)
                {
                    Layer++;
                }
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
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Dungenon_Freshed, null, Type);//这个是监听全部副本的事件
            Singleton<EventModule>.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.DungenonFreshedEventKey, Type));
        }

        protected void RegisterHD(int type)
        {
            // Adds an HDManager node whose check is CheckHD, then registers it on the events that
            // change what CheckHD reads: entry counts, the cost item's bag count, the daily reset,
            // refreshes and the system opening.
            var node = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(12, 1), HDManager.GetHDID(ManagedSingleton<DungeonModule>.Ins.GetDungeonSystemId(Type)), () => CheckHD(type));
            node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.DungeonGetEventKey, Type));//宝石副本进入次数变化
            node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.BagItemChangeEventKey, costId));
            node.RegisterEvent(EventId.DailyReset_Hero);
            node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.DungenonFreshedEventKey, Type));
            node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.SystemFunctionOpenKey, ManagedSingleton<DungeonModule>.Ins.GetDungeonSystemId(type)));
        }

        /// <summary>
        /// Returns false once challenges reach BaseChallengeMax, where 0 means no limit. Otherwise
        /// it returns true when any times remain or the bag holds enough cost items.
        /// </summary>
        bool CheckHD(int type)
        {
            if (db.BaseChallengeMax != 0 && challengeTimes >= db.BaseChallengeMax)
            {
                return false;
            }
            if (times > 0)
            {
                return true;
            }
            if (ManagedSingleton<BagData>.Ins.GetBagItemCount(costId) >= costNum)
            {
                return true;
            }
            return false;
        }

    }

    #region 111
    /// <summary>
    /// Prize amount comes from '_'-separated ranges [min, max, base, step] as base + (level − min)
    /// × step; for example, [1, 20, 100, 5] at level 6 gives 125. A level of 0 or below, or one
    /// outside every range, gives 0.
    /// </summary>
    public class RuneDungeonInfo : MaterialDungeonInfo
    {
        public List<int[]> prizeParam = new List<int[]>();

        public override void Set(MapBaseDB db, VipAttType vipType)
        {
            base.Set(db, vipType);
            // The prize item is the first key of the table's item prizes.
            prizeId = db.BasePRIZE_ItemStruct.First().Key;
            string[] param = (db as RuneMountainDB).prizeParam.Split('_');
            prizeParam = param.Select(x => x.ToIntArr()).ToList();
        }

        public override long GetPrizeNum(int level)
        {
            if (level <= 0)
            {
                return 0;
            }
            foreach (int[] param in prizeParam)
            {
                if (level >= param[0] && level <= param[1])
                {
                    return param[2] + (level - param[0]) * param[3];
                }
            }
            LogUtil.LogError($"符印副本奖励获取错误：没有等级{level}的对奖励系数范围");
            return 0;
        }

        public override List<CommonItemData> GetPrize(int level)
        {
            List<CommonItemData> prizes = new List<CommonItemData>();
            prizes.Add(new CommonItemData(prizeId, GetPrizeNum(level)));
            return prizes;
        }
    }
    #endregion

    #region 222
    /// <summary>
    /// Uses the same range rule as RuneDungeonInfo, with long arrays and the first currency prize;
    /// for example, [1, 10, 1000, 200] at level 10 gives 2800.
    /// </summary>
    public class SilverDungeonInfo : MaterialDungeonInfo
    {
        public List<long[]> prizeParam = new List<long[]>();

        public override void Set(MapBaseDB db, VipAttType vipType)
        {
            base.Set(db, vipType);
            prizeId = db.BasePRIZE_CurrencyStruct1.First().Key;
            string[] param = (db as SilverMountainDB).prizeParam.Split('_');
            prizeParam = param.Select(x => x.ToLongArr()).ToList();
        }

        public override long GetPrizeNum(int level)
        {
            if (level <= 0)
            {
                return 0;
            }
            foreach (long[] param in prizeParam)
            {
                if (level >= param[0] && level <= param[1])
                {
                    return param[2] + (level - param[0]) * param[3];
                }
            }
            LogUtil.LogError($"金币副本奖励获取错误：没有等级{level}的对奖励系数范围");
            return 0;
        }

        public override List<CommonItemData> GetPrize(int level)
        {
            List<CommonItemData> prizes = new List<CommonItemData>();
            prizes.Add(new CommonItemData(prizeId, GetPrizeNum(level)));
            return prizes;
        }
    }
    #endregion

    #region 333
    public class SpellDungeonInfo : MaterialDungeonInfo
    {
        public override void Set(MapBaseDB db, VipAttType vipType)
        {
            base.Set(db, vipType);
            prizeId = db.BasePRIZE_ItemStruct.First().Key;
        }

        /// <summary>
        /// Linear rule: the first prize amount plus BasePrizeParam for each level above 1; for
        /// example, amount 50, param 10 and level 4 give 80.
        /// </summary>
        public override long GetPrizeNum(int level)
        {
            return db.BasePRIZE_ItemStruct.First().Value + db.BasePrizeParam * (level - 1);
        }

        public override List<CommonItemData> GetPrize(int level)
        {
            List<CommonItemData> prizes = new List<CommonItemData>();
            prizes.Add(new CommonItemData(prizeId, GetPrizeNum(level)));
            return prizes;
        }
    }
    #endregion

    #region 444
    public class NecklaceDungeonInfo : MaterialDungeonInfo
    {
        public PrizeProto PrizeProto { get; set; }

        public override void Set(MapBaseDB db, VipAttType vipType)
        {
            base.Set(db, vipType);
            prizeId = db.BasePRIZE_ItemStruct.First().Key;
        }

        public override long GetPrizeNum(int level)
        {
            return db.BasePRIZE_ItemStruct.First().Value + db.BasePrizeParam * (level - 1);
        }

        /// <summary>
        /// Rewards come from PrizeProto rather than GetPrizeNum, so PrizeProto must be assigned
        /// before this call.
        /// </summary>
        public override List<CommonItemData> GetPrize(int level)
        {
            List<CommonItemData> prizes = new List<CommonItemData>();
            foreach (var item in PrizeProto.Item)
            {
                prizes.Add(new CommonItemData(item.Id, item.Count));
            }
            return prizes;
        }
    }
    #endregion

    #region 555
    public class PetDungeonInfo : MaterialDungeonInfo
    {
        public override void Set(MapBaseDB db, VipAttType vipType)
        {
            base.Set(db, vipType);
            prizeId = db.BasePRIZE_CurrencyStruct1.First().Key;
        }

        /// <summary>
        /// Uses the same linear rule as SpellDungeonInfo, based on the first currency prize.
        /// </summary>
        public override long GetPrizeNum(int level)
        {
            return db.BasePRIZE_CurrencyStruct1.First().Value + db.BasePrizeParam * (level - 1);
        }

        public override List<CommonItemData> GetPrize(int level)
        {
            List<CommonItemData> prizes = new List<CommonItemData>();
            prizes.Add(new CommonItemData(prizeId, GetPrizeNum(level)));
            return prizes;
        }
    }
    #endregion
}
