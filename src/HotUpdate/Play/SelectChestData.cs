/*
 * Keeps the id of every SelectChestDB row, loaded at Initialize. These ids identify selectable
 * chest items, the prize lists they offer, and the bag items that should open SelectChestWindow.
 * GetPrizeListByDb turns a row's item strings into CommonItemData entries, using player progress
 * for rows with staged pools. PopSelectChest gathers matching bag items into ChestList and opens
 * the window for the first one, either as an enter-game trigger or through the window queue.
 * CurSelectData is set by callers and read by GetCurPrizePool.
 */
using System.Collections.Generic;
using AOT;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class SelectChestData : DataSingleton<SelectChestData>
    {
        /// <summary>
        /// Filled by InitData and emptied by Clean. Until Initialize runs, every id check fails.
        /// </summary>
        private List<int> idList = new List<int>();
        public List<ItemEntity> ChestList { get; private set; } = new List<ItemEntity>();
        public ItemEntity CurSelectData { get; set; }

        public override void Initialize()
        {
            base.Initialize();
            InitData();
        }

        public override void Clean()
        {
            base.Clean();
            idList.Clear();
            ChestList.Clear();
        }

        /// <summary>
        /// 根据配表数据得到奖池数据
        /// </summary>
        public List<CommonItemData> GetPrizeListByDb(SelectChestDB db)
        {
            // Every early exit returns this empty list, so callers never get null from this
            // method.
            List<CommonItemData> list = new List<CommonItemData>();

            if (db == null)
            {
                return list;
            }

            if (!idList.Contains(db.id))
            {
                LogUtil.LogError(db.name + "不是自选礼包表中的物品");
                return list;
            }

            if (db.item == null)
            {
                LogUtil.LogError("自选礼包数据为空 id= " + db.id);
                return list;
            }

            CommonItemData itemData;
            // A single entry is a '_'-separated list of '='-separated fields: field 1 is the item
            // id, field 2 the count, and field 0 is not read. Example: "0=1001=5_0=1002=10" gives
            // item 1001 ×5 and item 1002 ×10. Empty segments, such as one after a trailing '_',
            // are skipped.
            if (db.item.Length == 1)
            {
                var strs = db.item[0].Split('_');
                foreach (var str in strs)
                {
                    if (string.IsNullOrEmpty(str))
                    {
                        continue;
                    }

                    var single = str.ToIntArr('=');
                    itemData = new CommonItemData()
                    {
                        Id = single[1],
                        BigNum = new BigInt(single[2]),
                    };
                    list.Add(itemData);
                }
            }
            else
            {
                /*获得关卡阶段的数据*/
                for (int i = db.item.Length - 1; i >= 0; i--)
                {
                    // Each entry reads "type=stage$items". Entries are checked from last to first,
                    // and the first one whose stage requirement is met returns its items. Example:
                    // entries [1=0$A, 1=5$B] give B at awaken stage 7 and A at stage 3. Type 1
                    // checks AwakenData.Stage and type 2 checks MeridianData.Stage; other types,
                    // or no match, fall through to an empty list.
                    string[] da = db.item[i].Split('$');
                    if (!string.IsNullOrEmpty(da[0]))
                    {
                        string[] ds = da[0].Split('=');
                        if (ds[0].ToInt() == 1)
                        {
                            if (ManagedSingleton<AwakenData>.Ins.Stage >= ds[1].ToInt())
                            {
                                var awakenData = da[1].Split('_');
                                foreach (var str in awakenData)
                                {
                                    if (string.IsNullOrEmpty(str))
                                    {
                                        continue;
                                    }

                                    var single = str.ToIntArr('=');
                                    itemData = new CommonItemData()
                                    {
                                        Id = single[1],
                                        BigNum = new BigInt(single[2]),
                                    };
                                    list.Add(itemData);
                                }

                                return list;
                            }
                        }
                        else if (ds[0].ToInt() == 2)
                        {
                            if (ManagedSingleton<MeridianData>.Ins.Stage >= ds[1].ToInt())
                            {
                                var meridianData = da[1].Split('_');
                                foreach (var str in meridianData)
                                {
                                    if (string.IsNullOrEmpty(str))
                                    {
                                        continue;
                                    }

                                    var single = str.ToIntArr('=');
                                    itemData = new CommonItemData()
                                    {
                                        Id = single[1],
                                        BigNum = new BigInt(single[2]),
                                    };
                                    list.Add(itemData);
                                }

                                return list;
                            }
                        }
                    }
                }
            }

            return list;
        }

        public List<CommonItemData> GetCurPrizePool()
        {
            if (CurSelectData == null)
            {
                return null;
            }

            // Returns null only when nothing is selected. A selection whose base row is not a
            // SelectChestDB reaches GetPrizeListByDb as null and yields an empty list.
            return GetPrizeListByDb(CurSelectData.itemBaseDB as SelectChestDB);
        }

        public void PopSelectChest(bool isEnterGame = false)
        {
            // Does nothing while the window is already open, so repeated calls cannot stack
            // windows.
            if (WindowManager.Ins.IsShowed<SelectChestWindow>())
            {
                return;
            }

            ChestList.Clear();

            foreach (var id in idList)
            {
                var chestList = ManagedSingleton<BagData>.Ins.GetBagItemList(id);
                ChestList.AddRange(chestList);
            }

            if (ChestList.Count <= 0)
            {
                return;
            }

            // At least one gathered item must have a positive count before anything opens.
            bool isShow = false;
            foreach (var item in ChestList)
            {
                if (item.count > 0)
                {
                    isShow = true;
                    break;
                }
            }

            if (!isShow)
            {
                return;
            }

            // The window opens on the first gathered item's idx. It is read before the deferred
            // lambdas run, so later changes to ChestList do not change it.
            int itemIdx = ChestList[0].idx;
            if (isEnterGame)
            {
                // At game entry the open is registered as an enter-game trigger. Otherwise it goes
                // through QueueWindowModule.
                GameStateModule.Ins.AddEnterGameTriggerLogic(EnterGameTriggerLogicType.SelectChest, () => { WindowManager.Ins.Open<SelectChestWindow>(UIRootType.PopUI, itemIdx); });
            }
            else
            {
                QueueWindowModule.Ins.OpenWindowByQueue<SelectChestWindow>(() =>
                    WindowManager.Ins.Open<SelectChestWindow>(UIRootType.PopUI, itemIdx));
            }
        }


        /// <summary>
        /// Item ids and SelectChestDB ids are the same numbers. PopSelectChest relies on this too
        /// when it looks up bag items by these ids.
        /// </summary>
        public bool CheckIsChest(int itemId)
        {
            if (idList.Contains(itemId))
            {
                return true;
            }

            return false;
        }

        private void InitData()
        {
            var data = DB.GetAll<SelectChestDB>();
            // Appends without clearing. Only Clean empties idList.
            foreach (var db in data.Values)
            {
                idList.Add(db.id);
            }
        }
    }
}
