/*
 * Keeps a client-side cache of gem items held in the bag, indexed by slot idx in a dictionary and
 * in arrival order in a list, plus a map from equipment type to hole index to inlaid gem. Paged
 * server data arrives through SetBagData, where page 1 resets the cache. Later changes come
 * through AddNewBagItemData, ChangeBagItemData, InlaySucc and SmelterSucc, and each of these
 * removes an entity from both dictionary and list when its count reaches zero. Smelter filter
 * choices for jie and quality are kept as bit masks and written to SettingData only by
 * SaveSetting, and only after a setter has changed them.
 */
using System;
using System.Collections.Generic;
using AOT;

using UnityEngine;
using Object = System.Object;
using Proto;
using Random = UnityEngine.Random;
using LitJson;

namespace HotUpdate.Play
{
    public class EquipGemData : DataSingleton<EquipGemData>
    {
        public override void Initialize()
        {
            base.Initialize();
        }

        public override void Clean()
        {
            base.Clean();
            // Only the inlay map and the selected position are reset here; itemDic and itemList
            // are cleared by SetBagData when page 1 arrives.
            equipGemDic.Clear();
            SelectEquipPos = -1;
        }

        /// <summary>
        /// Outer key is the equipment type and inner key is the hole index. InlaySucc and
        /// SetGemInfo create the inner dictionaries on first use.
        /// </summary>
        private Dictionary<int, Dictionary<int, ItemEntity>> equipGemDic = new Dictionary<int, Dictionary<int, ItemEntity>>();
        /// <summary>
        /// itemDic and itemList hold the same entity objects, keyed by slot idx and in arrival
        /// order. Every method that removes an entity removes it from both so the two stay in step.
        /// </summary>
        private Dictionary<int, ItemEntity> itemDic = new Dictionary<int, ItemEntity>();
        private List<ItemEntity> itemList = new List<ItemEntity>();
        /// <summary>
        /// Stays 999 until SetBagData gets a positive maxSize. GetBagData uses it for null padding
        /// and IsSmelterRemind uses it to count free slots.
        /// </summary>
        private int bagMaxSize = 999;
        public const int Gem_Hole_Max_Count = 6;
        private int essece;
        public int Essence
        {
            get { return essece; }
            set { essece = value; }
        }

        public int SelectEquipPos = -1;

        /// <summary>
        /// maxSize is applied before the null check, so the size still updates when a page carries
        /// no items. Idx and Item are parallel lists read at the same position. Page 1 clears the
        /// cache and later pages append, so pages must arrive in order.
        /// </summary>
        public void SetBagData(InventoryProto bagProto, int maxSize, int page, bool isLastPage)
        {
            if (maxSize > 0)
            {
                bagMaxSize = maxSize;
            }
            if (bagProto.Idx == null)
            {
                return;
            }

            if (page == 1)
            {
                itemDic.Clear();
                itemList.Clear();
            }

            ItemEntity entity;
            for (int i = 0, len = bagProto.Idx.Count; i < len; i++)
            {
                entity = new ItemEntity(bagProto.Item[i]);
                // Empty entities get no key and no list entry, so they take no bag slot.
                if (entity.isEmpty)
                {
                    continue;
                }
                entity.idx = bagProto.Idx[i];
                entity.stashType = StashType.Bag;
                
                // Dictionary.Add throws ArgumentException on a repeated idx, for example when the
                // same page is sent twice without a page-1 reset in between.
                itemDic.Add(bagProto.Idx[i], entity);
                itemList.Add(entity);
            }
        }

        public void AddNewBagItemData(int idx, ItemProto itemproto)
        {
            ItemEntity entity = new ItemEntity(itemproto);
            if (entity.isEmpty)
            {
                return;
            }
            entity.stashType = StashType.Bag;
            entity.idx = idx;

            // The indexer replaces any existing dictionary entry for idx, while the entity is
            // always appended to the end of the list.
            itemDic[idx] = entity;
            itemList.Add(entity);
        }

        /// <summary>
        /// count is the new absolute count, not a delta. Zero removes the entity from both
        /// collections, and an unknown idx is ignored.
        /// </summary>
        public void ChangeBagItemData(int idx, int count)
        {
            if (itemDic.TryGetValue(idx, out var entity))
            {
                if (count == 0)
                {
                    itemDic.Remove(idx);
                    itemList.Remove(entity);
                }
                else
                {
                    entity.count = count;
                }
            }
        }
        
        /// <summary>
        /// Returns the live list, so any change a caller makes to it changes the cache.
        /// </summary>
        public List<ItemEntity> GetAllEquipGemData()
        {
            return itemList;
        }

        public ItemEntity GetItemEntity(int idx)
        {
            itemDic.TryGetValue(idx, out var item);
            return item;
        }

        /// <summary>
        /// Returns a copy padded with nulls up to bagMaxSize to stand for empty slots. For example,
        /// 3 items and a max of 5 give [a, b, c, null, null]. If there are already more items than
        /// the max, nothing is added or cut.
        /// </summary>
        public List<ItemEntity> GetBagData()
        {
            List<ItemEntity> result = new List<ItemEntity>();
            result.AddRange(itemList);

            for (int i = result.Count; i < bagMaxSize; i++)
            {
                result.Add(null);
            }

            return result;
        }

        /// <summary>
        /// Reverses the digits, inserts a comma after every third one unless it is the last digit,
        /// then reverses back. For example, 1234567 becomes "7654321", then "765,432,1", then
        /// "1,234,567". For 123 the third digit is also the last, so no comma is added.
        /// </summary>
        public string AddComma(int count)
        {
            char[] ones = count.ToString().ToCharArray();
            List<char> oneList = new List<char>();
            for (int i = ones.Length - 1; i >= 0; i--)
            {
                oneList.Add(ones[i]);
            }

            List<char> newOneList = new List<char>();
            for (int i = 0, iMax = oneList.Count; i < iMax; i++)
            {
                newOneList.Add(oneList[i]);
                if ((i + 1) % 3 == 0 && i != oneList.Count - 1)
                {
                    newOneList.Add(',');
                }
            }

            newOneList.Reverse();

            return new string(newOneList.ToArray());
        }

        /// <summary>
        /// idx is the gem's bag slot. The hole receives the same entity object as the bag, and then
        /// that entity's count is decremented, removing it from the bag at zero. An idx not in the
        /// bag changes nothing.
        /// </summary>
        public void InlaySucc(int idx, int equipType, int holeIdx)
        {
            if (itemDic.TryGetValue(idx, out var item))
            {
                Dictionary<int, ItemEntity> eDic;
                if (!equipGemDic.TryGetValue(equipType, out eDic))
                {
                    eDic = new Dictionary<int, ItemEntity>();
                    equipGemDic.Add(equipType, eDic);
                }
                eDic[holeIdx] = item;

                item.count--;
                if (item.count <= 0)
                {
                    itemDic.Remove(item.idx);
                    itemList.Remove(item);
                }
            }
        }

        public int GetUnLockHoleCount(int equipType)
        {
            int level = GlobalModule.SelfData.level;
            int result = 0;
            return result;
        }

        public int GetLockHoleLevel(int equipType, int holeIdx)
        {
            int level = 1000;
            return level;
        }

        /// <summary>
        /// Returns the live hole map for the type, or null when nothing has been inlaid for it.
        /// </summary>
        public Dictionary<int, ItemEntity> GetEquipInfo(int equipType)
        {
            if (equipGemDic.TryGetValue(equipType, out var eDic))
            {
                return eDic;
            }

            return null;
        }

        /// <summary>
        /// Unlike InlaySucc, this writes the hole directly and leaves bag counts untouched.
        /// </summary>
        public void SetGemInfo(int equipType, int idx, ItemEntity gemItem)
        {
            Dictionary<int, ItemEntity> eDic;
            if (!equipGemDic.TryGetValue(equipType, out eDic))
            {
                eDic = new Dictionary<int, ItemEntity>();
                equipGemDic.Add(equipType, eDic);
            }

            eDic[idx] = gemItem;
        }

        public bool IsExchangeRemind()
        {
            return false;

        }

        private int GetSettingBagGemCount()
        {
            return 0;
        }

        /// <summary>
        /// True when five or fewer slots are free. For example, 994 items with a max of 999 leaves
        /// 5, which gives true.
        /// </summary>
        public bool IsSmelterRemind()
        {
            int emptyCount = bagMaxSize - itemList.Count;

            return emptyCount <= 5;
        }

        public bool IsEquipHoleRemid()
        {
            return false;
        }

        /// <summary>
        /// True only when GetSettingBagGemCount is positive, an item with config is worn at that
        /// type, and either no gems are mapped for the type or the unlocked hole count exceeds the
        /// number of filled holes.
        /// </summary>
        public bool IsEquipHoleRemid(int equipType)
        {
            if (GetSettingBagGemCount() <= 0)
            {
                return false;
            }
            ItemEntity item = ManagedSingleton<BagData>.Ins.GetEquipWearItemByIdx(equipType);
            if (item != null && item.itemBaseDB != null)
            {
                Dictionary<int, ItemEntity> eDic = GetEquipInfo(equipType);
                return eDic == null || GetUnLockHoleCount(equipType) > eDic.Count;
            }

            return false;
        }

        /// <summary>
        /// Expands each stack into repeated references to the same entity. For example, an entity
        /// with count 3 appears three times.
        /// </summary>
        public List<ItemEntity> GetSmelterList()
        {
            List<ItemEntity> result = new List<ItemEntity>();
            for (int i = 0, iMax = itemList.Count; i < iMax; i++)
            {
                for (int j = 0, jMax = (int)itemList[i].count; j < jMax; j++)
                {
                    result.Add(itemList[i]);
                }
            }
            return result;
        }

        /// <summary>
        /// Each key is a bag idx and each value is the amount consumed. Keys not found in the bag
        /// are skipped.
        /// </summary>
        public void SmelterSucc(Dictionary<int, int> removeGems)
        {
            foreach (var item in removeGems)
            {
                if (itemDic.TryGetValue(item.Key, out var itemInfo))
                {
                    itemInfo.count -= item.Value;
                    if (itemInfo.count <= 0)
                    {
                        itemDic.Remove(item.Key);
                        itemList.Remove(itemInfo);
                    }
                }
            }
        }

        /// <summary>
        /// selectJie holds jie n in bit n-1 and selectQua is also a bit mask. settingChanged marks
        /// that SaveSetting has something to write.
        /// </summary>
        private int selectJie;
        private int selectQua;
        private bool settingChanged;

        public void InitSmelterSetting()
        {
        }

        /// <summary>
        /// Jie 1 to 32 maps to bit jie-1. For example, jie 3 gives mask 4, and jie 32 uses the
        /// int's top bit.
        /// </summary>
        public void SetSelectJie(int jie, bool select)
        {
            if (jie < 1 || jie > 32)
            {
                AOT.LogUtil.LogError("指定品阶错误；品阶值为1~32");
                return;
            }
            if (select)
            {
                selectJie |= (1 << (jie - 1));
            }
            else
            {
                selectJie &= ~(1 << (jie - 1));
            }

            settingChanged = true;
        }

        public bool IsSelectJie(int jie)
        {
            if (jie < 1 || jie > 32)
            {
                AOT.LogUtil.LogError("指定品阶错误；品阶值为1~32");
                return false;
            }

            // The shift binds tighter than &, so this reads (selectJie >> (jie-1)) & 1.
            return (selectJie >> (jie - 1) & 1) > 0;
        }

        public bool IsSelectQua(int qua)
        {
            if (qua < 0 || qua >= 16)
            {
                AOT.LogUtil.LogError("指定的品质错误，品质值为0~15");
                return false;
            }

            return (selectQua >> (qua - 1) & 1) > 0;
        }

        public void SetSelectQua(int qua, bool select)
        {
            if (qua < 0 || qua >= 16)
            {
                AOT.LogUtil.LogError("指定的品质错误，品质值为0~15");
                return;
            }
            if (select)
            {
                selectQua |= (1 << (qua - 1));
            }
            else
            {
                selectQua &= ~(1 << (qua - 1));
            }

            settingChanged = true;
        }

        /// <summary>
        /// The flag is cleared first, then both masks are stored and persisted together. Nothing is
        /// written if no setter ran since the last save.
        /// </summary>
        public void SaveSetting()
        {
            if (settingChanged)
            {
                settingChanged = false;
                var data = ManagedSingleton<SettingData>.Ins;
                data.Set(SettingType.EquipSmlterJie, selectJie);
                data.Set(SettingType.EquipSmlterQua, selectQua);
                data.SaveSetting();
            }
        }
    }
}
