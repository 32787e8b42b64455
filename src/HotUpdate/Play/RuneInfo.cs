/*
 * Holds one rune's RuneDB row, its level from the server, its upgrade cost item and count, and the
 * totals from the last bulk upgrade.
 */
using System;
using AOT;

namespace HotUpdate.Play
{
    public class RuneInfo
    {
        public int id;
        public int level;
        public int costId;
        private int costNum;
        public RuneDB db;
        public int upgradeCount;
        public int succCount;

        public bool IsActive { get { return level > 0; } }

        public double SucPer
        {
            get
            { 
                // The per-level factor is the (maxLevel-1)th root of sucPer/10000, so the value at
                // level maxLevel-1 equals sucPer/10000. For example, sucPer 5000 and maxLevel 11
                // give about 0.933 per level and 0.5 at level 10. Max(1, …) keeps the exponent
                // finite when maxLevel is 1.
                double a = Math.Pow(db.sucPer / 10000.0,1.0 / Math.Max(1,db.maxLevel-1));
                return Math.Pow(a, level);
            }
        }

        public int UpgradeCountCache
        {
            // Reading returns the stored count and resets it to 0, so a second read gives 0.
            get { int v = upgradeCount;upgradeCount = 0;return v; }
            set { upgradeCount = value; }
        }

        public int SuccCountCache
        {
            get { int v = succCount;succCount = 0;return v; }
            set { succCount = value; }
        }

        public int CostNum
        {
            get { return costNum; } 
        }

        public RuneInfo(int id, RuneDB db)
        {
            this.id = id;
            this.db = db;
            // upgradeCost is split on '='; the first number becomes the cost item id and the
            // second its count.
            var cost = db.upgradeCost.ToIntArr('=');
            costId = cost[0];
            costNum = cost[1];
        }
    }
}
