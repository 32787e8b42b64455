/*
 * Miscellaneous helpers for scene units, reward strings and prize or cost messages. One resolves a
 * unit's asset id from its kind-specific data. Two parse reward strings into an item id and count,
 * reporting failure with false and both outputs set to -1 instead of throwing. The prize and cost
 * converters turn protocol messages into CommonItemData lists, either building a new list or
 * merging into an existing one by Id.
 */
using System;
using System.Collections.Generic;

namespace HotUpdate.Play
{
    /// <summary>
    /// 通用系统工具类，不便于放入其他地方的工具代码
    /// </summary>
    public static class CommonUtil
    {
        /// <summary>
        /// 获取不同类型对象的资源id
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        public static int GetAssetId(UnitBase unit)
        {
            // UIUnit and UnitPoser carry their own Asset; other units fall through to their Data.
            if (unit is UIUnit)
            {
                return (unit as UIUnit).Asset;
            }
            
            if (unit is UnitPoser)
            {
                return (unit as UnitPoser).Asset;
            }

            // -1 is returned when there is no data, the type is not handled, or the config row is
            // missing.
            int asset = -1;
            var data = unit.Data;
            if (data != null)
            {
                if (data.Type == UnitType.MONSTER)
                {
                    if ((data as MonsterData).Db != null)
                    {
                        asset = (data as MonsterData).Db.asset;
                    }
                }
                else if (data.Type == UnitType.PET)
                {
                    if ((data as PetData).Db != null)
                    {
                        asset = (data as PetData).Db.model;
                    }
                }
                else if (data.Type == UnitType.GOD_PROTECT)
                {
                    if ((data as GodProtectData).Db != null)
                    {
                        asset = (data as GodProtectData).Db.model;
                    }
                }
                else if (data.Type == UnitType.HERO || data.Type == UnitType.ROBOT || data.IsSelf)
                {
                    // This branch also takes any unit whose data IsSelf, whatever its Type, unless
                    // an earlier branch matched first; the data is cast to HeroData.
                    asset = (data as HeroData).asset;
                }
                else if (data.Type == UnitType.NPC)
                {
                    if ((data as NpcData).Db != null)
                    {
                        asset = (data as NpcData).Db.asset;
                    }
                }
                else if (data.Type == UnitType.ESCORT)
                {
                    asset = (data as EscortData).asset;
                }
                else if (data.Type == UnitType.BOX)
                {
                    if ((data as BoxData).Db != null)
                    {
                        asset = (data as BoxData).Db.asset;
                    }
                }
                else if (data.Type == UnitType.COLLECTION)
                {
                    if ((data as CollectionData).Db != null)
                    {
                        asset = (data as CollectionData).Db.asset;
                    }
                }
            }

            return asset;
        }

        /// <summary>
        /// type_itemId_count_num，如coin_200200_count_3000，解析出该字符串的道具id和count
        /// </summary>
        /// <param name="str"></param>
        /// <param name="id"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static bool GetPrizeIdAndCount(string str, out int id, out int count)
        {
            if (string.IsNullOrEmpty(str))
            {
                id = -1;
                count = -1;
                return false;
            }

            try
            {
                // Splits on both underscore and equals and takes fields 1 and 3, so "a_5_b_7" or
                // "a=5=b=7" gives id 5 and count 7. Too few fields or a non-number is caught and
                // returned as false.
                var strArr = str.Split('_', '=');
                id = int.Parse(strArr[1]);
                count = int.Parse(strArr[3]);
                return true;
            }
            catch
            {
                id = -1;
                count = -1;
                return false;
            }
        }

        /// <summary>
        /// 解析值为itemId=count的字符串
        /// </summary>
        /// <param name="str"></param>
        /// <param name="id"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static bool GetPrizeIdAndCount2(string str, out int id, out int count)
        {
            if (string.IsNullOrEmpty(str))
            {
                id = -1;
                count = -1;
                return false;
            }

            try
            {
                // Fields 0 and 1 give id and count, so "1001=5" gives 1001 and 5, and any further
                // fields are ignored.
                var strArr = str.Split('=');
                id = int.Parse(strArr[0]);
                count = int.Parse(strArr[1]);
                return true;
            }
            catch
            {
                id = -1;
                count = -1;
                return false;
            }
        }

        public static List<CommonItemData> GetPrizeItemData(Proto.PrizeProto prizeProto, bool isReceived = false)
        {
            List<CommonItemData> list = new List<CommonItemData>();
            // A null proto returns null, not an empty list.
            if (prizeProto == null) return null;
            if ( prizeProto.Exp > 0)
            {
                // Exp is listed first under id 22 and always with isReceived false; then come
                // items, then type/value pairs. Nothing is merged, so a repeated id appears more
                // than once.
                list.Add(new CommonItemData(22, prizeProto.Exp, false));
            }

            foreach (var item in prizeProto.Item)
            {
                list.Add(new CommonItemData(item.Id, item.Count, isReceived));
            }

            for (int i = 0; i < prizeProto.Type.Count; i++)
            {
                list.Add(new CommonItemData(prizeProto.Type[i], prizeProto.Value[i], isReceived));
            }

            return list;
        }

        public static List<CommonItemData> GetPrizeItemData(Proto.CostProto costProto, bool isReceived = false)
        {
            List<CommonItemData> list = new List<CommonItemData>();
            // The cost message has no exp part and no null check; items come before type/value
            // pairs.
            foreach (var item in costProto.Item)
            {
                list.Add(new CommonItemData(item.Id, item.Count, isReceived));
            }

            for (int i = 0; i < costProto.Type.Count; i++)
            {
                list.Add(new CommonItemData(costProto.Type[i], costProto.Value[i], isReceived));
            }

            return list;
        }

        /// <summary>
        /// 将prize信息数据转换到一个列表中（CommonItemData中）
        /// </summary>
        /// <param name="itemData"></param>
        /// <param name="prizeProto"></param>
        /// <returns></returns>
        public static List<CommonItemData> GetPrizeItemData(List<CommonItemData> itemData, Proto.PrizeProto prizeProto)
        {
            // Merges into itemData in place and returns the same list. An entry with the same Id
            // gets the amount added, otherwise a new entry is appended with isReceived false. Exp
            // and type values add to LongNum, while item counts add to IntNum.
            if (prizeProto.Exp > 0)
            {
                CommonItemData itemCoin = itemData.Find(x => x.Id == 22);
                if (itemCoin != null)
                {
                    itemCoin.LongNum += prizeProto.Exp;
                }
                else
                {
                    itemData.Add(new CommonItemData(22, prizeProto.Exp, false));
                }
            }

            foreach (var item in prizeProto.Item)
            {
                CommonItemData id = itemData.Find(x => x.Id == item.Id);
                if (id != null)
                {
                    id.IntNum += item.Count;
                }
                else
                {
                    itemData.Add(new CommonItemData(item.Id, item.Count, false));
                }
            }

            for (int i = 0; i < prizeProto.Type.Count; i++)
            {
                CommonItemData id = itemData.Find(x => x.Id == prizeProto.Type[i]);
                if (id != null)
                {
                    id.LongNum += prizeProto.Value[i];
                }
                else
                {
                    itemData.Add(new CommonItemData(prizeProto.Type[i], prizeProto.Value[i], false));
                }
            }


            return itemData;
        }

        public static List<CommonItemData> GetPrizeItemData(List<CommonItemData> itemData, Proto.PrizeProto prizeProto,
            bool isReceived)
        {
            // Same merge as the overload above, except that new entries take the isReceived
            // argument. Existing entries keep their own flag.
            if ( prizeProto.Exp > 0)
            {
                CommonItemData itemCoin = itemData.Find(x => x.Id == 22);
                if (itemCoin != null)
                {
                    itemCoin.LongNum += prizeProto.Exp;
                }
                else
                {
                    itemData.Add(new CommonItemData(22, prizeProto.Exp, isReceived));
                }
            }

            foreach (var item in prizeProto.Item)
            {
                CommonItemData id = itemData.Find(x => x.Id == item.Id);
                if (id != null)
                {
                    id.IntNum += item.Count;
                }
                else
                {
                    itemData.Add(new CommonItemData(item.Id, item.Count, isReceived));
                }
            }

            for (int i = 0; i < prizeProto.Type.Count; i++)
            {
                CommonItemData id = itemData.Find(x => x.Id == prizeProto.Type[i]);
                if (id != null)
                {
                    id.LongNum += prizeProto.Value[i];
                }
                else
                {
                    itemData.Add(new CommonItemData(prizeProto.Type[i], prizeProto.Value[i], isReceived));
                }
            }


            return itemData;
        }
    }
}
