/*
 * Holds client-side logic for immortal stones in eight slots: the set of cost item ids, equip
 * eligibility, one-tap wearing and forging, dismantle reward totals, max-level checks and red-dot
 * (HD) nodes. Slot and inventory state is read from BagData, and actions go out through
 * ImmortalStoneRequester. Initialize fills the cost ids before InitHD runs, because the forge
 * nodes subscribe to a change event for each cost id. If the parent Immortal_Stone node does not
 * exist yet, InitHD is deferred until Meridian_HDINIT.
 */
using System;
using System.Collections.Generic;
using AOT;
using Google.Protobuf.Collections;
using HotUpdate.Event;
using UnityEngine;
using Random = UnityEngine.Random;
using System.Linq;

namespace HotUpdate.Play
{
    public class ImmortalStoneData : DataSingleton<ImmortalStoneData>
    {
        public override void Initialize()
        {
            base.Initialize();
            // Must run before InitHD, or the forge nodes would register no bag-item events.
            InitCost();
            if (HDManager.Ins.GetHDNode(HDManager.GetHDID(HD.Immortal_Stone)) == null)
            {
                EventModule.Ins.WatchEvent(EventId.Meridian_HDINIT, InitHD, 1);
            }
            else
            {
                InitHD();
            }
        }

        public override void Clean()
        {
            base.Clean();
        }

        /// <summary>
        /// Collects the distinct item ids used in every level-rate row's costs. Each entry's text
        /// before the first '=' is the id; for example "3001=50" adds 3001. Ids already present are
        /// skipped.
        /// </summary>
        public void InitCost()
        {
            costId.Clear();
            var dbs = DB.GetAll<ImmortalStoneLevelAttrRateDB>();
            foreach (var v1 in dbs)
            {
                foreach (var v in v1.Value.COST_item)
                {
                    if (!costId.Contains(v.Split('=')[0].ToInt()))
                    {
                        costId.Add(v.Split('=')[0].ToInt());
                    }
                }
            }
        }

        /// <summary>
        /// True only for an ImmortalStone item whose needLevel is at most the meridian Stage.
        /// Example: needLevel 3 with Stage 3 gives true, and with Stage 2 gives false.
        /// </summary>
        public bool IsCanEquip(ItemEntity item)
        {
            if (item.itemType == ItemType.ImmortalStone)
            {
                if ((item.itemBaseDB as ImmortalStoneDB).needLevel <= ManagedSingleton<MeridianData>.Ins.Stage)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// For each of slots 0–7, a Wear request for the slot's first candidate is sent when the
        /// slot is empty and has candidates, or when StonePosSort ranks that candidate before the
        /// equipped stone. A separate request goes out per slot, and the tip appears only when no
        /// slot produced one.
        /// </summary>
        public void FastEquip()
        {
            int index = 0;
            for (int i = 0; i < 8; i++)
            {
                var item = ManagedSingleton<BagData>.Ins.GetStoneItemByIdx(i);
                var posStones = ManagedSingleton<BagData>.Ins.GetPosStoneItemByIdx(i);
                if ((item == null && posStones.Count > 0) ||
                    (item != null && posStones.Count > 0 &&
                     ManagedSingleton<BagData>.Ins.StonePosSort(posStones[0], item) < 0))
                {
                    BaseRequester<ImmortalStoneRequester>.Ins.Wear(posStones[0].idx);
                    index++;
                }
            }

            if (index == 0)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("当前仙石已是最佳方案"));
            }
        }

        /// <summary>
        /// Returns the slot indices 0 through 7 in order.
        /// </summary>
        public List<int> GetStoneTab()
        {
            List<int> tabInfo = new List<int>();
            for (int i = 0; i < 8; i++)
            {
                tabInfo.Add(i);
            }

            return tabInfo;
        }

        /// <summary>
        /// Totals what dismantling the given stones yields, keyed by item id. Each stone's row is
        /// matched on quality, tier and enhance level; its currency, item rewards and stoneCount
        /// copies of the stone itself are added up. Example: two stones each giving currency 1 ×100
        /// merge into one entry of 200. Stones with no matching row add nothing, and empty input
        /// returns an empty list.
        /// </summary>
        public List<ItemEntity> GetEquipResloveReward(List<ItemEntity> props)
        {
            var dbs = DB.GetAll<ImmortalStoneLevelAttrRateDB>();
            Dictionary<int, ItemEntity> itemDic = new Dictionary<int, ItemEntity>();

            if (props.Count == 0)
            {
                return itemDic.Values.ToList();
            }

            foreach (var v in props)
            {
                var resloveDB = GetEquipResloveDB((v.itemBaseDB as ImmortalStoneDB).quality,
                    (v.itemBaseDB as ImmortalStoneDB).jieLevel, v.ImmortalStoneProto.QhLevel);
                if (resloveDB != null)
                {
                    if (resloveDB.PRIZE_CurrencyStruct1 != null)
                    {
                        foreach (var currency in resloveDB.PRIZE_CurrencyStruct1)
                        {
                            ItemEntity cItem = new ItemEntity(currency.Key, currency.Value);
                            // The first entity stored for an id is created here and then has its
                            // count increased in place, so the caller's items are never changed.
                            if (itemDic.ContainsKey(cItem.itemId))
                            {
                                itemDic[cItem.itemId].count += cItem.count;
                            }
                            else
                            {
                                itemDic.Add(cItem.itemId, cItem);
                            }
                        }
                    }

                    if (resloveDB.PRIZE_ItemStruct != null)
                    {
                        foreach (var itemStruct in resloveDB.PRIZE_ItemStruct)
                        {
                            ItemEntity iItem = new ItemEntity(itemStruct.Key, itemStruct.Value);
                            if (itemDic.ContainsKey(iItem.itemId))
                            {
                                itemDic[iItem.itemId].count += iItem.count;
                            }
                            else
                            {
                                itemDic.Add(iItem.itemId, iItem);
                            }
                        }
                    }


                    if (resloveDB.stoneCount > 0)
                    {
                        if (itemDic.ContainsKey(v.itemId))
                        {
                            itemDic[v.itemId].count += resloveDB.stoneCount;
                        }
                        else
                        {
                            itemDic.Add(v.itemId, new ItemEntity(v.itemId, resloveDB.stoneCount));
                        }
                    }
                }
            }

            return itemDic.Values.ToList();
        }

        /// <summary>
        /// Linear scan that returns the first row matching all three keys, or null when none match.
        /// </summary>
        public ImmortalStoneResolveDB GetEquipResloveDB(int Qua, int Jie, int qhlevel)
        {
            var dbs = DB.GetAll<ImmortalStoneResolveDB>();
            foreach (var db in dbs)
            {
                if (db.Value.quality == Qua && db.Value.jieLevel == Jie && db.Value.qhLevel == qhlevel)
                {
                    return db.Value;
                }
            }

            return null;
        }
    
   
        /// <summary>
        /// Greedy batch enhance. Stones are visited in the order GetAllStoneList returns them. A
        /// stone is accepted only if each cost for its next enhance level, added to what earlier
        /// accepted stones already reserved, fits what is held. Example: with 1000 gold and two
        /// stones costing 600 each, the first is accepted, the second is refused because 1200 &gt;
        /// 1000, and one Forge request is sent for the first.
        /// </summary>
        public void FastForge()
        {
            var allStones = ManagedSingleton<BagData>.Ins.GetAllStoneList();
            if (allStones.Count == 0)
            {
                return;
            }

            Dictionary<int, int> costDic = new Dictionary<int, int>();
            List<int>canUpIds = new List<int>();
            
            foreach (var item in allStones)
            {
                var stoneDB = DB.Get<ImmortalStoneDB>(item.itemId);
                List<int> itemIds = new List<int>();
                List<int> costCounts = AttrUtils.GetItemCost(stoneDB, item.ImmortalStoneProto.QhLevel + 1,
                    ref itemIds);
                // A stone with no cost entries for its next level is skipped and never sent.
                if (itemIds.Count > 0)
                {
                    bool isEnough = true;
                    for (int i = 0; i < itemIds.Count; i++)
                    {
                        // Currencies are checked against GetValues and other items against bag
                        // counts. The two checks in each branch cover ids already reserved and ids
                        // not yet reserved.
                        if (ManagedSingleton<BagData>.Ins.IsCurrency(itemIds[i]))
                        {
                            if (costDic.ContainsKey(itemIds[i]) &&
                                costCounts[i] + costDic[itemIds[i]] > ManagedSingleton<BagData>.Ins.GetValues(itemIds[i]))
                            {
                                isEnough = false;
                                break;
                            }
                            if (!costDic.ContainsKey(itemIds[i]) &&
                                costCounts[i] > ManagedSingleton<BagData>.Ins.GetValues(itemIds[i]))
                            {
                                isEnough = false;
                                break;
                            }
                        }
                        else
                        {
                            if (costDic.ContainsKey(itemIds[i]) &&
                                costCounts[i] + costDic[itemIds[i]] > ManagedSingleton<BagData>.Ins.GetBagItemCount(itemIds[i]))
                            {
                                isEnough = false;
                                break;
                            }
                            if (!costDic.ContainsKey(itemIds[i]) &&
                                costCounts[i] > ManagedSingleton<BagData>.Ins.GetBagItemCount(itemIds[i]))
                            {
                                isEnough = false;
                                break;
                            }
                        }
                    }

                    // Costs are reserved only after every id has passed, so a refused stone
                    // reserves nothing.
                    if (isEnough)
                    {
                        for (int i = 0; i < itemIds.Count; i++)
                        {
                            if (costDic.ContainsKey(itemIds[i]))
                            {
                                costDic[itemIds[i]] += costCounts[i];
                            }
                            else
                            {
                                costDic.Add(itemIds[i], costCounts[i]);
                            }
                        }

                        canUpIds.Add(item.idx);
                    }
                }
            }

            if (canUpIds.Count == 0)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("材料不足，无法升星"));
                return;
            }

            BaseRequester<ImmortalStoneRequester>.Ins.Forge(true, false, canUpIds);
        }

        /// <summary>
        /// Not at max if any level-rate row has the same needLevel and level QhLevel + 1; for
        /// example, QhLevel 4 looks for a level-5 row. An item whose db is not an ImmortalStoneDB
        /// counts as max.
        /// </summary>
        public bool IsMaxLevel(ItemEntity equipData)
        {
            var qhDB = equipData.itemBaseDB as ImmortalStoneDB;
            if (qhDB == null)
                return true;
            var dbs = DB.GetAll<ImmortalStoneLevelAttrRateDB>();
            foreach (var db in dbs)
            {
                if (db.Value.needLevel == qhDB.needLevel &&
                    db.Value.level == equipData.ImmortalStoneProto.QhLevel + 1)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Builds two red-dot branches under Immortal_Stone. One is immortal_stone_qh with eight
        /// slot nodes using CheckHD; the other is immortal_stone_forge, then forge node 9, then
        /// eight slot nodes using CheckForgeHD. Each node is added only if missing, so calling this
        /// again creates no duplicates. The registered events re-run a node's check, and FreshState
        /// sets its initial state.
        /// </summary>
        public void InitHD()
        {
            if (HDManager.Ins.GetHDNode(HDManager.GetHDID(HD.immortal_stone_qh)) == null)
            {
                HDManager.Ins.AddNode(HDManager.GetHDID(HD.Immortal_Stone),
                    HDManager.GetHDID(HD.immortal_stone_qh));
            }

            for (int i = 0; i < 8; i++)
            {
                if (HDManager.Ins.GetHDNode(HDManager.GetHDID(HD.immortal_stone_qh, i)) == null)
                {
                    // Copies the loop variable so each lambda captures its own slot index.
                    int idx = i;
                    var node = HDManager.Ins.AddNode(HDManager.GetHDID(HD.immortal_stone_qh),
                        HDManager.GetHDID(HD.immortal_stone_qh, i), () => { return CheckHD(idx); });
                    node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.ImmortalStoneChangeEventKey, idx));
                    node.RegisterEvent(EventId.View_ImmortalWear);
                    node.RegisterEvent(EventId.View_ImmortalWearOff);
                    node.RegisterEvent(EventId.View_BagInited);
                    node.RegisterEvent(EventId.Immortal_BGA_GINIT);
                    node.RegisterEvent(EventId.View_RolveStoneOk);
                    node.FreshState();
                }
            }

            if (HDManager.Ins.GetHDNode(HDManager.GetHDID(HD.immortal_stone_forge)) == null)
            {
                HDManager.Ins.AddNode(HDManager.GetHDID(HD.Immortal_Stone),
                    HDManager.GetHDID(HD.immortal_stone_forge));
            }

            // Node 9 is the grouping parent of the eight forge slot nodes, which hang under it
            // rather than directly under immortal_stone_forge.
            if (HDManager.Ins.GetHDNode(HDManager.GetHDID(HD.immortal_stone_forge, 9)) == null)
            {
                HDManager.Ins.AddNode(HDManager.GetHDID(HD.immortal_stone_forge),
                    HDManager.GetHDID(HD.immortal_stone_forge, 9));
            }
            for (int i = 0; i < 8; i++)
            {
                if (HDManager.Ins.GetHDNode(HDManager.GetHDID(HD.immortal_stone_forge, i)) == null)
                {
                    int idx = i;
                    var node = HDManager.Ins.AddNode(HDManager.GetHDID(HD.immortal_stone_forge, 9),
                        HDManager.GetHDID(HD.immortal_stone_forge, i),
                        () => { return CheckForgeHD(idx); });
                    node.RegisterEvent(EventId.View_ImmortalWear);
                    node.RegisterEvent(EventId.View_ImmortalForgeOk);
                    node.RegisterEvent(EventId.View_ImmortalWearOff);
                    node.RegisterEvent(EventId.View_BagInited);
                    node.RegisterEvent(EventId.Meridian_UpUp);
                    node.RegisterEvent(EventId.Immortal_BGA_GINIT);
                    // Any change to a cost item's count re-checks whether this slot can be forged,
                    // which relies on InitCost having filled costId.
                    foreach (var id in costId)
                    {
                        node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.BagItemChangeEventKey, id));
                    }

                    node.FreshState();
                }
            }
        }

        /// <summary>
        /// The slot's equipped stone, possibly null, is passed so BagData can compare the
        /// candidates against it.
        /// </summary>
        bool CheckHD(int type)
        {
            var itemEntity = ManagedSingleton<BagData>.Ins.GetStoneItemByIdx(type);
            return ManagedSingleton<BagData>.Ins.GetPosStoneItemByIdxReturnHD(type, itemEntity);
        }

        bool CheckForgeHD(int type)
        {
            //为空装备
            var itemEntity = ManagedSingleton<BagData>.Ins.GetStoneItemByIdx(type);
            // An empty slot never shows a forge dot.
            if (itemEntity == null)
            {
                return false;
            }
            return ManagedSingleton<BagData>.Ins.IsStoneCanForgeByPos(type);
        }

        /// <summary>
        /// Distinct cost item ids. InitCost clears the list before filling it, so a repeated
        /// Initialize does not duplicate entries.
        /// </summary>
        List<int> costId = new List<int>();
    }
}
