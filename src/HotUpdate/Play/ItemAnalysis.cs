/*
 * Turns item descriptor strings, cost table rows and reward rows into lists of ItemEntity objects.
 * A single descriptor is a '_'-separated list of key=value pairs, and the keys are the fields
 * declared below. GetItemsByItemString parses it into one entity. The array overload keeps only
 * entities with base data. GetItemsByItem reads a PRIZE_item string array and the PRIZE_ currency
 * properties by reflection and merges both results. Cost rows and plain "id=count" strings skip
 * the keyed format and build entities directly from integer pairs.
 */
using AOT;
using System;
using System.Collections.Generic;

namespace HotUpdate.Play
{
    public class ItemAnalysis : Singleton<ItemAnalysis>
    {
        /// <summary>
        /// Descriptor keys matched exactly against the text left of '=' in each '_'-separated part.
        /// </summary>
        private string id = "id";
        private string count = "数量";
        private string bound = "绑定";
        private string equipMulti = "装备极品属性";
        private string fashionMulti = "时装附加属性";

        public ItemEntity GetItemsByItemString(string itemStr)
        {
            if (string.IsNullOrEmpty(itemStr))
                return null;
            // Dictionary.Add throws if the same key appears twice in one descriptor.
            Dictionary<string, string> keyValuePairs = new Dictionary<string, string>();
            ItemEntity item = new ItemEntity();
            var kvstrs = itemStr.ToStringList('_');
            for (int i = 0, len = kvstrs.Count; i < len; i++)
            {
                var kv = kvstrs[i].ToStringList('=');
                keyValuePairs.Add(kv[0], kv[1]);
            }

            if (keyValuePairs.TryGetValue(id, out var idStr))
            {
                item.itemId = idStr.ToInt();
                if (ManagedSingleton<BagData>.Ins.GetItemBaseDB(item.itemId) != null)
                {
                    // An item with base data is rebuilt from its id with count 0 and marked bound.
                    // The count and bound keys are read only after this step, so they still apply
                    // to the rebuilt entity.
                    item = new ItemEntity(item.itemId, 0);
                    item.Bound = true;
                }
                else
                {
                    item.itemType = ItemType.CommonItem;
                }
            }

            // Skipped when no id key is present, in which case the entity keeps its
            // default-constructed values. For example, id=1001 together with a count of 5 gives
            // item 1001 with count 5.
            if (keyValuePairs.TryGetValue(this.count, out var countStr))
            {
                item.count = countStr.ToInt();
            }

            // Only the exact value "1" sets Bound; any other value clears the true set above.
            if (keyValuePairs.TryGetValue(bound, out var boundstr))
            {
                item.Bound = boundstr == "1";
            }

            if (keyValuePairs.TryGetValue(equipMulti, out var multistr))
            {
                Dictionary<int, int> custordic = multistr.ToDictIntInt();
                item.customParam = custordic;
            }

            // If both multi-attribute keys are present, this assignment runs last, so the fashion
            // dictionary is what customParam holds.
            if (keyValuePairs.TryGetValue(fashionMulti, out var fashionmultistr))
            {
                Dictionary<int, int> fashioncustordic = fashionmultistr.ToDictIntInt();
                item.customParam = fashioncustordic;
            }

            return item;
        }

        /// <summary>
        /// Skips empty strings and any entity whose itemBaseDB is null.
        /// </summary>
        public List<ItemEntity> GetItemsByItemString(string[] itemsStr)
        {
            List<ItemEntity> itemList = new List<ItemEntity>();
            for (int i = 0, len = itemsStr.Length; i < len; i++)
            {
                if (!string.IsNullOrEmpty(itemsStr[i]))
                {
                    var item = GetItemsByItemString(itemsStr[i]);
                    if (item != null && item.itemBaseDB != null)
                    {
                        itemList.Add(item);
                    }
                }
            }

            return itemList;
        }


        /// <summary>
        /// Each entry must hold at least an id and a count separated by '='. Unlike the array
        /// overloads, empty entries are not skipped.
        /// </summary>
        public List<ItemEntity> GetItemByString(string items)
        {
            List<ItemEntity> itemList = new List<ItemEntity>();
            List<string> itemStrs = items.ToStringList();
            for (int i = 0, len = itemStrs.Count; i < len; i++)
            {
                var itemInfo = itemStrs[i].ToIntList('=');
                ItemEntity entity = new ItemEntity(itemInfo[0], itemInfo[1]);
                itemList.Add(entity);
            }

            return itemList;
        }

        public List<ItemEntity> GetItemsByStringArray(string[] strs)
        {
            List<ItemEntity> itemList = new List<ItemEntity>();
            for (int i = 0, len = strs.Length; i < len; i++)
            {
                if (!string.IsNullOrEmpty(strs[i]))
                {
                    var item = strs[i].ToIntList('=');
                    itemList.Add(new ItemEntity(item[0], item[1]));
                }
            }

            return itemList;
        }


        /// <summary>
        /// Scales every amount by count. For example, an item entry "2001=3" with count 2 gives 6,
        /// and gold 100 gives 200 of GoldBound. An unknown cost id yields an empty list.
        /// </summary>
        public List<ItemEntity> GetItemsByCostId(int id, int count = 1)
        {
            List<ItemEntity> itemList = new List<ItemEntity>();
            CostDB costDB = DB.Get<CostDB>(id);
            if (costDB != null)
            {
                for (int i = 0, len = costDB.item.Length; i < len; i++)
                {
                    if (!string.IsNullOrEmpty(costDB.item[i]))
                    {
                        var item = costDB.item[i].ToIntList('=');
                        itemList.Add(new ItemEntity(item[0], item[1] * count));
                    }
                }


                if (costDB.gold > 0)
                {
                    ItemEntity goldItem = new ItemEntity(CurrencyType.GoldBound);
                    goldItem.count = costDB.gold * count;
                    itemList.Add(goldItem);
                }

                if (costDB.silver > 0)
                {
                    ItemEntity silveritem = new ItemEntity(CurrencyType.Silver);
                    silveritem.count = costDB.silver * count;
                    itemList.Add(silveritem);
                }
            }

            return itemList;
        }

        /// <summary>
        /// A missing property makes GetProperty return null, the ?. yields null, and
        /// Convert.ToInt32(null) gives 0.
        /// </summary>
        DbRewardItem GetRewardInfo<T>(T obj)
        {
            Type typeInfo = typeof(T);
            return new DbRewardItem
            {
                silver = Convert.ToInt32(typeInfo.GetProperty("PRIZE_silver")?.GetValue(obj)),
                gold_bound = Convert.ToInt32(typeInfo.GetProperty("PRIZE_gold_bound")?.GetValue(obj)),
                exp = Convert.ToInt32(typeInfo.GetProperty("PRIZE_exp")?.GetValue(obj)),
            };
        }

        /// <summary>
        /// Only positive amounts produce entries. gold_bound is emitted as CurrencyType.Gold.
        /// </summary>
        public List<ItemEntity> GetCommondDbRewardItem<T>(T obj)
        {
            List<ItemEntity> itemList = new List<ItemEntity>();
            DbRewardItem rewardinfo = GetRewardInfo(obj);
            if (rewardinfo.silver > 0)
            {
                ItemEntity silveritem = new ItemEntity(CurrencyType.Silver);
                silveritem.count = rewardinfo.silver;
                itemList.Add(silveritem);
            }

            if (rewardinfo.gold_bound > 0)
            {
                ItemEntity dbitem = new ItemEntity(CurrencyType.Gold);
                dbitem.count = rewardinfo.gold_bound;
                itemList.Add(dbitem);
            }

            if (rewardinfo.exp > 0)
            {
                ItemEntity dbitem = new ItemEntity(CurrencyType.Exp);
                dbitem.count = rewardinfo.exp;
                itemList.Add(dbitem);
            }

            return itemList;
        }

        public List<ItemEntity> GetItemsByItem<T>(T obj)
        {
            Type typeInfo = typeof(T);
            //物品
            var prizeItems = typeInfo.GetProperty("PRIZE_item")?.GetValue(obj) as string[];
            // A missing PRIZE_item property, or one that is not a string array, falls back to an
            // empty list so the currency rewards are still added.
            var dbitem = prizeItems != null ? GetItemsByItemString(prizeItems) : new List<ItemEntity>();

            dbitem.AddRange(GetCommondDbRewardItem(obj));

            return dbitem;
        }
    }

    public class DbRewardItem
    {
        public int silver { get; set; }
        public int gold_bound { get; set; }
        public int exp { get; set; }
    }
}
