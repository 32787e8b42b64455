/*
 * Card-dungeon state layered on the material-dungeon data. Set reads the CardMountainDB row for
 * auto time, refresh cost and the three bless pools, and the single prize scales linearly with
 * level. During a run, SetBless adds each chosen bless's attribute bonuses into BlessAttrs and
 * records icons in BlessIma until ClearBless empties both. AutoBlessChoose sorts the offered bless
 * items, then returns the first one whose type matches a hero on the main team, falling back to
 * the first item.
 */
using System.Collections.Generic;
using System.Linq;
using HotUpdate.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// 卡片副本数据载体
    /// </summary>
    public class CardDungeonInfo : MaterialDungeonInfo
    {
        //自动时间
        public float AutoTime { get; set; }

        public int refreshCount;
        public int[] CostCount;
        public int refreshCountValueType;

        //祝福ID和 祝福品质
        public Dictionary<int, int> BlessIdDict { get; private set; } = new Dictionary<int, int>();

        public Dictionary<int, BigInt> BlessAttrs { get; set; } = new Dictionary<int, BigInt>();
        public Dictionary<int, string> BlessIma { get; private set; } = new Dictionary<int, string>();



        /// <summary>
        /// Expects db to be a CardMountainDB row, since the cast below reads its card-only fields.
        /// </summary>
        public override void Set(MapBaseDB db, VipAttType vipType)
        {
            base.Set(db, vipType);
            CardMountainDB mountainDB = db as CardMountainDB;
            AutoTime = mountainDB.autoTime;
            // pool_2, pool_3 and pool_5 give their bless ids qualities 2, 1 and 0.
            SetBlessIdDict(mountainDB.pool_2, 2);
            SetBlessIdDict(mountainDB.pool_3, 1);
            SetBlessIdDict(mountainDB.pool_5, 0);
            // The prize is the first currency entry of the row; GetPrize builds on this id.
            prizeId = db.BasePRIZE_CurrencyStruct1.First().Key;
            refreshCountValueType = mountainDB.refreshCountValueType;
            // refreshCostCount is split on '=' into an int array.
            CostCount = mountainDB.refreshCostCount.ToIntArr('=');
            // Set restarts the refresh count at zero.
            refreshCount = 0;
        }

        public override long GetPrizeNum(int level)
        {
            // Base amount plus BasePrizeParam for each level above 1; e.g. base 100, param 20,
            // level 3 gives 100 + 20 * 2 = 140.
            return db.BasePRIZE_CurrencyStruct1.First().Value + db.BasePrizeParam * (level - 1);
        }

        public override List<CommonItemData> GetPrize(int level)
        {
            List<CommonItemData> dataList = new List<CommonItemData>();
            dataList.Add(new CommonItemData(prizeId, GetPrizeNum(level)));
            return dataList;
        }

        //将祝福id存入字典：祝福id为键 品质为值  pool数值
        public void SetBlessIdDict(string poor, int blessQualit)
        {
            // The pool text is '_'-separated entries; only the part after each entry's first '='
            // is read, as the bless id.
            string[] pools = poor.Split('_');
            foreach (string pool in pools)
            {
                // Dictionary.Add throws if the bless id is already present, from another pool or
                // an earlier Set.
                BlessIdDict.Add(int.Parse(pool.Split('=')[1]), blessQualit);
            }
        }

        public void SetBless(int blessId)
        {
            // Each attribute key takes this bless's icon, with a later bless overwriting it. Its
            // value is added to any existing total, so two blesses giving the same attribute
            // stack.
            CardBlessDB blessDB = DB.Get<CardBlessDB>(blessId);
            if (blessDB.ATTR_AttributeStruct != null && blessDB.ATTR_AttributeStruct.Count > 0)
            {
                foreach (var item in blessDB.ATTR_AttributeStruct)
                {
                    //加成属性和图标存起来
                    BlessIma[item.Key] = blessDB.blessIcon;
                    if (BlessAttrs.ContainsKey(item.Key))
                    {
                        BlessAttrs[item.Key] += item.Value;
                    }
                    else
                    {
                        BlessAttrs[item.Key] = item.Value;
                    }
                }
            }
        }

        public void ClearBless()
        {
            BlessAttrs.Clear();
            BlessIma.Clear();
        }

        private int BlessItemSort(DungeonBlessItem a, DungeonBlessItem b)
        {
            // Higher BlessQuality sorts first; among equal quality the checks below and the final
            // subtraction order items by ascending blesstype.
            if (a.BlessQuality > b.BlessQuality)
                return -1;
            if (a.BlessQuality < b.BlessQuality)
                return 1;

            if (a.DungeonBlessItemDB.blesstype <= 5 && b.DungeonBlessItemDB.blesstype > 5)
                return -1;

            if (a.DungeonBlessItemDB.blesstype > 5 && a.DungeonBlessItemDB.blesstype < 9 && b.DungeonBlessItemDB.blesstype >= 9)
                return -1;

            if (a.DungeonBlessItemDB.blesstype > 9 && a.DungeonBlessItemDB.blesstype == 9)
                return -1;
            
            return a.DungeonBlessItemDB.blesstype - b.DungeonBlessItemDB.blesstype;
        }

        /// <summary>
        /// 自动选择祝福  //优先级 同阵营>同英雄类型
        /// </summary>
        public int AutoBlessChoose(DungeonBlessItem[] blessItems)
        {
            DungeonBlessItem tempItem = null;
            // 9 splits the bless types: up to 5 match a hero's wuxing, 6 to 8 match a pair of
            // races, 9 matches any team, and above 9 match one race as race + 9.
            int typeValue = 9;
            // Sorting first means the first match found is the highest-quality one.
            blessItems.Sort(BlessItemSort);
            var team = ManagedSingleton<ActorData>.Ins.MainTeam;
            for (int i = 0; i < blessItems.Length; i++)
            {
                tempItem = blessItems[i];
                // A null entry ends the scan, so later slots are not considered.
                if (tempItem == null)
                    break;
                int blessType = tempItem.DungeonBlessItemDB.blesstype;
                if (blessType <= 5)//判断阵营
                {
                    foreach (var hero in team)//如果已上阵，筛选选择
                    {
                        if (hero != null && blessType == hero.db.wuxing)
                        {
                            return tempItem.BlessId;
                        }
                    }
                }
                else if (blessType > 5 && blessType < 9)//种族类型
                {
                    foreach (var hero in team)
                    {
                        if (hero != null)
                        {
                            // Warrior blesses match Warrior or Monster heroes, Monk blesses match
                            // Magic or Beast, Thief blesses match Shadow or God.
                            if ((blessType == (int)BlessType.BlessTypeWarrior && (hero.db.race == (int)HeroType.Warrior || hero.db.race == (int)HeroType.Monster)) ||
                                      (blessType == (int)BlessType.BlessTypeMonk && (hero.db.race == (int)HeroType.Magic || hero.db.race == (int)HeroType.Beast)) ||
                                      (blessType == (int)BlessType.BlessTypeThief && (hero.db.race == (int)HeroType.Shadow || hero.db.race == (int)HeroType.God)))
                            {
                                return tempItem.BlessId;
                            }
                        }
                    }
                }
                else if (blessType > typeValue)//单一种族类型
                {
                    foreach (var hero in team)
                    {
                        // E.g. blessType 11 matches a hero whose race is 2.
                        if (hero != null && blessType == hero.db.race + typeValue)
                        {
                            return tempItem.BlessId;
                        }
                    }
                }
                else if (blessType == typeValue)//全属性类型
                {
                    // The all-attribute type is taken as soon as it is reached, with no team
                    // check.
                    return tempItem.BlessId;
                }
            }
            //给与一个保命保底
            tempItem = blessItems[0];
            return tempItem.BlessId;
        }
    }
}
