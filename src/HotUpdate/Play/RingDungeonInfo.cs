/*
 * Tracks a weekly boss dungeon whose stage is the RingMountainDB row for the server's current
 * weekday. Fight damage updates MaxHurt through CurHurt. GetLayer turns MaxHurt into a prize level
 * against the RingPrizeDB thresholds, and GetPrizeList reads the rewards for that level. Server
 * data arrives through Set.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace HotUpdate.Play
{
    public class RingDungeonInfo : BossDungeonInfoBase
    {
        public Dictionary<int, RingPrizeDB> prizeDbs;
        private int level = 0;
        public int Level
        {
            get { return level; }
        }
        private int season;
        public int Season
        {
            get { return season; }
            set { season = value; }
        }
        private BigInt curHurt;
        public BigInt CurHurt
        {
            get { return curHurt; }
            // Each assignment raises MaxHurt only when the new damage exceeds it.
            set
            {
                curHurt = value;
                if (curHurt > MaxHurt)
                {
                    MaxHurt = curHurt;
                }
            }
        }
        public BigInt MaxHurt { get; set; }
       
        public RingDungeonInfo()
        {
            prizeDbs = DB.GetAll<RingPrizeDB>();
            int[] costArr = db.BaseCOST_item.ToIntArr();
            costId = costArr[0];
            costNum = costArr[1];
            Type = db.BaseDungeonType;
            RegisterHD();
        }

        /// <summary>
        /// Overwrites MaxHurt directly, so a server value lower than the local best replaces it.
        /// </summary>
        public void Set(int times, int challengeTimes, int level, BigInt maxHurt, int season, long startTime)
        {
            this.times = times;
            this.challengeTimes = challengeTimes;
            this.MaxHurt = maxHurt;
            this.Season = season;
            this.startTime = startTime;
            this.level = level;
        }

        public override List<CommonItemData> GetPrizeList(int level)
        {
            List<CommonItemData> temp = new List<CommonItemData>();
            // Rewards come from the prize row whose id equals level.
            foreach (var a in DB.Get<RingPrizeDB>(level).PRIZE_CurrencyStruct)
            {
                temp.Add(new CommonItemData(a.Key, a.Value));
            }
            return temp;
        }

        public override MapBaseDB GetCurDB()
        {
            // Returns the first row, in enumeration order, whose BaseDayOfWeek equals the server
            // weekday, or null if there is none.
            int day = TimeSpanExtension.GetServerForWeek();
            foreach (var mdb in DB.GetAll<RingMountainDB>())
            {
                if (mdb.Value.BaseDayOfWeek == day)
                {
                    return mdb.Value;
                }
            }
            return null;
        }

        public override List<BigInt> GetAllHurt()
        {
            List<BigInt> result = new List<BigInt>();
            foreach (var d in prizeDbs.Values)
            {
                result.Add(d.hurt);
            }
            return result;
        }

        public override BigInt GetMaxHurt()
        {
            return MaxHurt;
        }

        /// <summary>
        /// Uses the same threshold walk as GodProtectDungeonInfo.GetLayer, but on MaxHurt. The
        /// local level shadows the field, so the Level set by the server is neither read nor
        /// changed. Example with keys 1–3 at 100, 200 and 300: MaxHurt 400 gives 4, clamped to 3.
        /// </summary>
        public override int GetLayer()
        {
            int level = 0;
            foreach (var a in prizeDbs)
            {
                if (MaxHurt > a.Value.hurt)
                {
                    level = a.Key+1;
                }
                else
                {
                    if (MaxHurt == a.Value.hurt)
                    {
                        level = a.Key;
                    }
                    break;
                }
            }
            level = Mathf.Clamp(level, 1, prizeDbs.Count);
            if(level > 0)
            {
                return level;
            }
            else
            {
                return 1;
            }
        }

        public override int[] GetForBidRace()
        {
            return db.BaseForbidRace;
        }

    }

}
