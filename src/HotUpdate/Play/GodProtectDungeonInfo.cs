/*
 * Tracks a rotating boss dungeon. Each day since startTime selects one GodProtectMountainDB row,
 * using the day count modulo the row count, and the player's best damage is kept per selected
 * row's BaseID. Damage thresholds in GodProtectPrizeDB turn that best damage into a prize level.
 * The prize table then gives the rewards for that level and the current rotation index. VIP level
 * and month-card events add entry times while the instance lives.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;

using AOT;

namespace HotUpdate.Play
{
    public class GodProtectDungeonInfo : BossDungeonInfoBase
    {
        public Dictionary<int, BigInt> HurtDict { get; set; } = new Dictionary<int, BigInt>();
        private Dictionary<int, GodProtectMountainDB> dbs;
        public Dictionary<int, GodProtectPrizeDB> prizeDbs;
        /// <summary>
        /// Number of mountain rows; this is the modulus used by GetIndex.
        /// </summary>
        int count;
        VipAttType vipType;

   
        public GodProtectDungeonInfo()
        {
            dbs = DB.GetAll<GodProtectMountainDB>();
            prizeDbs = DB.GetAll<GodProtectPrizeDB>();
            count = dbs.Count;
            int[] costArr = db.BaseCOST_item.ToIntArr();
            costId = costArr[0];
            costNum = costArr[1];
            Type = db.BaseDungeonType;
            vipType = VipAttType.AddGodProtectTimes;
            Singleton<Event.EventModule>.Ins.WatchEvent(EventId.VIP_ChangeLevel, VIPChange);
            Singleton<Event.EventModule>.Ins.WatchEvent(EventId.MonthCard_ActiveOk, MonthCardActive);
            RegisterHD();
        }

        void VIPChange(object data)
        {
            int par = (int)data;
            // Only a positive new VIP level adds bonus times.
            if (par > 0)
            {
                times += ManagedSingleton<VipData>.Ins.GetVipExtraBonus(vipType, par, 0);
            }
        }

        void MonthCardActive(object data)
        {
            int arg = (int)data;
            times += ManagedSingleton<MonthCardData>.Ins.GetMonthCardExtraBonus(vipType, arg);
        }

        public void Set(long startTime, int times, int challengeTimes)
        {
            this.startTime = startTime;
            this.times = times;
            this.challengeTimes = challengeTimes;
        }

        public override MapBaseDB GetCurDB()
        {
            return dbs.ElementAt(GetIndex()).Value;
        }

        /// <summary>
        /// Keeps the higher of the stored and the given damage for the current row's BaseID; a
        /// lower value is ignored.
        /// </summary>
        public void SetMaxHuit(BigInt hurt)
        {
            int dbId = db.BaseID;
            if (HurtDict.ContainsKey(dbId))
            {
                if (hurt > HurtDict[dbId])
                {
                    HurtDict[dbId] = hurt;
                }
            }
            else
            {
                HurtDict[dbId] = hurt;
            }
        }

        public override BigInt GetMaxHurt()
        {
            int dbId = db.BaseID;
            
            if (HurtDict.ContainsKey(dbId))
            {
                return HurtDict[dbId];
            }

            return new BigInt(0); 
        }

        public override int GetLayer()
        {
            BigInt maxHurt;
            // Walks the prize rows in enumeration order. Each threshold the damage strictly
            // exceeds sets the level to key + 1, a threshold it equals sets the level to that key,
            // and the walk stops at the first threshold not exceeded. The result is clamped to
            // 1..row count, and with no record the level is 1. Example with keys 1–3 at 100, 200
            // and 300: damage 250 gives 3, damage 200 gives 2, damage 50 gives 0, clamped to 1.
            if (HurtDict.TryGetValue(db.BaseID, out maxHurt))
            {
                int level = 0;
                foreach (var a in prizeDbs)
                {
                    if (maxHurt > a.Value.hurt)
                    {
                        level = a.Key + 1;
                    }
                    else
                    {
                        if (maxHurt == a.Value.hurt)
                        {
                            level = a.Key;
                        }
                        break;
                    }
                }
                level = Math.Clamp(level, 1, prizeDbs.Count);
                if (level > 0)
                {
                    return level;
                }
                else
                {
                    return 1;
                }
            }
            return 1;
        }

        public override List<CommonItemData> GetPrizeList(int level)
        {
            return GetPrizeList(level, GetIndex());
        }
        public List<CommonItemData> GetPrizeList(int level, int index)
        {
            var temp = new List<CommonItemData>();
            // The prize row is fetched by level id and then asked for the prizes of the rotation
            // index; a null answer yields an empty list.
            var tempDic = DB.Get<GodProtectPrizeDB>(level).GetPrize(index);
            if (tempDic != null)
            {
                foreach (var a in tempDic)
                {
                    temp.Add(new CommonItemData(a.Key, a.Value));
                }
            }
            return temp;
        }

        public override List<BigInt> GetAllHurt()
        {
            List<BigInt> result = new List<BigInt>();
            // Returns the thresholds in table order, the same order GetLayer walks.
            foreach (var d in prizeDbs.Values)
            {
                result.Add(d.hurt);
            }
            return result;
        }

        public int GetIndex()
        {
            // Counts whole days between startTime and server time, modulo count; for example, 10
            // elapsed days with 3 rows give index 1. An empty mountain table makes the modulo
            // throw DivideByZeroException.
            DateTime startTimeDate = TimeUtil.GetDateMs(startTime);
            return (TimeUtil.GetDateMs(Singleton<ServerTime>.Ins.Time) - startTimeDate).Days % count;
        }
    }
}
