/*
 * Diamond dungeon data on top of MaterialDungeonInfo. The prize is the first currency entry of the
 * map row, and its amount grows linearly with level by the same formula as the card dungeon.
 */
using System.Collections.Generic;
using System.Linq;

namespace HotUpdate.Play
{
    /// <summary>
    /// 钻石副本数据载体
    /// </summary>
    public class DiamondDungeonInfo : MaterialDungeonInfo
    {
        public override void Set(MapBaseDB db, VipAttType vipType)
        {
            base.Set(db, vipType);
            prizeId = db.BasePRIZE_CurrencyStruct1.First().Key;
        }

        public override long GetPrizeNum(int level)
        {
            // E.g. base 50 and BasePrizeParam 10 give 50 at level 1 and 50 + 10 * 3 = 80 at level
            // 4.
            return db.BasePRIZE_CurrencyStruct1.First().Value + db.BasePrizeParam * (level - 1);
        }

        public override List<CommonItemData> GetPrize(int level)
        {
            List<CommonItemData> dataList = new List<CommonItemData>();
            // The list always holds exactly one entry, the currency prize for that level.
            dataList.Add(new CommonItemData(prizeId, GetPrizeNum(level)));
            return dataList;
        }
    }
}
