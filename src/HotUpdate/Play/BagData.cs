using AOT;
using Cysharp.Threading.Tasks;
using Google.Protobuf.Collections;
using HotUpdate.Event;
using Proto;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// Each storage area keys its ItemEntity objects by slot index, and several also keep a list
    /// holding the same objects for ordered access. Code that adds or removes an entry in one of
    /// them has to do the same in the other.
    /// </summary>
    public class BagData : DataSingleton<BagData>
    {
        private readonly Dictionary<int, BigInt> valuesDic = new Dictionary<int, BigInt>();    //专用道具
        /// <summary>
        /// Totals per itemId come from the general bag, the equipment bag and the stone bag. Cards,
        /// weapon spirits, depots and worn equipment add nothing here, and putting a stone or an
        /// equipment piece on subtracts one. Entries are never removed, so an id can stay at 0.
        /// </summary>
        private Dictionary<int, long> itemCountDic = new Dictionary<int, long>();     // 道具总数
        private Dictionary<int, ItemEntity> itemDic = new Dictionary<int, ItemEntity>();      // 道具背包
        private Dictionary<int, ItemEntity> depotDic = new Dictionary<int, ItemEntity>();     // 道具仓库
        /// <summary>
        /// Holds the same objects as depotDic, in the order the pages delivered them.
        /// </summary>
        private List<ItemEntity> depotList = new List<ItemEntity>();
        private Dictionary<int, ItemEntity> shareDepotDic = new Dictionary<int, ItemEntity>();    // 共享仓库
        private List<ItemEntity> shareDepotList = new List<ItemEntity>();
        private Dictionary<int, ItemEntity> equipDic = new Dictionary<int, ItemEntity>();        // 装备背包
        /// <summary>
        /// Holds both equipment-bag entries and the worn entries that SetEquipWearData appends. For
        /// that reason, the put-on and take-off methods can move items between equipDic and
        /// equipWearDic without touching this list.
        /// </summary>
        private List<ItemEntity> equipList = new List<ItemEntity>();
        private Dictionary<int, ItemEntity> equipWearDic = new Dictionary<int, ItemEntity>();    // 已穿戴素材
        private Dictionary<int, ItemEntity> stoneDic = new Dictionary<int, ItemEntity>();        // 已穿戴灵石
        private List<ItemEntity> stoneList = new List<ItemEntity>();
        /// <summary>
        /// Public, so it is filled elsewhere; Clean empties it.
        /// </summary>
        public List<int> tempLocks = new List<int>();                                            // 临时锁格子数据
        /// <summary>
        /// Loaded on first use from every ItemUseLimitDB row. It is shared by GetUseValue,
        /// GetUseValueLimit and GetUseMaxCount, and Clean does not reset it.
        /// </summary>
        private List<ItemUseLimitDB> itemUseValues;
        /// <summary>
        /// Amount already used today, keyed by ItemUseLimitDB id rather than by item id.
        /// </summary>
        private Dictionary<int, int> itemUseValuesDic = new Dictionary<int, int>();


        /// <summary>
        /// Built on the first read of ItemShowDic and kept afterwards; Clean does not reset it.
        /// </summary>
        private Dictionary<int, List<ItemBaseDB>> itemShowDic;

        public int EquipMaxCount { get; private set; }
        /// <summary>
        /// Counts StarLoop ticks. When it reaches MaxTime, the bag red dot is refreshed and the
        /// count restarts at 0.
        /// </summary>
        private int AddTime;
        private int MaxTime = 30;
        private int soltCountPromptFull = -1;


        #region 通行证数据
        public int QHTotalLevelId;

        public int WashTotalStarId;
        #endregion

        #region 洗练数据

        #endregion

        /// <summary>
        /// Counts the equipment bag only; worn pieces are in equipWearDic.
        /// </summary>
        public int EquipCount => equipDic.Count;
        public Dictionary<int, List<ItemBaseDB>> ItemShowDic
        {
            get
            {
                // The grouping is built lazily from config tables on the first access.
                if (itemShowDic == null)
                    ValidateItemShowDic();

                return itemShowDic;
            }
        }
        public List<ItemEntity> EquipList => equipList;
        public Dictionary<int, ItemEntity> EquipWearDic => equipWearDic;
        void ValidateItemShowDic()
        {
            // Each call adds one table's rows to the same dictionary, so a label's list holds rows
            // from several tables, in the order of these calls.
            itemShowDic = new Dictionary<int, List<ItemBaseDB>>();
            SetItemShowDic<CurrencyDB>();
            SetItemShowDic<ComitemDB>();
            SetItemShowDic<CardDB>();
            SetItemShowDic<CallItemDB>();
            SetItemShowDic<IdleItemDB>();
            SetItemShowDic<PrizeItemDB>();
            SetItemShowDic<SelectChestDB>();
        }
        /// <summary>
        /// Rows with a label outside 0..2 are skipped. Within each table, rows are appended in the
        /// enumeration order of DB.GetAll&lt;T&gt;().Values.
        /// </summary>
        void SetItemShowDic<T>() where T : ItemBaseDB, new()
        {
            var items = DB.GetAll<T>().Values;

            foreach (var item in items)
            {
                if (item.label > 2 || item.label < 0) { continue; }

                List<ItemBaseDB> dbs = null;
                if (!itemShowDic.TryGetValue(item.label, out dbs))
                {
                    dbs = new List<ItemBaseDB>();
                    itemShowDic.Add(item.label, dbs);
                }

                dbs.Add(item as ItemBaseDB);
            }
        }

        public ItemBaseDB useDb { get; set; }

        // -----------------------新背包存储及方法-------------------------
        #region 背包，数量，仓库，装备数
        public int GetItemDicCount()
        {
            return itemDic.Count;
        }

        public int GetDepotDicCount()
        {
            return depotDic.Count;
        }

        public int GetShareDepotDicCount()
        {
            return shareDepotDic.Count;
        }

        /// <summary>
        /// Returns the number of worn pieces (equipWearDic), not the size of the equipment bag.
        /// </summary>
        public int GetEquipDicCount()
        {
            return equipWearDic.Count;
        }

        /// <summary>
        /// bagSoltCount is the sum of Size over the bag pages received. bagSoltMaxCount is the
        /// positive maxSize given with page 1.
        /// </summary>
        int bagSoltCount = 0;
        int bagSoltMaxCount = 0;

        public int GetBagSoltCount => bagSoltCount;
        public int GetBagSoltMaxCount => bagSoltMaxCount;
        /// <summary>
        /// Example: 40 open slots holding 35 entries leave 5 free, and a maximum of 100 leaves 60
        /// more that can be opened.
        /// </summary>
        public int GetBagLessCount => bagSoltCount - itemDic.Count;           // 背包可放入的
        public int GetBagMaxOpenCount => bagSoltMaxCount - bagSoltCount;      // 背包可增加

        /// <summary>
        /// Depot counters follow the same rules as the bag, fed by SetDepotData with BagType.depot.
        /// </summary>
        int depotSoltCount { get; set; }
        public int GetDepotSoltCount => depotSoltCount;
        int depotSoltMaxCount { get; set; }
        public int GetDepotSoltMaxCount => depotSoltMaxCount;
        public int GetDepotLessCount => depotSoltCount - depotDic.Count;           // 仓库可放入的
        public int GetDepotMaxOpenCount => depotSoltMaxCount - depotSoltCount;      // 仓库可增加

        /// <summary>
        /// Shared-depot counters, fed by SetDepotData with BagType.shareDepot.
        /// </summary>
        int shareDepotSoltCount { get; set; }
        public int GetShareDepotSoltCount => shareDepotSoltCount;
        int shareDepotSoltMaxCount { get; set; }
        public int GetShareDepotSoltMaxCount => shareDepotSoltMaxCount;
        public int GetShareDepotLessCount => shareDepotSoltCount - shareDepotDic.Count;           // 仓库可放入的
        public int GetShareMaxOpenCount => shareDepotSoltMaxCount - shareDepotSoltCount;      // 仓库可增加

        #endregion
        #region 数据初始化及刷新记录数据机翻译
        /// <summary> 
        /// 开始数据实例化/还原
        /// </summary> 
        public override void Initialize()
        {
            // The red-dot node is created before the refresh timer starts, so the first StarLoop
            // refresh finds a node to update.
            base.Initialize();
            InitHD();
            InitHdWatch();
        }
        /// <summary> 
        /// 角色数据清除
        /// </summary> 
        public override void Clean()
        {
            // Resets slot counters and maxima, then empties the collections listed here before
            // base.Clean. ItemShowDic and the itemUseValues cache are left intact, because both
            // come from config tables.
            bagSoltCount = 0;
            bagSoltMaxCount = 0;
            depotSoltCount = 0;
            depotSoltMaxCount = 0;
            shareDepotSoltMaxCount = 0;
            CardMaxCount = 0;
            EquipMaxCount = 0;
            WeaponSpiritMaxCount = 0;
            valuesDic.Clear();          //专用道具
            itemDic.Clear();
            itemCountDic.Clear();
            depotDic.Clear();
            depotList.Clear();
            shareDepotDic.Clear();
            shareDepotList.Clear();
            equipWearDic.Clear();
            equipList.Clear();
            tempLocks.Clear();
            itemUseValuesDic.Clear();
            weaponSpiritDic.Clear();
            weaponSpiritList.Clear();
            cardDic.Clear();
            cardList.Clear();
            useDb = null;
            base.Clean();
        }

        // 设置背包数据
        public void SetBagData(InventoryProto bagProto, int maxSize, int page, bool isLastPage)
        {
            // A proto with no Idx list is ignored entirely, including its page number and maxSize.
            if (bagProto.Idx == null) return;

            // Page 1 starts a fresh load: it resets the bag, the totals and the open-slot count.
            // Clearing itemCountDic also discards totals added by the equipment and stone bags.
            if (page == 1)
            {
                // A maxSize of 0 or less keeps the previous maximum.
                if (maxSize > 0) bagSoltMaxCount = maxSize;
                itemDic.Clear();
                itemCountDic.Clear();
                bagSoltCount = 0;
            }
            // Slot counts add up over the pages. Example: pages with Size 30 and 20 give
            // bagSoltCount 50.
            bagSoltCount += bagProto.Size;
            ItemEntity item;

            // Idx and Item are parallel: Item[k] belongs in slot Idx[k]. Empty protos leave their
            // slot out of itemDic. A slot index repeated across pages makes Dictionary.Add throw.
            for (int k = 0; k < bagProto.Idx.Count; k++)
            {
                item = new ItemEntity(bagProto.Item[k]);
                if (!item.isEmpty)
                {
                    item.idx = bagProto.Idx[k];
                    item.stashType = StashType.Bag;
                    itemDic.Add(bagProto.Idx[k], item);
                    UpdateItemCount(item.itemId, item.count);
                    CheckStoreMax(item);    //检查道具是否满
                }
            }

            // View_BagInited is raised only once the last page is in, and it refreshes the bag
            // red-dot node registered in InitHD.
            if (isLastPage)
            {
                InformBag();

                EventModule.Ins.TriggerEvent(EventId.View_BagInited);
            }
        }

        public void SetEquipData(InventoryProto bagProto, int maxSize, int page, bool isLastPage)
        {
            if (bagProto.Idx == null) return;

            // Page 1 first subtracts the old equipment totals and removes those entries from
            // equipList, then clears equipDic. Worn entries stay in equipList.
            if (page == 1)
            {
                if (maxSize > 0) EquipMaxCount = maxSize;
                foreach (var old in equipDic.Values)
                {
                    equipList.Remove(old);
                    // The ContainsKey guard matters because, for an id with no entry,
                    // UpdateItemCount would store a negative total. That case arises when
                    // SetBagData has already cleared itemCountDic.
                    if (itemCountDic.ContainsKey(old.itemId)) UpdateItemCount(old.itemId, -old.count);
                }
                equipDic.Clear();
            }
            ItemEntity item;

            for (int k = 0; k < bagProto.Idx.Count; k++)
            {
                item = new ItemEntity(bagProto.Item[k]);
                if (!item.isEmpty)
                {
                    item.idx = bagProto.Idx[k];
                    item.stashType = StashType.Bag;
                    // Unlike the general bag, no open-slot counter is kept here; only
                    // EquipMaxCount, from maxSize, bounds GetFirstSolt.
                    equipDic.Add(bagProto.Idx[k], item);
                    equipList.Add(item);
                    UpdateItemCount(item.itemId, item.count);
                }
            }

            if (isLastPage)
            {
                EventModule.Ins.TriggerEvent(EventId.View_BagInited);
            }
        }

        public void SetEquipWearData(EquipsProto equipProto)
        {
            if (equipProto.Idx == null) return;

            // equipWearDic is rebuilt from scratch. The worn items it held are taken out of
            // equipList first, so they are not appended twice.
            foreach (var old in equipWearDic.Values)
            {
                equipList.Remove(old);
            }
            equipWearDic.Clear();
            ItemEntity item;
            for (int k = 0, len = equipProto.Idx.Count; k < len; k++)
            {
                // Worn pieces get stashType RoleEquip and are not added to itemCountDic.
                // GetBagItemCount adds them back for equipment ids.
                item = new ItemEntity(equipProto.Equip[k]);
                if (!item.isEmpty)
                {
                    item.idx = equipProto.Idx[k];
                    item.stashType = StashType.RoleEquip;
                    equipWearDic.Add(equipProto.Idx[k], item);
                    equipList.Add(item);
                }
            }
             
            // Strengthen and wash totals and the resolve and wash state arrive with the
            // worn-equipment proto, so they are refreshed on every call.
            QHTotalLevelId = equipProto.QhTotalLevelId;
            WashTotalStarId = equipProto.WashTotalStarId;

            ManagedSingleton<EquipResolveData>.Ins.SetResolveInfo(equipProto.FjLevel, equipProto.FjExp);

            ManagedSingleton<EquipWashData>.Ins.WashFreeCount = equipProto.WashFreeCount;

            // Suit activation data is cleared and rebuilt from Targets. Each target becomes its
            // group plus an int[8] of 1/0 flags, read from BitUtil.GetByteStatus applied to its
            // first Status value.
            ManagedSingleton<ActivationEquipSuitData>.Ins.Clear();
            var suitCount = equipProto.SuitOwnedCount;
            var target = equipProto.Targets.ToArray();
            for (int i = 0; i < equipProto.Targets.Count; i++)
            {
                TagreSuitInfo info = new();
                info.group = target[i].Group;
                int[] status = new int[8];
                for (int j = 0; j < 8; j++)
                {
                    status[j] = BitUtil.GetByteStatus(target[i].Status[0])[j] ? 1 : 0;
                }
                info.status = status;
                ManagedSingleton<ActivationEquipSuitData>.Ins.AddData(info);
            }
        }


        // 单项数据进行刷新
        public ItemEntity AddNewBagItemData(int idx, ItemProto itemproto)
        {
            // An empty proto is returned without touching itemDic, so this path never clears a
            // slot. That is done by ChangeBagItemData with count 0 or by BagDropItem.
            ItemEntity item = new ItemEntity(itemproto);
            if (item.isEmpty) return item;

            item.stashType = StashType.Bag;
            item.idx = idx;

            // Replacing an occupied slot first takes off the old stack's total. Example: slot 4
            // held 3 of item 100 and now holds 5 of item 100, so the total goes down by 3 and then
            // up by 5.
            if (itemDic.ContainsKey(idx))
            {
                ItemEntity oldItem = itemDic[idx];
                UpdateItemCount(oldItem.itemId, -oldItem.count);
                itemDic.Remove(idx);
            }
            itemDic.Add(idx, item);

            UpdateItemCount(item.itemId, item.count);
            // The full proto count is passed, so for a directUse item with batch 1 UseItem is
            // asked for the whole stack now in the slot.
            CheckChangeContinue(item, itemproto.Count);

            CheckStoreMax(item);
            return item;
        }
        // 单项数据进行刷新
        public ItemEntity AddNewEquipItemData(int idx, ItemProto itemproto)
        {
            // Same flow as AddNewBagItemData, but it also keeps equipList in step and skips
            // CheckStoreMax.
            ItemEntity item = new ItemEntity(itemproto);
            if (item.isEmpty) return item;

            item.stashType = StashType.Bag;
            item.idx = idx;

            if (equipDic.ContainsKey(idx))
            {
                ItemEntity oldItem = equipDic[idx];
                UpdateItemCount(oldItem.itemId, -oldItem.count);
                equipDic.Remove(idx);
                equipList.Remove(oldItem);
            }
            equipDic.Add(idx, item);
            equipList.Add(item);

            UpdateItemCount(item.itemId, item.count);
            CheckChangeContinue(item, itemproto.Count);
            return item;
        }

        /// <summary>
        /// count is the new stack size, not a change. Example: a slot holding 3 that receives 5
        /// changes the total and triggers CheckChangeContinue with +2, while receiving 0 removes
        /// the slot and passes -3.
        /// </summary>
        public void ChangeBagItemData(int idx, int count)
        {
            ItemEntity item;
            if (itemDic.TryGetValue(idx, out item))
            {
                // The stored count is long, and the cast to int assumes stacks fit in an int.
                int lastCount = (int)item.count;
                if (count == 0)
                {
                    itemDic.Remove(idx);
                }
                else
                {
                    item.count = count;
                }
                UpdateItemCount(item.itemId, count - lastCount);

                CheckChangeContinue(item, count - lastCount);
                CheckStoreMax(item);
            }
        }

        /// <summary>
        /// Same as ChangeBagItemData for the equipment bag, also removing the entry from equipList
        /// when count is 0.
        /// </summary>
        public void ChangeEquipItemData(int idx, int count)
        {
            ItemEntity item;
            if (equipDic.TryGetValue(idx, out item))
            {
                int lastCount = (int)item.count;
                if (count == 0)
                {
                    equipDic.Remove(idx);
                    equipList.Remove(item);
                }
                else
                {
                    item.count = count;
                }
                UpdateItemCount(item.itemId, count - lastCount);

                CheckChangeContinue(item, count - lastCount);
            }
        }

        /// <summary> 
        /// 刷新道具总数量
        /// </summary> 
        void UpdateItemCount(int itemId, long itemCount)
        {
            // Adds a signed delta to an item's total. Example: a total of 5 with a delta of -7
            // logs an error and is set to 0 instead of -2.
            if (itemCountDic.ContainsKey(itemId))
            {
                if ((itemCountDic[itemId] + itemCount) < 0)
                {
                    LogUtil.LogError($"{itemId}背包数量小于0");
                    itemCountDic[itemId] = 0;
                }
                else
                {
                    itemCountDic[itemId] += itemCount;
                }
            }
            else
            {
                // A first entry takes the delta as it is, so a negative delta creates a negative
                // total here.
                itemCountDic[itemId] = itemCount;
            }
        }

        /// <summary>
        /// Only directUse items go further. A batch-1 item whose stack grew uses exactly the gained
        /// amount, and every other case asks for one use. UseItem repeats the directUse check and
        /// needs the item to be in itemDic.
        /// </summary>
        void CheckChangeContinue(ItemEntity targetItem, int changeCount)
        {
            if (targetItem == null || targetItem.itemBaseDB == null)
                return;

            if (targetItem.itemBaseDB.directUse)    //体力、元气、体力锭、活力锭、秘宝分享卡、秘宝保险卡可以直接使用，不打开UI
            {
                if (targetItem.itemBaseDB.batch == 1 && changeCount > 0)  //体力直接使用数量
                {
                    UseItem(targetItem.idx, changeCount, "");
                }
                else
                {
                    UseItem(targetItem.idx, 1, "");
                }

                return;
            }
        }

        //dq使用道具
        public void UseItem(int idx, int count, string changeName = "")
        {
            // Only general-bag slots can be used here; equipment, stone and card slots return at
            // once.
            if (!itemDic.TryGetValue(idx, out var item))
            {
                return;
            }
            if (!item.itemBaseDB.directUse)
            {
                return;
            }

            //恢复体力道具，超上限处理
            var valueDB = item.itemBaseDB as ValueDB;
            // For a ValueDB with type 3, the day's used amount plus count times valueDB.value must
            // stay within GetUseValueLimit. Example: with 40 used, a limit of 100 and a value of
            // 20, count 3 reaches exactly 100 and is sent, while count 4 would give 120 and shows
            // the second tip.
            if (valueDB != null && valueDB.type == 3)
            {
                int useValue = GetUseValue(item.itemId);     //已使用了的体力值
                int limitValue = GetUseValueLimit(item.itemId);   //获得体力道具达上限值
                // A limit of 0 from GetUseValueLimit, returned when no ItemUseLimitDB row lists
                // the item, makes this branch refuse every use.
                if (useValue >= limitValue)
                {
                    TipsUtils.OpenTips(Lang.Ins.Get("你今日可额外获得的体力已满，无法使用"));
                    return;
                }
                else if ((useValue + count * valueDB.value) > limitValue)
                {
                    TipsUtils.OpenTips(Lang.Ins.Get("使用后，今日可额外获得的体力将超出上限，无法使用"));
                    return;
                }
            }

            // Only the request is sent; bag data changes when the server's reply comes back
            // through the Add/Change methods.
            BaseRequester<ItemRequester>.Ins.UseItem(idx, count, changeName);
        }

        /// <summary> 
        /// 判断是否超上限
        /// </summary> 
        bool CheckStoreMax(ItemEntity itemData)
        {
            return false;
        }

        // 刷新仓库数据
        public void SetDepotData(InventoryProto stashProto, int maxSize, BagType bagType, int page, bool isLastPage)
        {
            // Both depot kinds follow the bag's paging scheme, each with its own dictionary, list
            // and slot counters. Here maxSize is stored before the Idx null check, so a page
            // without Idx still updates the maximum. A bagType outside the two cases does nothing.
            switch (bagType)
            {
                case BagType.depot:
                    if (maxSize > 0) depotSoltMaxCount = maxSize;
                    if (stashProto.Idx == null) return;
                    if (page == 1)
                    {
                        depotDic.Clear();
                        depotList.Clear();
                        depotSoltCount = 0;
                    }
                    depotSoltCount += stashProto.Size;
                    ItemEntity itemData;
                    for (int i = 0, c = stashProto.Idx.Count; i < c; i++)
                    {
                        itemData = new ItemEntity(stashProto.Item[i]);
                        if (!itemData.isEmpty)
                        {
                            itemData.idx = stashProto.Idx[i];
                            itemData.stashType = StashType.Depot;
                            depotDic.Add(stashProto.Idx[i], itemData);
                            depotList.Add(itemData);
                        }
                    }

                    // InformDepot runs only after the last page; no event is raised from here.
                    if (isLastPage)
                        InformDepot();
                    break;
                case BagType.shareDepot:
                    if (maxSize > 0) shareDepotSoltMaxCount = maxSize;
                    if (stashProto.Idx == null) return;
                    if (page == 1)
                    {
                        shareDepotDic.Clear();
                        shareDepotList.Clear();
                        shareDepotSoltCount = 0;
                    }
                    shareDepotSoltCount += stashProto.Size;
                    ItemEntity data;
                    for (int i = 0, c = stashProto.Idx.Count; i < c; i++)
                    {
                        data = new ItemEntity(stashProto.Item[i]);
                        if (!data.isEmpty)
                        {
                            data.idx = stashProto.Idx[i];
                            data.stashType = StashType.ShareDepot;
                            shareDepotDic.Add(stashProto.Idx[i], data);
                            shareDepotList.Add(data);
                        }
                    }

                    if (isLastPage)
                        InformDepot();
                    break;
            }
        }

        public int GetFirstSolt()
        {
            int idx = -1;
            // Scans equipment bag slot indexes against equipDic. The first index missing there is
            // returned, or -1 when there is none.
            for (int i = 0; i < EquipMaxCount; i++)
            {
                if (equipDic.ContainsKey(i))
                    continue;
                idx = i;
                break;
            };
            return idx;
        }

        /// <summary>
        /// Collects up to count free bag slots in ascending order. Example: 10 open slots with 0, 1
        /// and 3 taken and count 3 give [2, 4, 5]. Fewer are returned when the bag has fewer free
        /// slots.
        /// </summary>
        public List<int> GetSoltList(int count)
        {
            List<int> newList = new List<int>();
            for (int i = 0; i < bagSoltCount; i++)
            {
                if (!itemDic.ContainsKey(i))
                {
                    newList.Add(i);
                    if (newList.Count >= count) break;
                }
            }

            return newList;
        }

        public int GetDepotFirstSolt()
        {
            // Starts at the last slot index, so when every open slot is taken it returns
            // depotSoltCount - 1, which is an occupied slot. It returns -1 only when no slots are
            // open.
            int idx = depotSoltCount - 1;
            for (int i = 0; i < depotSoltCount; i++)
            {
                if (depotDic.ContainsKey(i))
                    continue;
                idx = i;
                break;
            };
            return idx;
        }

        public int GetShareDepotFirstSolt()
        {
            // Same scan as GetDepotFirstSolt over the shared depot, with the same result when it
            // is full.
            int idx = shareDepotSoltCount - 1;
            for (int i = 0; i < shareDepotSoltCount; i++)
            {
                if (shareDepotDic.ContainsKey(i))
                    continue;
                idx = i;
                break;
            };
            return idx;
        }

        #endregion
        #region 获取数据相关
        /// <summary>
        /// Returns the slot indexes of every general-bag stack of the item, in dictionary
        /// enumeration order.
        /// </summary>
        public List<int> GetBagAllIdx(int id)
        {
            List<int> idxs = new List<int>();
            foreach (var item in BagData.Ins.itemDic.Values)
            {
                if (item.itemId == id)
                {
                    idxs.Add(item.idx);
                }
            }
            return idxs;
        }

        /// <summary>
        /// 获得背包道具ItemEntity
        /// </summary>
        public ItemEntity GetBagItemData(int itemid)
        {
            // Returns the first matching stack in dictionary enumeration order, which is not
            // necessarily the lowest slot.
            foreach (var item in BagData.Ins.itemDic.Values)
            {
                if (item.itemId == itemid)
                {
                    return item;
                }
            }
            return null;
        }

        public ItemEntity GetBagItemByIdx(int idx)
        {
            ItemEntity itemEntity;
            if (BagData.Ins.itemDic.TryGetValue(idx, out itemEntity))
            {
                return itemEntity;
            }
            return null;
        }

        public ItemEntity GetEquipItemByIdx(int idx)
        {
            ItemEntity itemEntity;
            if (BagData.Ins.equipDic.TryGetValue(idx, out itemEntity))
            {
                return itemEntity;
            }
            return null;
        }

        /// <summary>
        /// 获得背包道具ItemEntity
        /// </summary>
        public List<ItemEntity> GetBagItemList(int id)
        {
            List<ItemEntity> itemLt = new List<ItemEntity>();
            foreach (var item in BagData.Ins.itemDic.Values)
            {
                if (item.itemId == id)
                {
                    itemLt.Add(item);
                }
            }
            return itemLt;
        }

        /// <summary> 
        /// 获取背包内某道具总数量
        /// </summary> 
        public int GetBagItemCount(int id)
        {
            // Combines the bag total with the matching worn piece: for equipment, the worn slot
            // keyed by AwakenEquipDB.type adds its count when it holds the same id. An id missing
            // from the item_base table logs an error and counts as 0.
            int count = 0;
            var itemBaseDB = DB.Get<ItemBaseDB>(id);
            if (itemBaseDB == null)
            {
                LogUtil.LogError($"物品id:{id}在item_base表中未找到");
                return 0;
            }

            if (itemBaseDB.itemType == ItemType.Equip)
            {
                // Worn pieces are never in itemCountDic, so they have to be added here.
                var equipItem = GetEquipWearItemByIdx(((AwakenEquipDB)itemBaseDB).type);
                if (equipItem != null && equipItem.itemId == id)
                {
                    count += (int)equipItem.count;
                }
            }

            if (itemCountDic.ContainsKey(id))
            {
                count += (int)itemCountDic[id];
            }
            return count;
        }

        /// <summary>
        /// Currency ids are formatted from valuesDic, and other ids from itemCountDic alone. Unlike
        /// GetBagItemCount, worn equipment is not included.
        /// </summary>
        public string GetBagCountStr(int id)
        {
            if (IsCurrency(id))
            {
                return valuesDic[id].ToString(2);
            }

            long count = 0;
            if (itemCountDic.ContainsKey(id))
            {
                count = itemCountDic[id];
            }

            return count.ToString();
        }

        /// <summary>
        /// 背包中物品的数量
        /// </summary>
        public long GetItemNum(int id)
        {
            // Reads itemCountDic directly, so worn equipment is not included here either.
            return GetBagItemCountToLong(id);
        }

        public long GetBagItemCountToLong(int id)
        {
            if (itemCountDic.ContainsKey(id))
            {
                return itemCountDic[id];
            }
            return 0;
        }

        // 获取背包分页签数据
        public List<ItemEntity> GetBagLabelData(BagLabelType bagLabelType)
        {
            // Walks the open slots in index order. For BagLabelType.All, empty slots are returned
            // as null so the list length equals bagSoltCount. Other labels keep only the matching
            // filled slots, and entries with no config are logged and dropped.
            ItemEntity item;
            List<ItemEntity> list = new List<ItemEntity>();
            int type = (int)bagLabelType;

            for (int i = 0; i < bagSoltCount; i++)
            {
                if (itemDic.TryGetValue(i, out item))
                {
                    if (item.itemBaseDB == null)
                    {
                        LogUtil.LogError("物品配置没找到>>" + item.itemId);
                    }
                    else if (bagLabelType == BagLabelType.All)
                    {
                        list.Add(item);
                    }
                    else if (item.itemBaseDB.label == type)
                    {
                        list.Add(item);
                    }
                }
                else
                {
                    if (bagLabelType == BagLabelType.All)
                    {
                        list.Add(null);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Unlike GetBagLabelData, empty depot slots are skipped even for All, so the list holds
        /// only filled slots in index order.
        /// </summary>
        public List<ItemEntity> GetDepotData(BagLabelType bagLabelType, BagType bagType)
        {
            ItemEntity item;
            List<ItemEntity> list = new List<ItemEntity>();
            int type = (int)bagLabelType;
            switch (bagType)
            {
                case BagType.depot:
                    for (int i = 0; i < depotSoltCount; i++)
                    {
                        if (depotDic.TryGetValue(i, out item))
                        {
                            if (bagLabelType == BagLabelType.All)
                            {
                                list.Add(item);
                            }
                            else
                            {
                                if (item.itemBaseDB.label == type)
                                {
                                    list.Add(item);
                                }
                            }
                        }
                    }
                    break;
                case BagType.shareDepot:
                    for (int i = 0; i < shareDepotSoltCount; i++)
                    {
                        if (shareDepotDic.TryGetValue(i, out item))
                        {
                            if (bagLabelType == BagLabelType.All)
                            {
                                list.Add(item);
                            }
                            else
                            {
                                if (item.itemBaseDB.label == type)
                                {
                                    list.Add(item);
                                }
                            }
                        }
                    }
                    break;
            }

            return list;
        }

        /// <summary>
        /// 获取ｂａｇＤＢ
        /// </summary>
        public ItemBaseDB GetItemBaseDB(int id)
        {
            return DB.Get<ItemBaseDB>(id);
        }

        public int BagAllSolt()
        {
            // Number of bag slots to draw, from Cucal on the maximum and the open count.
            return Cucal(bagSoltMaxCount, bagSoltCount);
        }
        public int DepotAllSolt(BagType bagType)
        {
            if (bagType == BagType.depot)
            {
                return Cucal(depotSoltMaxCount, depotSoltCount);
            }
            return Cucal(shareDepotSoltMaxCount, shareDepotSoltCount);
        }

        /// <summary>
        /// Caps the extra slots at 100, then rounds the total up to a multiple of 4. Example: max
        /// 150 and count 40 give 40 + 100 = 140, which is kept. Max 50 and count 21 give 50, which
        /// becomes 52.
        /// </summary>
        int Cucal(int max, int count)
        {
            var extendMax = max - count;
            if (extendMax >= 100)
            {
                extendMax = 100;
            }
            int value = extendMax + count;
            value = (value % 4 == 0) ? value : ((value / 4) * 4) + 4;
            return value;
        }
        #endregion

        void InformBag()
        {

        }
        void InformDepot()
        {

        }

        /// <summary>
        /// Drops only the worn entry; equipList, equipDic and itemCountDic are left unchanged.
        /// </summary>
        public void EquipRemove(int idx)
        {
            ItemEntity itemEntity;
            if (BagData.Ins.equipWearDic.TryGetValue(idx, out itemEntity))
            {
                BagData.Ins.equipWearDic.Remove(idx);
            }
        }

        /// <summary>
        /// Compares the numeric values of the two enum types and searches only the general bag.
        /// </summary>
        public List<ItemEntity> GetBagTypeData(ItemType itemType)
        {
            var itemLt = new List<ItemEntity>();
            foreach (var item in itemDic.Values)
            {
                if ((int)item.itemType == (int)itemType)
                {
                    itemLt.Add(item);
                }
            }

            return itemLt;
        }

        /// <summary>
        /// Returns the first worn piece with this item id, or null.
        /// </summary>
        public ItemEntity GetEquipById(int itemId)
        {
            foreach (var item in equipWearDic.Values)
            {
                if (item.itemId == itemId)
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Searches the general bag (itemDic), not equipDic, and keeps equipment whose quality and
        /// jieLevel are both at or below the limits.
        /// </summary>
        public List<ItemEntity> GetBagEquipByQuaAndJie(int qua, int level)
        {
            var itemLt = new List<ItemEntity>();
            foreach (var item in itemDic)
            {
                if (item.Value.itemType == ItemType.Equip)
                {
                    AwakenEquipDB data = (AwakenEquipDB)item.Value.itemBaseDB;
                    if (data.quality <= qua && data.jieLevel <= level)
                    {
                        itemLt.Add(item.Value);
                    }
                }
            }

            return itemLt;
        }


        /// <summary>
        /// Same filter as GetBagEquipByQuaAndJie, over the stone bag.
        /// </summary>
        public List<ItemEntity> GetBagStoneByQuaAndJie(int qua, int level)
        {
            var itemLt = new List<ItemEntity>();
            for (int i = 0, c = immortalStoneList.Count; i < c; i++)
            {
                if (immortalStoneList[i].itemType == ItemType.ImmortalStone && (immortalStoneList[i].itemBaseDB as ImmortalStoneDB).quality <= qua && (immortalStoneList[i].itemBaseDB as ImmortalStoneDB).jieLevel <= level)
                {
                    itemLt.Add(immortalStoneList[i]);
                }
            }

            return itemLt;
        }


        /// <summary>
        /// Because equipList also holds worn pieces, the piece already worn in slot idx can be
        /// returned as well. Pieces need a needLevel within the AwakenData stage, and the list is
        /// sorted strongest first by EquipPosSort.
        /// </summary>
        public List<ItemEntity> GetPosEquipItemByIdx(int idx)
        {
            var retList = new List<ItemEntity>();
            for (int i = 0, c = equipList.Count; i < c; i++)
            {
                if (equipList[i].itemType == ItemType.Equip && (equipList[i].itemBaseDB as AwakenEquipDB).type == idx && (equipList[i].itemBaseDB as AwakenEquipDB).needLevel <= ManagedSingleton<AwakenData>.Ins.Stage)
                {
                    retList.Add(equipList[i]);
                }
            }

            retList.Sort(EquipPosSort);
            return retList;
        }

        public List<ItemEntity> GetPosStoneItemByIdx(int idx)
        {
            var retList = new List<ItemEntity>();
            for (int i = 0, c = immortalStoneList.Count; i < c; i++)
            {
                // Stone types start at 1 while worn-stone slots start at 0, hence type == idx + 1.
                // StonePutOn stores a stone under type - 1 for the same reason.
                if (immortalStoneList[i].itemType == ItemType.ImmortalStone && (immortalStoneList[i].itemBaseDB as ImmortalStoneDB).type == idx + 1 && (immortalStoneList[i].itemBaseDB as ImmortalStoneDB).needLevel <= ManagedSingleton<MeridianData>.Ins.Stage)
                {
                    retList.Add(immortalStoneList[i]);
                }
            }
            retList.Sort(StonePosSort);
            return retList;
        }

        /// <summary>
        /// Returns true when the stone bag has an eligible stone for slot idx and either nothing is
        /// given to compare against or the stone's attribute total beats the given item's.
        /// StonePosSort below 0 means the candidate sorts first, that is, it is stronger.
        /// </summary>
        public bool GetPosStoneItemByIdxReturnHD(int idx, ItemEntity item)
        {
            for (int i = 0, c = immortalStoneList.Count; i < c; i++)
            {
                if (immortalStoneList[i].itemType == ItemType.ImmortalStone && (immortalStoneList[i].itemBaseDB as ImmortalStoneDB).type == idx + 1 && (immortalStoneList[i].itemBaseDB as ImmortalStoneDB).needLevel <= ManagedSingleton<MeridianData>.Ins.Stage)
                {
                    if (item == null)
                    {
                        return true;
                    }
                    if (StonePosSort(immortalStoneList[i], item) < 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Orders by total attribute value, descending; equal totals compare as 0.
        /// </summary>
        public int EquipPosSort(ItemEntity a, ItemEntity b)
        {
            BigInt attrA = GetAwakenEquipAttr(a);
            BigInt attrB = GetAwakenEquipAttr(b);
            if (attrA > attrB)
                return -1;
            if (attrB > attrA)
                return 1;
            return 0;
        }
        public int StonePosSort(ItemEntity a, ItemEntity b)
        {
            BigInt attrA = GetImmortalStoneAttr(a);
            BigInt attrB = GetImmortalStoneAttr(b);
            if (attrA > attrB)
                return -1;
            if (attrB > attrA)
                return 1;
            return 0;
        }

        /// <summary>
        /// Sums the base attributes at the strengthen level, or at level 1 when useQhLevel is
        /// false, plus each quality attribute pair. The result is the single number used to rank
        /// pieces.
        /// </summary>
        public BigInt GetAwakenEquipAttr(ItemEntity equip, bool useQhLevel = true)
        {
            BigInt bigIntAttr = new BigInt(0);

            if (equip.equipClientProto == null)
            {
                LogUtil.LogError($"equipClientProto 为空， itemId = {equip.itemId}");
                return bigIntAttr;
            }

            int qhLevel = useQhLevel ? equip.equipClientProto.QhLevel : 1;
            var attrs = AttrUtils.ShowNewAttr(equip.itemBaseDB as AwakenEquipDB, qhLevel);
            foreach (var attr in attrs)
            {
                bigIntAttr.Add(attr.Value);
            }

            if (equip.equipClientProto != null && equip.equipClientProto.QualityAttr != null
                && equip.equipClientProto.QualityAttr.Value.Count > 0)
            {
                foreach (var att in equip.equipClientProto.QualityAttr.Value)
                {
                    bigIntAttr.Add(att.A, att.B);
                }
            }

            return bigIntAttr;
        }

        public BigInt GetImmortalStoneAttr(ItemEntity equip)
        {
            // Same sum as GetAwakenEquipAttr for a stone, always at its own strengthen level.
            BigInt bigIntAttr = new BigInt(0);

            if (equip.ImmortalStoneProto == null)
            {
                LogUtil.LogError($"ImmortalStoneProto 为空， itemId = {equip.itemId}");
                return bigIntAttr;
            }
            var attrs = AttrUtils.ShowNewAttr(equip.itemBaseDB as ImmortalStoneDB, equip.ImmortalStoneProto.QhLevel);

            foreach (var attr in attrs.Values)
            {
                bigIntAttr.Add(attr);
            }
            if (equip.ImmortalStoneProto.QualityAttr != null && equip.ImmortalStoneProto.QualityAttr.Value.Count > 0)
            {
                foreach (var att in equip.ImmortalStoneProto.QualityAttr.Value)
                {
                    bigIntAttr.Add(att.A, att.B);
                }
            }

            return bigIntAttr;
        }

        /// <summary>
        /// 获取已经穿上的装备
        /// </summary>
        /// 
        public ItemEntity GetEquipWearItemByIdx(int idx)
        {
            // Returns null when no piece is worn in that slot.
            equipWearDic.TryGetValue(idx, out var itemEntity);
            return itemEntity;
        }
        public ItemEntity GetStoneItemByIdx(int idx)
        {
            stoneDic.TryGetValue(idx, out var itemEntity);
            return itemEntity;
        }
        //  获取已经穿上的装备
        public List<ItemEntity> GetEquipList()
        {
            // Returns a new list each call, while GetEquipDict below hands out the live
            // dictionary.
            return equipWearDic.Values.ToList();
        }
        public Dictionary<int, ItemEntity> GetEquipDict()
        {
            return equipWearDic;
        }

        public ItemEntity GetEquipCanFroge()
        {
            // Prefers the first worn slot from 0 to 7 that can be upgraded now, then the first
            // worn slot, then null.
            for (int i = 0; i < 8; i++)
            {
                if (IsCanForgeByPos(i))
                {
                    return equipWearDic[i];
                }
            }

            for (int i = 0; i < 8; i++)
            {
                if (equipWearDic.ContainsKey(i))
                    return equipWearDic[i];
            }
            return null;
        }

        public bool IsCanForgeByPos(int idx)
        {
            // An empty slot or a piece at max level cannot be upgraded.
            if (equipWearDic.ContainsKey(idx))
            {
                if (ManagedSingleton<AwakenEquipData>.Ins.IsMaxLevel(equipWearDic[idx]))
                {
                    return false;
                }
                List<int> itemList = new List<int>();
                // GetItemCost fills itemList by ref with material ids and returns the amounts
                // needed for level QhLevel + 1 in the same order. Each amount is checked against
                // GetBagItemCount.
                List<int> cost = AttrUtils.GetItemCost(DB.Get<AwakenEquipDB>(equipWearDic[idx].itemId), equipWearDic[idx].equipClientProto.QhLevel + 1, ref itemList);
                bool enough = true;
                for (int i = 0; i < itemList.Count; i++)
                {
                    if (cost[i] > BagData.Ins.GetBagItemCount(itemList[i]))
                    {
                        enough = false;
                        break;
                    }
                }
                if (enough)
                {
                    return true;
                }
            }
            return false;
        }

        public ItemEntity GetStoneCanFroge()
        {
            // Same choice as GetEquipCanFroge, over worn stones.
            for (int i = 0; i < 8; i++)
            {
                if (IsStoneCanForgeByPos(i))
                {
                    return stoneDic[i];
                }
            }

            for (int i = 0; i < 8; i++)
            {
                if (stoneDic.ContainsKey(i))
                    return stoneDic[i];
            }
            return null;
        }

        public bool IsStoneCanForgeByPos(int idx)
        {
            if (stoneDic.ContainsKey(idx))
            {
                if (ManagedSingleton<ImmortalStoneData>.Ins.IsMaxLevel(stoneDic[idx]))
                {
                    return false;
                }
                List<int> itemList = new List<int>();

                // Besides the materials, the stone bag must hold at least db.storeCount entries
                // with the stone's id.
                ImmortalStoneDB db = DB.Get<ImmortalStoneDB>(stoneDic[idx].itemId);
                List<int> cost = AttrUtils.GetItemCost(db, stoneDic[idx].ImmortalStoneProto.QhLevel + 1, ref itemList);
                bool enough = true;
                for (int i = 0; i < itemList.Count; i++)
                {
                    if (cost[i] > BagData.Ins.GetBagItemCount(itemList[i]))
                    {
                        enough = false;
                        break;
                    }
                }
                int count = 0;
                // Counts bag entries, not stack sizes.
                foreach (var item in immortalStoneDic)
                {
                    if (item.Value.itemId == db.id)
                    {
                        count++;
                    }
                }
                if (enough && count >= db.storeCount)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Replaces all worn stones in one call, without paging, and leaves itemCountDic unchanged.
        /// </summary>
        public void SetStoneData(ImmortalStonesProto equipProto)
        {
            if (equipProto.Idx == null) return;

            stoneDic.Clear();
            stoneList.Clear();
            ItemEntity item;
            for (int k = 0, len = equipProto.Idx.Count; k < len; k++)
            {
                item = new ItemEntity(equipProto.Stone[k]);
                if (!item.isEmpty)
                {
                    item.idx = equipProto.Idx[k];
                    item.stashType = StashType.RoleEquip;
                    stoneDic.Add(equipProto.Idx[k], item);
                    stoneList.Add(item);
                }
            }

            EventModule.Ins.TriggerEvent(EventId.Immortal_BGA_GINIT);
        }
        public void StonePutOn(int idx)
        {
            // idx is a slot in the stone bag; stones not found there are ignored.
            if (!immortalStoneDic.TryGetValue(idx, out var awakenEquip))
            {
                return;
            }

            var stone = awakenEquip;
            var eType = (awakenEquip.itemBaseDB as ImmortalStoneDB).type;

            // A stone already worn in that slot is swapped into the stone bag at idx. The stone
            // totals move by one: up for the one taken off and down for the one worn.
            if (stoneDic.TryGetValue(eType - 1, out var equip))
            {
                equip.idx = idx;
                equip.stashType = StashType.Bag;
                immortalStoneDic[idx] = equip;
                immortalStoneList.Remove(stone);
                immortalStoneList.Add(equip);

                stone.stashType = StashType.RoleEquip;
                stone.idx = eType - 1;
                stoneDic[eType - 1] = stone;
                stoneList.Remove(equip);
                stoneList.Add(stone);
                if (itemCountDic.ContainsKey(stone.itemId))
                {
                    itemCountDic[stone.itemId]--;
                }
                if (!itemCountDic.ContainsKey(equip.itemId))
                {
                    itemCountDic.Add(equip.itemId, 1);
                }
                else
                {
                    itemCountDic[equip.itemId]++;
                }
                EventModule.Ins.TriggerEvent(EventId.View_ImmortalWear, arg1: eType - 1);

                return;
            }
            // Plain put-on into an empty slot: the stone leaves the stone bag and its total drops
            // by one.
            stone.idx = eType - 1;
            stoneDic.Add(eType - 1, stone);
            stoneList.Add(stone);
            immortalStoneDic.Remove(idx);
            immortalStoneList.Remove(awakenEquip);
            if (itemCountDic.ContainsKey(stone.itemId))
            {
                itemCountDic[stone.itemId]--;
            }
            stone.stashType = StashType.RoleEquip;
            EventModule.Ins.TriggerEvent(EventId.View_ImmortalWear, arg1: eType - 1);
        }
        public void StoneTakeOff(int sidx, int tidx)
        {
            // tidx must be free in the stone bag, because Dictionary.Add throws on an occupied
            // slot. The stone's total rises by one and View_ImmortalWearOff is raised.
            if (stoneDic.TryGetValue(sidx, out var equip))
            {

                immortalStoneDic.Add(tidx, equip);
                immortalStoneList.Add(equip);
                equip.idx = tidx;
                equip.count = stoneDic[sidx].count;
                equip.equipStars = stoneDic[sidx].equipStars;
                equip.stashType = StashType.Bag;
                stoneDic.Remove(sidx);
                stoneList.Remove(equip);
                if (!itemCountDic.ContainsKey(equip.itemId))
                {
                    itemCountDic.Add(equip.itemId, 1);
                }
                else
                {
                    itemCountDic[equip.itemId]++;
                }
                EventModule.Ins.TriggerEvent(EventId.View_ImmortalWearOff);
            }
        }
        /// <summary>
        /// isEquiped selects worn stones (stoneDic) or the stone bag, and idx is a slot in that
        /// collection. Only the strengthen level is updated.
        /// </summary>
        public void StoneIntensify(bool isEquiped, int idx, int qhlevel)
        {
            if (isEquiped)
            {
                if (stoneDic.TryGetValue(idx, out var equip))
                {
                    int index = stoneList.IndexOf(equip);
                    stoneList[index].ImmortalStoneProto.QhLevel = qhlevel;
                    stoneDic[idx].ImmortalStoneProto.QhLevel = qhlevel;
                }
            }
            else
            {
                if (immortalStoneDic.TryGetValue(idx, out var equip))
                {
                    equip.ImmortalStoneProto.QhLevel = qhlevel;
                }
            }
        }

        public void EquipPutOn(int idx)
        {
            // idx is an equipment-bag slot, and the worn slot is the piece's AwakenEquipDB.type.
            if (!equipDic.TryGetValue(idx, out var awakenEquip))
            {
                return;
            }

            var equip = awakenEquip;
            var eType = (awakenEquip.itemBaseDB as AwakenEquipDB).type;

            // The decrement runs before the swap check, so both paths take one off the new piece's
            // total. The swap path adds one back for the piece returned to the bag.
            if (itemCountDic.ContainsKey(equip.itemId))
            {
                itemCountDic[equip.itemId]--;
            }
            // Swap: the previously worn piece takes over bag slot idx.
            if (equipWearDic.TryGetValue(eType, out var temp))
            {
                temp.idx = idx;
                temp.stashType = StashType.Bag;
                UpdateItemCount(temp.itemId, 1);
                equipDic[idx] = temp;
                equip.stashType = StashType.RoleEquip;
                equip.idx = eType;
                equipWearDic[eType] = equip;
                EventModule.Ins.TriggerEvent(EventId.View_AwakenEquipWear, arg1: eType);
                return;
            }

            // No piece worn in that slot: the bag slot is freed and the piece moves to
            // equipWearDic.
            equip.idx = eType;
            equipWearDic.Add(eType, equip);
            equipDic.Remove(idx);
            equip.stashType = StashType.RoleEquip;
            EventModule.Ins.TriggerEvent(EventId.View_AwakenEquipWear, arg1: eType);

        }

        public void EquipTakeOff(int sidx, int tidx)
        {
            // tidx must be a free equipment-bag slot, because Dictionary.Add throws otherwise. The
            // piece's total rises by one.
            if (equipWearDic.TryGetValue(sidx, out var equip))
            {
                equipDic.Add(tidx, equip);
                if (itemCountDic.ContainsKey(equip.itemId))
                {
                    itemCountDic[equip.itemId] += 1;
                }
                else
                {
                    itemCountDic.Add(equip.itemId, 1);
                }
                equip.idx = tidx;
                equip.count = equipWearDic[sidx].count;
                equip.equipStars = equipWearDic[sidx].equipStars;
                equip.stashType = StashType.Bag;
                equipWearDic.Remove(sidx);
                EventModule.Ins.TriggerEvent(EventId.View_AwakenEquipWearOff);

            }
        }
        public void EquipIntensify(bool isEquiped, int idx, int qhlevel)
        {
            // isEquiped selects worn equipment or the equipment bag, and idx is a slot there.
            if (isEquiped)
            {
                if (equipWearDic.TryGetValue(idx, out var equip))
                {
                    equipWearDic[idx].equipClientProto.QhLevel = qhlevel;

                }
            }
            else
            {
                if (equipDic.TryGetValue(idx, out var equip))
                {
                    equip.equipClientProto.QhLevel = qhlevel;
                }
            }
        }

        public void EquipPutOnChange(int idx, ItemEntity item)
        {
            // Stores the given item in worn slot idx, replacing any piece there, without changing
            // totals, equipList or events.
            if (equipWearDic.TryGetValue(idx, out var temp))
            {
                equipWearDic[idx] = item;
                return;
            }

            equipWearDic.Add(idx, item);
        }

        /// <summary>
        /// 通过装备表的ID进行获取背包内当前装备信息，因为有二级构建只能进行获取对象里面的
        /// </summary>
        /// <param name="DbId"></param>
        /// <returns></returns>
        public ItemEntity GetEquipItemFormBag(int DbId)
        {
            // Searches worn pieces only (equipWearDic), returning the first with the given table
            // id.
            if (equipWearDic.Count != 0)
            {
                foreach (var item in equipWearDic.Values)
                {
                    if (item.itemId == DbId)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        // 获取背包内需要公示的物品
        public List<ItemEntity> GetChatBagList()
        {
            // The bag entries themselves, not copies, get stashType ChatShow.
            var itemLt = new List<ItemEntity>();
            foreach (var item in itemDic.Values)
            {
                if (item.itemBaseDB.chatShow == 1)
                {
                    item.stashType = StashType.ChatShow;
                    itemLt.Add(item);
                }
            }

            return itemLt;
        }

        public void SetUseValues(int id, int count)
        {
            // Records the used amount under an ItemUseLimitDB id, adding or overwriting.
            if (!itemUseValuesDic.ContainsKey(id))
            {
                itemUseValuesDic.Add(id, count);
            }
            else
            {
                itemUseValuesDic[id] = count;
            }
        }

        //重置道具使用记录
        public void ClearItemUseValuesDic()
        {
            // Keys are copied first so the dictionary is not written while its key collection is
            // enumerated. Recorded ids stay, with a value of 0.
            var keys = new List<int>(itemUseValuesDic.Keys);
            for (int i = 0, c = keys.Count; i < c; i++)
            {
                itemUseValuesDic[keys[i]] = 0;
            }
        }

        //获得道具使用类型通过道具的itemId
        public int GetUseValue(int itemId)
        {

            // Finds the first ItemUseLimitDB row whose addValue entries include this item. Entries
            // read "id=amount", and only the part before '=' is compared. The amount recorded for
            // that row id is returned. A matching row with nothing recorded does not stop the
            // search; 0 comes back if nothing matches.
            if (itemUseValues == null)
            {
                itemUseValues = new List<ItemUseLimitDB>(DB.GetAll<ItemUseLimitDB>().Values);
            }
            for (int i = 0, c = itemUseValues.Count; i < c; i++)
            {
                for (int j = 0, d = itemUseValues[i].addValue.Length; j < d; j++)
                {
                    if (!String.IsNullOrEmpty(itemUseValues[i].addValue[j]) && itemUseValues[i].addValue[j].ToIntList('=')[0] == itemId
                      && itemUseValuesDic.TryGetValue(itemUseValues[i].id, out var value))
                    {
                        return value;
                    }
                }
            }
            return 0;

        }
        //获得道具使用类型达到上限通过道具的itemId
        public int GetUseValueLimit(int itemId)
        {

            // Returns maxValue of the first ItemUseLimitDB row that lists this item in addValue,
            // or 0.
            if (itemUseValues == null)
            {
                itemUseValues = new List<ItemUseLimitDB>(DB.GetAll<ItemUseLimitDB>().Values);
            }
            for (int i = 0, c = itemUseValues.Count; i < c; i++)
            {
                for (int j = 0, d = itemUseValues[i].addValue.Length; j < d; j++)
                {
                    if (!String.IsNullOrEmpty(itemUseValues[i].addValue[j]) && itemUseValues[i].addValue[j].ToIntList('=')[0] == itemId)
                    {
                        return itemUseValues[i].maxValue;
                    }
                }
            }
            return 0;

        }

        //根据道具个数和可领取次数返回可使用道具上线值
        public int GetUseMaxCount(int itemId, int lesslimit)
        {
            //获得道具使用类型通过道具的itemId
            if (itemUseValues == null)
            {
                // Divides the remaining allowance by the per-item amount after '=' and rounds up.
                // Example: a remaining allowance of 25 with an entry amount of 10 gives ceil(2.5)
                // = 3 items.
                itemUseValues = new List<ItemUseLimitDB>(DB.GetAll<ItemUseLimitDB>().Values);
            }
            for (int i = 0, c = itemUseValues.Count; i < c; i++)
            {
                for (int j = 0, d = itemUseValues[i].addValue.Length; j < d; j++)
                {
                    if (!String.IsNullOrEmpty(itemUseValues[i].addValue[j]))
                    {

                        var lst = itemUseValues[i].addValue[j].ToIntList('=');
                        if (lst[0] == itemId)
                        {
                            return Mathf.CeilToInt((float)lesslimit / lst[1]);
                        }
                    }
                }
            }
            return 0;
        }

        //背包是否满
        public bool BagIsFull(int cou = 1)
        {
            // Example: with 48 entries in 50 open slots, cou 3 gives 51 > 50, so the bag counts as
            // full.
            if (itemDic.Count + cou > bagSoltCount)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// 货币类型名称
        /// </summary>
        public string GetCurrenTypeName(int mType)
        {
            string currenTypeName = "";
            // Unknown values return an empty string, and values 0 and 1 map to the same text.
            switch (mType)
            {
                case 0:
                    currenTypeName = Lang.Ins.Get("元宝");
                    break;
                case 1:
                    currenTypeName = Lang.Ins.Get("元宝");
                    break;
                case 2:
                    currenTypeName = Lang.Ins.Get("银两");
                    break;
                case 3:
                    currenTypeName = Lang.Ins.Get("体力");
                    break;
                case 4:
                    currenTypeName = Lang.Ins.Get("经验");
                    break;
                case 5:
                    currenTypeName = Lang.Ins.Get("门派贡献");
                    break;
                default:
                    break;
            }
            return currenTypeName;
        }

        public void BagDropItem(int idx)
        {
            // Removes the slot and subtracts its whole stack from the item's total.
            if (itemDic.TryGetValue(idx, out var item))
            {
                itemDic.Remove(idx);
                UpdateItemCount(item.itemId, -item.count);
            }
        }

        public void EquipDropItem(int idx)
        {
            if (equipDic.TryGetValue(idx, out var item))
            {
                // Same as BagDropItem for the equipment bag, also removing the entry from
                // equipList.
                equipList.Remove(item);
                equipDic.Remove(idx);
                UpdateItemCount(item.itemId, -item.count);
            }
        }

        public List<CommonItemData> MergeData(List<CommonItemData> lst)
        {
            // A null or empty input is returned as it is, not as a new list.
            if (lst == null || lst.Count == 0)
            {
                return lst;
            }

            List<CommonItemData> list = new List<CommonItemData>();
            Dictionary<int, int> indexDict = new Dictionary<int, int>();
            for (int i = 0; i < lst.Count; i++)
            {
                var item = lst[i];
                var id = item.Id;
                // The first occurrence of an id sets its position. Each later entry with the same
                // id is combined into it with CommonItemData's + operator, so ids come out unique
                // in first-seen order.
                if (indexDict.ContainsKey(id))
                {
                    list[indexDict[id]] += item;
                }
                else
                {
                    indexDict.Add(id, list.Count);
                    var data = new CommonItemData(item);
                    list.Add(data);
                }
            }

            return list;
        }

        public void SetValuesData(ValuesProto valuesProto)
        {
            // Values are rebuilt from parallel Type and Value lists; a proto with no Type leaves
            // valuesDic empty.
            valuesDic.Clear();

            if (valuesProto.Type == null) return;

            for (int k = 0, len = valuesProto.Type.Count; k < len; k++)
            {
                SetSingleValues(valuesProto.Type[k], new BigInt(valuesProto.Value[k]), true);
            }
        }

        public void SetSingleValues(int type, BigInt value, bool inited)
        {
            // An existing entry is updated through Set, so the BigInt object already in valuesDic
            // stays the same one that GetValues handed out. Two events follow: a general one with
            // the type and a per-type dynamic one.
            if (valuesDic.TryGetValue(type, out var val))
            {
                valuesDic[type].Set(value);
            }
            else
            {
                valuesDic.Add(type, value.Clone());
            }

            EventModule.Ins.TriggerEvent(EventId.View_CurrencyChange, arg1: type);
            EventModule.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.CurrencyChangeEventKey, type));
        }

        public void SetSpecialCurrency(int type, BigIntProto value)
        {
            // Unlike SetSingleValues, this replaces the stored object, so a BigInt obtained
            // earlier from GetValues keeps the old value.
            valuesDic[type] = new BigInt(value);
            EventModule.Ins.TriggerEvent(EventId.View_CurrencyChange, arg1: type);
            EventModule.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.CurrencyChangeEventKey, type));
        }


        public bool IsCurrency(int itemId)
        {
            // Any id with an entry in valuesDic counts as a currency, so the answer depends on the
            // last SetValuesData.
            return valuesDic.ContainsKey(itemId);
        }

        public BigInt GetValues(CurrencyType type)
        {
            return GetValues((int)type);
        }

        public BigInt GetValues(int type)
        {
            if (valuesDic.TryGetValue(type, out var value))
            {
                return value;
            }

            // A missing type yields a new zero each call; it is not stored.
            return new BigInt(0);
        }

        public string GetValuesStr(int type)
        {
            var result = "";
            BigInt value;

            if (valuesDic.TryGetValue(type, out value))
            {
                // Type 1 and CrossPartyCoin use ToNumberStr(3), and other currencies use
                // ToString(2). Ids that are not currencies fall back to GetBagItemCount, including
                // worn equipment.
                if (type == 1 || type == (int)CurrencyType.CrossPartyCoin)
                {
                    result = value.ToNumberStr(3);
                }
                else
                {
                    result = value.ToString(2);
                }
            }
            else
            {
                result = this.GetBagItemCount(type).ToString();
            }

            return result;
        }

        public string GetValuesStr(CurrencyType type)
        {
            return GetValuesStr((int)type);
        }

        public string GetItemValueStr(int itemId, long count)
        {
            // Id 1 goes through ToNumberStr, and currencies plus id 4 through BigInt.ToString.
            // Other ids print the raw count. Only this long overload treats id 4 this way.
            if (itemId == 1)
                return BigInt.ToNumberStr(count);
            else if (IsCurrency(itemId) || itemId == 4 /*经验道具*/)
                return BigInt.ToString(count);
            else
                return count.ToString();
        }

        public string GetItemValueStr(int itemId, BigInt count)
        {
            if (itemId == 1)
                return count.ToNumberStr();
            else if (IsCurrency(itemId))
                return count.ToString();
            else
                return count.ToInt().ToString();
        }

        public string GetItemValueStr(int itemId, int count)
        {
            if (itemId == 1)
                return BigInt.ToNumberStr(count);
            else if (IsCurrency(itemId))
                return BigInt.ToString(count);
            else
                return count.ToString();
        }
        #region 卡牌数据处理

        /// <summary>
        /// Card stacks are never added to itemCountDic, so GetBagItemCount does not see them.
        /// </summary>
        public int CardCount => cardList.Count;
        public int CardMaxCount { get; private set; }

        Dictionary<int, ItemEntity> cardDic = new Dictionary<int, ItemEntity>();
        List<ItemEntity> cardList = new List<ItemEntity>();

        public void SetCardData(InventoryProto proto, int maxSize, int page, bool isLastPage)
        {
            // Same paging as SetBagData, but with no open-slot counter; CardMaxCount comes from
            // maxSize.
            if (proto.Idx == null) return;

            if (page == 1)
            {
                if (maxSize > 0) CardMaxCount = maxSize;
                cardDic.Clear();
                cardList.Clear();
            }

            ItemEntity item;
            for (int k = 0; k < proto.Idx.Count; k++)
            {
                item = new ItemEntity(proto.Item[k]);
                if (!item.isEmpty)
                {
                    item.idx = proto.Idx[k];
                    item.stashType = StashType.Bag;
                    cardDic.Add(proto.Idx[k], item);
                    cardList.Add(item);
                }
            }

            if (isLastPage)
            {
                EventModule.Ins.TriggerEvent(EventId.View_CardBagInited);
            }
        }

        // 单项数据进行刷新
        public ItemEntity AddNewCardItemData(int idx, ItemProto itemproto)
        {
            ItemEntity item = new ItemEntity(itemproto);
            if (item.isEmpty) return item;

            item.stashType = StashType.Bag;
            item.idx = idx;

            // A replaced card keeps its position in cardList, so list order stays stable across
            // updates.
            if (cardDic.TryGetValue(idx, out var source))
            {
                int index = cardList.IndexOf(source);
                cardList[index] = item;
                cardDic[idx] = item;
            }
            else
            {
                cardDic.Add(idx, item);
                cardList.Add(item);
            }

            return item;
        }

        public void ChangeCardItemData(int idx, int count)
        {
            ItemEntity item;
            if (cardDic.TryGetValue(idx, out item))
            {
                int lastCount = (int)item.count;
                // Any count of 0 or below removes the card; unlike the bag version, no total is
                // touched and no auto-use runs.
                if (count <= 0)
                {
                    cardDic.Remove(idx);
                    cardList.Remove(item);
                    return;
                }
                else
                {
                    item.count = count;
                }
            }
        }

        public void ModifyCardItemData(Dictionary<int, ItemProto> newAdd, Dictionary<int, int> change)
        {
            if (newAdd.Count == 0 && change.Count == 0)
            {
                return;
            }
            // Additions run before changes, so a change for a slot added in the same batch applies
            // to the new entry.
            foreach (var item in newAdd)
            {
                BagData.Ins.AddNewCardItemData(item.Key, item.Value);
            }

            foreach (var item in change)
            {
                BagData.Ins.ChangeCardItemData(item.Key, item.Value);
            }
        }

        public Dictionary<int, ItemEntity> GetAllCard()
        {
            return cardDic;
        }

        public ItemEntity GetCardByIndex(int index)
        {
            if (cardDic.ContainsKey(index))
                return cardDic[index];
            return null;
        }

        public long GetCardCountForItemId(int itemId)
        {
            long count = 0;
            foreach (var card in cardDic)
            {
                // Sums stack sizes of every card with this table id.
                if (card.Value.itemBaseDB.id == itemId)
                {
                    count += card.Value.count;
                }
            }
            return count;
        }

        public ItemEntity GetCardByDB(int id)
        {
            foreach (var card in cardList)
            {
                if (card.itemBaseDB.id == id)
                {
                    return card;
                }
            }
            return null;
        }
        #endregion

        #region 器灵数据处理

        public int WeaponSpiritCount => weaponSpiritList.Count;
        public int WeaponSpiritMaxCount { get; private set; }

        Dictionary<int, ItemEntity> weaponSpiritDic = new Dictionary<int, ItemEntity>();
        List<ItemEntity> weaponSpiritList = new List<ItemEntity>();

        /// <summary>
        /// Same paging as SetCardData, for weapon spirits.
        /// </summary>
        public void SetWeaponSpiritData(InventoryProto proto, int maxSize, int page, bool isLastPage)
        {
            if (proto.Idx == null) return;

            if (page == 1)
            {
                if (maxSize > 0) WeaponSpiritMaxCount = maxSize;
                weaponSpiritDic.Clear();
                weaponSpiritList.Clear();
            }

            ItemEntity item;
            for (int k = 0; k < proto.Idx.Count; k++)
            {
                item = new ItemEntity(proto.Item[k]);
                if (!item.isEmpty)
                {
                    item.stashType = StashType.Bag;
                    item.idx = proto.Idx[k];
                    weaponSpiritDic.Add(proto.Idx[k], item);
                    weaponSpiritList.Add(item);
                }
            }

            if (isLastPage)
            {
                EventModule.Ins.TriggerEvent(EventId.View_WeaponSpiritBagInited);

            }
        }

        public ItemEntity AddNewWeaponSpiritItemData(int idx, ItemProto itemProto)
        {
            ItemEntity item = new ItemEntity(itemProto);
            if (item.isEmpty)
            {
                return item;
            }

            item.stashType = StashType.Bag;
            item.idx = idx;
            // A replaced entry keeps its position in weaponSpiritList.
            if (weaponSpiritDic.TryGetValue(idx, out var source))
            {
                int index = weaponSpiritList.IndexOf(source);
                weaponSpiritList[index] = item;
                weaponSpiritDic[idx] = item;
            }
            else
            {
                weaponSpiritDic.Add(idx, item);
                weaponSpiritList.Add(item);
            }

            return item;
        }

        public void ChangeWeaponSpiritItemData(int idx, int count)
        {
            ItemEntity item;
            if (weaponSpiritDic.TryGetValue(idx, out item))
            {
                // A count of 0 or below removes the entry.
                if (count <= 0)
                {
                    weaponSpiritDic.Remove(idx);
                    weaponSpiritList.Remove(item);
                    return;
                }
                else
                {
                    item.count = count;
                }
            }
        }

        public void ModifyWeaponSpiritItemData(Dictionary<int, ItemProto> newAdd, Dictionary<int, int> change)
        {
            if (newAdd.Count == 0 && change.Count == 0)
            {
                return;
            }
            foreach (var item in newAdd)
            {
                BagData.Ins.AddNewWeaponSpiritItemData(item.Key, item.Value);
            }

            foreach (var item in change)
            {
                BagData.Ins.ChangeWeaponSpiritItemData(item.Key, item.Value);
            }
        }

        public Dictionary<int, ItemEntity> GetAllWeaponSpirit()
        {
            return weaponSpiritDic;
        }

        public ItemEntity GetWeaponSpiritByIndex(int index)
        {
            if (weaponSpiritDic.ContainsKey(index))
                return weaponSpiritDic[index];
            return null;
        }

        public long GetWeaponSpiritCountByItemId(int itemId)
        {
            long count = 0;
            foreach (var card in weaponSpiritDic)
            {
                // Only spirits whose ActorId is 0 or below are counted.
                if (card.Value.weaponSpiritProto.ActorId <= 0 && card.Value.itemBaseDB.id == itemId)
                {
                    count += card.Value.count;
                }
            }
            return count;
        }

        public ItemEntity GetWeaponSpiritById(int id)
        {
            foreach (var card in weaponSpiritList)
            {
                if (card.itemBaseDB.id == id)
                {
                    return card;
                }
            }
            return null;
        }

        public ItemEntity GetWeaponSpiritDBById(int id)
        {
            // Builds an entity from a table id with ActorId -1, level 0 and star 1; it is not
            // added to any collection.
            ItemEntity itemEntity = new ItemEntity(id);
            itemEntity.weaponSpiritProto = new WeaponSoulProto()
            {
                ActorId = -1,
                Level = 0,
                Star = 1
            };
            return itemEntity;
        }

        public List<ItemEntity> GetWeaponSpiritListById(int id)
        {
            List<ItemEntity> itemEntityList = new List<ItemEntity>();
            foreach (var card in weaponSpiritList)
            {
                if (card.itemBaseDB.id == id)
                {
                    itemEntityList.Add(card);
                }
            }

            return itemEntityList;
        }

        public void WeaponSpiritDropItem(int idx)
        {
            if (weaponSpiritDic.TryGetValue(idx, out var item))
            {
                weaponSpiritDic.Remove(idx);
                weaponSpiritList.Remove(item);
            }
        }

        public void WeaponSpiritSpiltItem(int sourceIdx, int targetIdx, int count, bool bound)
        {
            // The source slot must exist and the target slot must be free, or the lookup result is
            // null or Dictionary.Add throws. The source loses count and the copy at targetIdx
            // gains it, so the combined stack size is unchanged.
            ItemEntity source = GetWeaponSpiritByIndex(sourceIdx);
            ItemEntity item = source.CopyFrom();
            item.idx = targetIdx;
            item.count = count;
            item.Bound = bound;
            source.count -= count;
            weaponSpiritDic.Add(targetIdx, item);
            weaponSpiritList.Add(item);

            EventModule.Ins.TriggerEvent(EventId.View_WeaponSpiritBagItemChange);
        }
        #endregion


        #region 石头数据处理

        public int ImmortalStoneMaxCount { get; private set; }
        /// <summary>
        /// Sum of Size over the stone pages received; it bounds GetFirstStoneSolt.
        /// </summary>
        public int ImmortalStoneCount = 0;

        Dictionary<int, ItemEntity> immortalStoneDic = new Dictionary<int, ItemEntity>();
        List<ItemEntity> immortalStoneList = new List<ItemEntity>();
        /// <summary>
        /// Returns the lowest free stone-bag slot below ImmortalStoneCount, or -1 when none is
        /// free.
        /// </summary>
        public int GetFirstStoneSolt()
        {
            int idx = -1;
            for (int i = 0; i < ImmortalStoneCount; i++)
            {
                if (immortalStoneDic.ContainsKey(i))
                    continue;
                idx = i;
                break;
            };
            return idx;
        }


        public void SetimmortalStoneData(InventoryProto proto, int maxSize, int page, bool isLastPage)
        {
            // Page 1 takes the old stones' counts off itemCountDic before clearing, so reloading
            // the stone bag does not count them twice. ImmortalStoneCount restarts and then adds
            // each page's Size.
            if (proto.Idx == null) return;

            if (page == 1)
            {
                if (maxSize > 0) ImmortalStoneMaxCount = maxSize;
                foreach (var old in immortalStoneDic.Values)
                {
                    if (itemCountDic.ContainsKey(old.itemId)) UpdateItemCount(old.itemId, -old.count);
                }
                immortalStoneDic.Clear();
                immortalStoneList.Clear();
                ImmortalStoneCount = 0;
            }

            ItemEntity item;
            var size = proto.Idx.Count;
            ImmortalStoneCount += proto.Size;
            for (int k = 0; k < size; k++)
            {
                item = new ItemEntity(proto.Item[k]);
                if (!item.isEmpty)
                {
                    item.stashType = StashType.Bag;
                    item.idx = proto.Idx[k];
                    immortalStoneDic.Add(proto.Idx[k], item);
                    immortalStoneList.Add(item);
                    // Stone pages add their counts to itemCountDic. Clean does not clear
                    // immortalStoneDic, and page 1 takes off the counts of the stones it clears.
                    if (!itemCountDic.TryGetValue(item.itemId, out var lastCount))
                    {
                        itemCountDic.Add(item.itemId, item.count);
                    }
                    else
                    {
                        itemCountDic[item.itemId] += item.count;
                    }
                }
            }

            if (isLastPage)
            {
                EventModule.Ins.TriggerEvent(EventId.View_ImmortalBagInited);
            }
        }

        /// <summary>
        /// An empty proto returns without changing the stone bag. A replaced stone keeps its list
        /// position.
        /// </summary>
        public ItemEntity AddImmortalStoneItemData(int idx, ItemProto itemProto)
        {
            ItemEntity item = new ItemEntity(itemProto);
            if (item.isEmpty)
            {
                return item;
            }
            item.stashType = StashType.Bag;
            item.idx = idx;
            if (immortalStoneDic.TryGetValue(idx, out var source))
            {
                if (itemCountDic.ContainsKey(source.itemId)) UpdateItemCount(source.itemId, -source.count);
                int index = immortalStoneList.IndexOf(source);
                immortalStoneList[index] = item;
                immortalStoneDic[idx] = item;
            }
            else
            {
                immortalStoneDic.Add(idx, item);
                immortalStoneList.Add(item);
            }
            // The new stone's count is added. The count of a stone it replaces in the same slot
            // was taken off above.
            if (!itemCountDic.TryGetValue(item.itemId, out var lastCount))
            {
                itemCountDic.Add(item.itemId, item.count);
            }
            else
            {
                itemCountDic[item.itemId] += item.count;
            }
            return item;
        }

        public void ChangeImmortalStoneItemData(int idx, int count)
        {
            if (immortalStoneDic.TryGetValue(idx, out var item))
            {
                // A count of 0 or below removes the stone and subtracts its whole stack. Otherwise
                // the total moves by the difference: a stack going from 5 to 2 lowers it by 3.
                if (count <= 0)
                {
                    immortalStoneDic.Remove(idx);
                    immortalStoneList.Remove(item);
                    // Removal and change adjust the total by the actual difference in stack size.
                    if (itemCountDic.ContainsKey(item.itemId))
                    {
                        itemCountDic[item.itemId] -= item.count;
                    }
                    return;
                }
                else
                {
                    long lastCount = item.count;
                    item.count = count;
                    if (!itemCountDic.ContainsKey(item.itemId))
                    {
                        itemCountDic.Add(item.itemId, count);
                    }
                    else
                    {
                        itemCountDic[item.itemId] += count - lastCount;
                    }
                }
            }
        }

        /// <summary>
        /// Additions run before changes, as in ModifyCardItemData.
        /// </summary>
        public void ModifyImmortalStoneItemData(Dictionary<int, ItemProto> newAdd, Dictionary<int, int> change)
        {
            if (newAdd.Count == 0 && change.Count == 0)
            {
                return;
            }
            foreach (var item in newAdd)
            {
                BagData.Ins.AddImmortalStoneItemData(item.Key, item.Value);
            }

            foreach (var item in change)
            {
                BagData.Ins.ChangeImmortalStoneItemData(item.Key, item.Value);
            }
        }

        public Dictionary<int, ItemEntity> GetAllImmortalStone()
        {
            // Returns the live dictionary; callers that change it bypass itemCountDic.
            return immortalStoneDic;
        }

        public List<ItemEntity> GetAllImmortalStoneList()
        {
            return immortalStoneList;
        }

        public List<ItemEntity> GetAllStoneList()
        {
            return stoneList;
        }
        public ItemEntity GetImmortalStoneByIndex(int index)
        {
            if (immortalStoneDic.ContainsKey(index))
                return immortalStoneDic[index];
            return null;
        }
        public ItemEntity GetEquipByIndex(int index)
        {
            if (equipDic.ContainsKey(index))
                return equipDic[index];
            return null;
        }
        public long GetImmortalStoneCountByItemId(int itemId)
        {
            long count = 0;
            foreach (var card in immortalStoneDic)
            {
                // Stones are filtered through weaponSpiritProto.ActorId when they carry one, like
                // weapon spirits.
                if ((card.Value.weaponSpiritProto == null || card.Value.weaponSpiritProto.ActorId <= 0) && card.Value.itemBaseDB.id == itemId)
                {
                    count += card.Value.count;
                }
            }
            return count;
        }

        public ItemEntity GetImmortalStoneById(int id)
        {
            // Returns the first stone in list order with this table id.
            foreach (var card in immortalStoneList)
            {
                if (card.itemBaseDB.id == id)
                {
                    return card;
                }
            }
            return null;
        }


        public ItemEntity GetImmortalStoneDBById(int id)
        {
            // Builds an entity at strengthen level 0 that is not added to the stone bag.
            ItemEntity itemEntity = new ItemEntity(id);
            itemEntity.ImmortalStoneProto = new ImmortalStoneProto()
            {
                QhLevel = 0,
            };
            return itemEntity;
        }

        public List<ItemEntity> GetImmortalStoneListById(int id)
        {
            List<ItemEntity> itemEntityList = new List<ItemEntity>();
            foreach (var card in immortalStoneList)
            {
                if (card.itemBaseDB.id == id)
                {
                    itemEntityList.Add(card);
                }
            }

            return itemEntityList;
        }

        public void ImmortalStoneDropItem(int idx)
        {
            // Removes the slot and subtracts its whole stack from the item's total.
            if (immortalStoneDic.TryGetValue(idx, out var item))
            {
                immortalStoneDic.Remove(idx);
                immortalStoneList.Remove(item);
                if (itemCountDic.ContainsKey(item.itemId))
                {
                    itemCountDic[item.itemId] -= item.count;
                }
            }
        }

        public void ImmortalStoneSpiltItem(int sourceIdx, int targetIdx, int count, bool bound)
        {
            // The stack is only divided, so itemCountDic is left unchanged. The source slot must
            // exist and the target slot must be free. Unlike WeaponSpiritSpiltItem, no event is
            // raised.
            ItemEntity source = GetImmortalStoneByIndex(sourceIdx);
            ItemEntity item = source.CopyFrom();
            item.idx = targetIdx;
            item.count = count;
            item.Bound = bound;
            source.count -= count;
            immortalStoneDic.Add(targetIdx, item);
            immortalStoneList.Add(item);
        }
        #endregion
        /// <summary>
        /// Bag items shown in the bag are split by GetIsTrueHD; GetOtherPropList returns the rest.
        /// </summary>
        public List<ItemEntity> GetCostPropList()
        {
            var newlst = new List<ItemEntity>();
            foreach (var item in itemDic.Values)
            {

                if (item.itemBaseDB.isShowToBag == 1 && GetIsTrueHD(item.itemType))
                {
                    newlst.Add(item);
                }
            }

            return newlst;
        }

        public List<ItemEntity> GetOtherPropList()
        {
            var newlst = new List<ItemEntity>();
            foreach (var item in itemDic.Values)
            {
                if (item.itemBaseDB.isShowToBag == 1 && !GetIsTrueHD(item.itemType))
                {
                    newlst.Add(item);
                }
            }

            return newlst;
        }
        public bool GetIsTrueHD(ItemType type)
        {
            // Only these item types can light the bag red dot and appear in GetCostPropList.
            if (type == ItemType.Specialitem
            || type == ItemType.BuffItem
            || type == ItemType.PrizeItem
            || type == ItemType.AddFrameItem
            || type == ItemType.AddTitleItem
            || type == ItemType.Call
            || type == ItemType.Idle
            || type == ItemType.SelectChest
            )
                return true;
            else
                return false;
        }
        public void InitHD()
        {
            // The node is created and wired only once. Its state comes from CheckHD and is
            // recomputed when any of the three registered events fires.
            if (HDManager.Ins.GetHDNode(HDManager.GetHDID(HDNodeID.SystemBag_1)) == null)
            {
                var node = HDManager.Ins.GetHDNode(HDManager.GetHDID(HDNodeID.SystemBag_1), true);
                node.SetFunc(CheckHD);
                node.RegisterEvent(EventId.View_BagItemShowToBagChange);
                node.RegisterEvent(EventId.View_BagItemUse);
                node.RegisterEvent(EventId.View_BagInited);
            }
        }
        /// <summary>
        /// The bag red dot shows only once the bag system is open and at least one shown consumable
        /// with a count above 0 passes IsBoxCanUse.
        /// </summary>
        public bool CheckHD()
        {
            if (!SystemOpener.Ins.IsOpened(SystemId.BAG))
                return false;
            foreach (var item in itemDic.Values)
            {
                if (item.itemBaseDB.isShowToBag == 1 && item.count > 0 && IsBoxCanUse(item) && GetIsTrueHD(item.itemType))
                {
                    return true;
                }
            }
            return false;
        }

        public void InitHdWatch()
        {
            // Runs StarLoop on a repeating timer with an interval of 1.
            Timer.Loop(1, StarLoop);
        }
        public void StarLoop()
        {
            // Example: with MaxTime 30, every 30th tick refreshes the bag red dot, in addition to
            // the event-driven refreshes.
            AddTime++;
            if (AddTime >= MaxTime)
            {
                AddTime = 0;
                HDManager.Ins.GetHDNode(HDManager.GetHDID(HDNodeID.SystemBag_1))?.FreshState();
            }
        }
        public bool IsBoxCanUse(ItemEntity item)
        {
            // An itemId of -1 is never usable.
            if (item.itemId == -1)
            {
                return false;
            }
            if (item.itemBaseDB.limit != null && item.itemBaseDB.limit != "")
            {
                // A non-empty limit is split on '=', and its second part is read as a system id
                // that must be open.
                string[] strArray = item.itemBaseDB.limit.Split('=');
                if (!SystemOpener.Ins.IsOpened(strArray[1].ToInt()))
                    return false;
            }
            if (item.itemType == ItemType.Call)
            {
                var itemUse = ((CallItemDB)item.itemBaseDB).calls;
                // calls is split on '_', and each entry's part before '=' is read as a call type.
                // The item is usable as soon as one listed system is open. Unknown types are
                // skipped, and false is returned when none is open.
                string[] strArray1 = itemUse.Split('_');
                for (int index = 0; index < strArray1.Length; ++index)
                {
                    var str = strArray1[index];
                    switch (str.Split("=")[0].ToInt())
                    {
                        // The entry type is the summon pool (CallType); the item is usable once
                        // that summon system is open.
                        case CallType.CallActor:
                            if (SystemOpener.Ins.IsOpened(SystemId.CALL_ACTOR))
                                return true;
                            break;
                        case CallType.CallEquip:
                            if (SystemOpener.Ins.IsOpened(SystemId.CALL_EQUIP))
                                return true;
                            break;
                        case CallType.CallPet:
                            if (SystemOpener.Ins.IsOpened(SystemId.CALL_PET))
                                return true;
                            break;
                        case CallType.CallCard:
                            if (SystemOpener.Ins.IsOpened(SystemId.CALL_CARD))
                                return true;
                            break;
                        case CallType.CallRune:
                            if (SystemOpener.Ins.IsOpened(SystemId.CALL_RUNE))
                                return true;
                            break;
                        case CallType.CallRing:
                            if (SystemOpener.Ins.IsOpened(SystemId.CALL_RING))
                                return true;
                            break;
                        case CallType.CallEncounter:
                            if (SystemOpener.Ins.IsOpened(SystemId.ENCOUNTER))
                                return true;
                            break;
                        case CallType.CallNecklace:
                            if (SystemOpener.Ins.IsOpened(SystemId.CALL_NECKLACE))
                                return true;
                            break;
                    }
                }

                return false;
            }
            // Non-summon items pass once the limit check passes.
            return true;
        }
    }
}
