/*
 * Turns the item module's server messages into client state changes: OnInit binds each message id
 * to a handler, and each handler reads its fields from the ByteBuf in a fixed order. The handlers
 * then update BagData and a few other data singletons, and show tips, prize windows or EventModule
 * events for the views. Because fields are read in sequence, moving or dropping a read shifts
 * every value after it. OnBagItemDataChange is the one handler that keeps state in instance
 * fields: it resets them, walks every change record in the buffer, and fires grouped events only
 * after the buffer is empty. Error handlers turn numeric server codes into localized tips, and
 * codes not listed in a switch show nothing unless a default branch exists.
 */
using AOT;
using HotUpdate.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using HotUpdate.Event;
using HotUpdate.Socket;
using Proto;

namespace HotUpdate.Play
{
    /// <summary>
    /// Item-module responder. Handlers are private and reached only through the table filled in
    /// OnInit, and each consumes the whole message it is given.
    /// </summary>
    public class ItemResponser: BaseResponser
    {
        private EquipResolveData equipResolveData;

        /// <summary>
        /// Module number reported to BaseResponser for this responder.
        /// </summary>
        public override int ModId => 5;

        /// <summary>
        /// Scratch values for OnBagItemDataChange, overwritten by every record it reads. Handlers
        /// that read fields of the same names declare their own locals instead.
        /// </summary>
        private int type;
        private int idx;
        private int op;
        private int count;
        private bool cardItemChange;
        private bool weaponSpiritItemChange;
        private bool immortalStoneItemChange;
        private ItemProto itemProto;
        private ItemEntity itemEntity;
        /// <summary>
        /// Per-message change sets, cleared at the start of each OnBagItemDataChange call. The
        /// bag-change event receives a new id list built by ConvertAll, so clearing this list later
        /// does not alter what listeners were given.
        /// </summary>
        private List<ItemEntity> changeItemEntitys = new List<ItemEntity>();
        List<int> changeItemTypes = new List<int>();
        List<int> awakenEquipChange = new List<int>();
        List<int> stoneChange = new List<int>();

        /// <summary>
        /// Binds message ids to handlers. Order of registration does not matter, but each id may
        /// appear once. Two ids, 19 and 30, share one error handler.
        /// </summary>
        protected override void OnInit()
        {
            handlers.Add(1, OnGetBagData);
            handlers.Add(4, OnBagItemDataChange);
            handlers.Add(18, OnItemUseValuesGetOk);
            handlers.Add(13, OnUseItemErr);
            handlers.Add(19, OnResolveItemErr);
            handlers.Add(20, OnResolveItemOk);
            handlers.Add(14, OnItemUseOk);
            handlers.Add(15, OnItemGive);
            handlers.Add(21, OnItemAutoFJOk);
            handlers.Add(9, OnItemSplitErr);
            handlers.Add(10, OnItemSplitOk);
            handlers.Add(22, OnGetEquipData);
            // Both resolve-error messages use the same code table, so codes 1 to 3 mean the same
            // thing for either.
            handlers.Add(30, OnResolveItemErr);
            handlers.Add(31, OnSResolveItemOk);
            handlers.Add(23, OnEquipPutOnErr);
            handlers.Add(24, OnEquipPutOnOk);
            handlers.Add(25, OnEquipTakeOffErr);
            handlers.Add(26, OnEquipTakeOffOk);
            handlers.Add(27, OnEquipIntensifyErr);
            handlers.Add(28, OnEquipIntensifyOk);
            handlers.Add(29, OnEquipIntensifyBroadCast);
            handlers.Add(36, OnWashLockOk);
            handlers.Add(35, OnWashLockErr);
            handlers.Add(38, OnEquipWashOk);
            handlers.Add(37, OnEquipWashErr);
            handlers.Add(40, OnEquipQHTotalLevelActiveErr);
            handlers.Add(41, OnEquipQHTotalLevelActiveOk);
            handlers.Add(42, OnEquipWashTotalStarActiveErr);
            handlers.Add(43, OnEquipWashTotalStarActiveOk);
            handlers.Add(32, OnCompoundErr);
            handlers.Add(33, OnCompoundOk);
            handlers.Add(34, OnCompoundBrocast);
            handlers.Add(39, OnCompoundEquipPassiveEffect);
            handlers.Add(44, OnTARGETACTIVEERR);
            handlers.Add(45, OnTARGETACTIVEOK);
            handlers.Add(46, OnChooseChestErr);
            handlers.Add(47, OnChooseChestOk);
            handlers.Add(48, OnStoreMaxBroadcast);
            handlers.Add(3, BagRefresh);
            handlers.Add(2, BagRefreshERR);
            handlers.Add(49, OnPanaceaErr);
            handlers.Add(50, OnPanaceaOk);
        }

        /// <summary>
        /// The base registrations run first. Then message 21, the OnItemAutoFJOk result, gets the
        /// APPEARANCE priority.
        /// </summary>
        protected override void OnInitPriority()
        {
            base.OnInitPriority();
            RegisterProtoPriority(21, Priority.APPEARANCE);
        }

        #region 背包数据处理
        /// <summary>
        /// Full reload of one storage: bag type, InventoryProto, an index, a total and a reconnect
        /// flag, read in that order. The last four are passed unchanged to the setter chosen by bag
        /// type.
        /// </summary>
        private void OnGetBagData(ByteBuf buf)
        {
            BagType emBagType = (BagType)SocketByteUtil.ReadInt32(buf);
            InventoryProto inventoryProto = MessageUtils.DeSerialize<InventoryProto>(buf);
            int currIndex =  SocketByteUtil.ReadInt32(buf);
            int totalCount = SocketByteUtil.ReadInt32(buf);
            bool isReConnect = SocketByteUtil.ReadBool(buf);
            // depot and shareDepot share SetDepotData and pass the type along so it can tell them
            // apart. Any other bag type is ignored after the whole message has been read.
            switch (emBagType)
            {
                case BagType.bag:
                    BagData.Ins.SetBagData(inventoryProto,currIndex,totalCount, isReConnect);
                    break;
                case BagType.depot:
                case BagType.shareDepot:
                    BagData.Ins.SetDepotData(inventoryProto,currIndex, emBagType,totalCount, isReConnect);
                    break;
                case BagType.card:
                    BagData.Ins.SetCardData(inventoryProto,currIndex,totalCount, isReConnect);
                    break;
                case BagType.weaponSpirit:
                    BagData.Ins.SetWeaponSpiritData(inventoryProto,currIndex,totalCount, isReConnect);
                    break;
                case BagType.immortalStone:
                    BagData.Ins.SetimmortalStoneData(inventoryProto,currIndex,totalCount, isReConnect);
                    break;
                case BagType.equip:
                    BagData.Ins.SetEquipData(inventoryProto,currIndex,totalCount, isReConnect);
                    break;
            }
        }

        /// <summary>
        /// The buffer holds change records back to back: storage type, slot index, operation, then
        /// a payload that depends on the operation. Op 1 carries an ItemProto to add, op 2 carries
        /// a count, and op 3 has no payload. Types used are 1 bag, 4 card, 5 weapon spirit, 6
        /// immortal stone and 7 equip. Example: the record 1, 3, 2, 5 looks up bag slot 3, sets its
        /// count to 5, and tracks that entity for the events below.
        /// </summary>
        private void OnBagItemDataChange(ByteBuf buf)
        {
            idx = -1;
            type = idx = op = count = 0;
            itemProto = null;
            itemEntity = null;
            cardItemChange = false;
            weaponSpiritItemChange = false;
            changeItemEntitys.Clear();
            changeItemTypes.Clear();
            awakenEquipChange.Clear();
            stoneChange.Clear();
            // Runs until the buffer is empty. Each branch must read exactly its payload, or the
            // next record's type, idx and op come out of the wrong bytes. An op other than 1, 2 or
            // 3 reads no payload.
            while (buf.ReadableCount > 0)
            {
                type = SocketByteUtil.ReadInt32(buf);
                idx = SocketByteUtil.ReadInt32(buf);
                op = SocketByteUtil.ReadInt32(buf);
                if (op == 1)
                {
                    // Op 1 carries the item as serialized protobuf bytes.
                    itemProto = ItemProto.Parser.ParseFrom(SocketByteUtil.ReadBytes(buf));
                    if (type == 1)
                    {
                        // Bag, stone and equip adds return the new entity for change tracking.
                        // Card and weapon-spirit adds only raise their flag, so they never join
                        // changeItemEntitys.
                        itemEntity = BagData.Ins.AddNewBagItemData(idx, itemProto);
                    }else if (type == 4)
                    {
                        cardItemChange = true;
                        BagData.Ins.AddNewCardItemData(idx, itemProto);
                    }
                    else if (type == 5)
                    {
                        weaponSpiritItemChange = true;
                        BagData.Ins.AddNewWeaponSpiritItemData(idx, itemProto);
                    }
                    else if (type == 6)
                    {
                        immortalStoneItemChange = true;
                        itemEntity = BagData.Ins.AddImmortalStoneItemData(idx, itemProto);
                    }
                    else if (type == 7)
                    {
                        itemEntity = BagData.Ins.AddNewEquipItemData(idx, itemProto);
                    }
                }
                else if (op == 2)
                {
                    // Op 2 always reads the count, whatever the type, so the stream stays aligned.
                    count = SocketByteUtil.ReadInt32(buf);
                    if(type == 1)
                    {
                        // The bag entity is fetched before its count changes, so the tracked
                        // instance is the one that was updated. The other types on op 2 do not
                        // assign itemEntity here.
                        itemEntity = BagData.Ins.GetBagItemByIdx(idx);
                        BagData.Ins.ChangeBagItemData(idx, count);
                    }
                    else if(type == 4)
                    {
                        cardItemChange = true;
                        BagData.Ins.ChangeCardItemData(idx, count);
                    }
                    else if(type == 5)
                    {
                        weaponSpiritItemChange = true;
                        BagData.Ins.ChangeWeaponSpiritItemData(idx, count);
                    }
                    else if (type == 6)
                    {
                        immortalStoneItemChange = true;
                        BagData.Ins.ChangeImmortalStoneItemData(idx, count);
                    }
                    else if (type == 7)
                    {
                        BagData.Ins.ChangeEquipItemData(idx, count);
                    }
                }
                else if(op == 3)
                {
                    // Op 3 removes from the equip storage whatever type was sent, and reads no
                    // payload.
                    BagData.Ins.EquipRemove(idx);
                }

                // Each tracked entity adds its item type and, for equips and stones, its part or
                // set type. Contains keeps every set free of repeats, so each event below fires
                // once per value in a message.
                if (itemEntity != null)
                {
                    if (!changeItemEntitys.Contains(itemEntity))
                    {
                        changeItemEntitys.Add(itemEntity);
                    }

                    //背包单个类型的物品变化触发背包全局价值的响应
                    int itemType = (int)itemEntity.itemType;
                    if (!changeItemTypes.Contains(itemType))
                    {
                        changeItemTypes.Add(itemType);
                    }
                    //装备的变化需要触发单个装备部位的事件
                    if (itemEntity.itemType == ItemType.Equip)
                    {
                        // An equip's base config is read as AwakenEquipDB, and its type field
                        // names the equip part.
                        int equipType = (itemEntity.itemBaseDB as AwakenEquipDB).type;
                        if (!awakenEquipChange.Contains(equipType))
                        {
                            awakenEquipChange.Add(equipType);
                        }
                    }
                    //仙石道具的变化需要触发单个仙石套装的事件
                    if (itemEntity.itemType == ItemType.ImmortalStone)
                    {
                        int stoneType = (itemEntity.itemBaseDB as ImmortalStoneDB).type;
                        // Stored one lower than the config type. For example, ImmortalStoneDB.type
                        // 3 raises the stone event keyed by 2.
                        if (!stoneChange.Contains(stoneType - 1))
                        {
                            stoneChange.Add(stoneType - 1);
                        }
                    }
                }
            }


            // Events go out only after all records are applied, so listeners see the final state
            // of every slot at once.
            if (changeItemEntitys.Count > 0)
            {
                EventModule.Ins.TriggerEvent(EventId.View_BagItemChange, null, changeItemEntitys.ConvertAll(x => x.itemId));
            }

            // One extra refresh fires when any changed item is flagged to be shown in the bag.
            if (changeItemEntitys.Any(n => n.itemBaseDB.isShowToBag == (int)YesOrNo.Yes))
            {
                EventModule.Ins.TriggerEvent(EventId.View_BagItemShowToBagChange);
            }


            // One dynamic event per tracked entity, keyed by item id. Two slots holding the same
            // item id are two entities, so that key fires twice.
            foreach (var itemTypes in changeItemEntitys)
            {
                EventModule.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.BagItemChangeEventKey, itemTypes.itemId), null, itemTypes.itemId);
            }

            foreach (var itemType in changeItemTypes)
            {
                EventModule.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.BagItemTypeChangeEventKey, itemType));
            }

            foreach (var equipType in awakenEquipChange)
            {
                EventModule.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.AwakenEquipChangeEventKey, equipType));
            }

            foreach (var stoneType in stoneChange)
            {
                EventModule.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.ImmortalStoneChangeEventKey, stoneType));
            }

            //获得物品后卡片仓库做的相应的变化
            if (cardItemChange)
            {
                EventModule.Ins.TriggerEvent(EventId.View_CardBagItemChange);
            }

            //法宝放入背包中
            if (weaponSpiritItemChange)
            {
                EventModule.Ins.TriggerEvent(EventId.View_WeaponSpiritBagItemChange);
            }
        }

        /// <summary>
        /// Pairs of value type and count until the buffer is empty. Each pair is stored through
        /// SetUseValues.
        /// </summary>
        private void OnItemUseValuesGetOk(ByteBuf buf)
        {
            int type;
            int count;
            while (buf.ReadableCount > 0)
            {
                type = SocketByteUtil.ReadInt32(buf);
                count = SocketByteUtil.ReadInt32(buf);
                BagData.Ins.SetUseValues(type, count);
            }
        }

        /// <summary>
        /// Replaces the worn-equipment state from a single EquipsProto.
        /// </summary>
        private void OnGetEquipData(ByteBuf buf)
        {
            EquipsProto equipsProto = MessageUtils.DeSerialize<EquipsProto>(buf);
            BagData.Ins.SetEquipWearData(equipsProto);
        }

        /// <summary>
        /// Codes 13 and any code not listed show no tip.
        /// </summary>
        private void OnUseItemErr(ByteBuf buf)
        {
            int errorCode = SocketByteUtil.ReadInt32(buf);
            switch (errorCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("位置非法",errorCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("数量非法", errorCode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("不是可使用物品", errorCode);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("有高级buff已存在，不能用低级的", errorCode);
                    break;
                case 5:
                    TipsUtils.ServerErrorCodeOpenTips("很抱歉，角色等级不足，无法使用", errorCode);
                    break;
                case 6:
                    TipsUtils.ServerErrorCodeOpenTips("不能批量使用", errorCode);
                    break;
                case 7:
                    TipsUtils.ServerErrorCodeOpenTips("背包已满", errorCode);
                    break;
                case 8:
                    // Code 8 names the overflowing value from BagData.useDb when one is set.
                    // Otherwise it falls back to the stamina wording.
                    if(BagData.Ins.useDb != null)
                    {
                        var db = BagData.Ins.useDb as ValueDB;
                        //如果使用后上限会溢出
                        string ValueName = BagData.Ins.GetCurrenTypeName(db.type);
                        TipsUtils.OpenTips(String.Format(Lang.Ins.Get("您使用道具后{0}将超出上限，无法使用"), ValueName));
                    }
                    else
                    {
                        TipsUtils.ServerErrorCodeOpenTips("您使用道具后体力将超出上限，无法使用", errorCode);
                    }
                    break;
                case 9:
                    TipsUtils.ServerErrorCodeOpenTips("buff效果不让用物品", errorCode);
                    break;
                case 10:
                    TipsUtils.ServerErrorCodeOpenTips("古神背包没位置了", errorCode);
                    break;
                case 11:
                    TipsUtils.ServerErrorCodeOpenTips("满血时不能使用", errorCode);
                    break;
                case 12:
                    TipsUtils.ServerErrorCodeOpenTips("缺少参数", errorCode);
                    break;
                case 14:
                    TipsUtils.ServerErrorCodeOpenTips("称号名称非法", errorCode);
                    break;
                case 15:
                    TipsUtils.ServerErrorCodeOpenTips("超出每日使用上限", errorCode);
                    break;
                case 16:
                    TipsUtils.ServerErrorCodeOpenTips("本场景禁止使用此物品", errorCode);
                    break;
                case 17:
                    TipsUtils.ServerErrorCodeOpenTips("演员背包没位置了", errorCode);
                    break;
                case 18:
                    TipsUtils.ServerErrorCodeOpenTips("使用条件不足", errorCode);
                    break;
            }
        }
        #endregion

        #region 分解物品
        /// <summary>
        /// Unknown codes still show a tip, using the generic text plus the code.
        /// </summary>
        void OnResolveItemErr(ByteBuf buf)
        {
            int errorCode = SocketByteUtil.ReadInt32(buf);
            switch (errorCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("位置非法",errorCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("背包空间不够", errorCode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("不能分解", errorCode);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("未知分解物品失败类型：", errorCode);
                    break;
            }
        }

        /// <summary>
        /// Reads the prize proto first and the bag type second. After that, slot indices follow for
        /// as long as a whole int32 remains.
        /// </summary>
        void OnResolveItemOk(ByteBuf buf)
        {
            PrizeProto prize = MessageUtils.DeSerialize<PrizeProto>(buf);
            BagType emBagType = (BagType)SocketByteUtil.ReadInt32(buf);

            while (SocketByteUtil.CanReadInt32(buf))
            {
                int index = SocketByteUtil.ReadInt32(buf);
                // Each slot is dropped only if it still holds an item, so repeated or
                // already-empty indices are skipped. Card and depot types drop nothing.
                switch (emBagType)
                {
                    case BagType.bag:
                        if (BagData.Ins.GetBagItemByIdx(index) != null)
                        {
                            BagData.Ins.BagDropItem(index);
                        }
                        break;
                    case BagType.weaponSpirit:
                        if (BagData.Ins.GetWeaponSpiritByIndex(index) != null)
                        {
                            BagData.Ins.WeaponSpiritDropItem(index);
                        }
                        break;
                    case BagType.immortalStone:
                        if (BagData.Ins.GetImmortalStoneByIndex(index) != null)
                        {
                            BagData.Ins.ImmortalStoneDropItem(index);
                        }
                        break;
                    case BagType.equip:
                        if (BagData.Ins.GetEquipByIndex(index) != null)
                        {
                            BagData.Ins.EquipDropItem(index);
                        }
                        break;
                }
            }

            // 弹出获取道具弹窗
            TipsUtils.OpenCommonPrizeWindow(Lang.Ins.Get("分解成功"), CommonUtil.GetPrizeItemData(prize));

            EventModule.Ins.TriggerEvent(EventId.View_BagItemResolve);
        }

        /// <summary>
        /// C# evaluates arguments left to right, so the first int32 read becomes SetResolveInfo's
        /// first argument. The rest of the buffer is equip slot indices.
        /// </summary>
        void OnSResolveItemOk(ByteBuf buf)
        {
            ManagedSingleton<EquipResolveData>.Ins.SetResolveInfo(SocketByteUtil.ReadInt32(buf), SocketByteUtil.ReadInt32(buf));
            while (SocketByteUtil.CanReadInt32(buf))
            {
                int index = SocketByteUtil.ReadInt32(buf);
                ItemEntity item = BagData.Ins.GetEquipItemByIdx(index);
                if (item != null)
                {
                    // Only items whose base config has label 1 are removed. Others at the listed
                    // slots stay in the equip storage.
                    if (item.itemBaseDB.label == 1)
                        BagData.Ins.EquipDropItem(index);
                }
            }
            EventModule.Ins.TriggerEvent(EventId.View_RolveEquipOk);
        }
        #endregion
        /// <summary>
        /// The message gives a bag slot and the amount used, and the new count is derived locally.
        /// Example: 10 held and 3 used gives ChangeBagItemData(index, 7). The slot must still hold
        /// an item for the subtraction.
        /// </summary>
        void OnItemUseOk(ByteBuf buf)
        {
            int index = SocketByteUtil.ReadInt32(buf);
            int count = SocketByteUtil.ReadInt32(buf);
            int currCount = (int)BagData.Ins.GetBagItemByIdx(index).count - count;
            BagData.Ins.ChangeBagItemData(index, currCount);

            EventModule.Ins.TriggerEvent(EventId.View_BagItemUse);
        }

        /// <summary>
        /// Shows the granted prizes under the shared reward title. No bag data is changed here.
        /// </summary>
        void OnItemGive(ByteBuf buf)
        {
            PrizeProto prizeProto = MessageUtils.DeSerialize<PrizeProto>(buf);
            List<CommonItemData> itemDatas = CommonUtil.GetPrizeItemData(prizeProto);
            TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, itemDatas);
        }

        /// <summary>
        /// Records of source item id, source count and a PrizeProto, repeated until the buffer is
        /// empty. Each becomes one row of the conversion result window.
        /// </summary>
        void OnItemAutoFJOk(ByteBuf buf)
        {
            List<MagicWeaponTransformPrizePopWindow.PrizeData> prizeList = new List<MagicWeaponTransformPrizePopWindow.PrizeData>();
            while (buf.ReadableCount > 0)
            {
                int sourceItemId = SocketByteUtil.ReadInt32(buf);
                int sourceCount = SocketByteUtil.ReadInt32(buf);
                CommonItemData commonItemData = new CommonItemData(sourceItemId, sourceCount,false);
                PrizeProto prize = MessageUtils.DeSerialize<PrizeProto>(buf);
                prizeList.Add(new ()
                {
                    sourceItemId = sourceItemId,
                    sourceCount = sourceCount,
                    prizeList = CommonUtil.GetPrizeItemData(prize)
                });
            }

            // The window is queued, then opened on the Top root behind a blink mask. The closure
            // captures prizeList, which is fully built before the queue call.
            QueueWindowModule.Ins.OpenWindowByQueue<MagicWeaponTransformPrizePopWindow>(()=> {
                TipsUtils.OpenBlinkMask(() =>
                {
                    WindowManager.Ins.Open<MagicWeaponTransformPrizePopWindow>(UIRootType.Top, new MagicWeaponTransformPrizePopWindow.Data()
                    {
                        list = prizeList
                    });
                });
            }, true);
        }

        /// <summary>
        /// Unknown codes fall to the default tip with the code attached.
        /// </summary>
        void OnItemSplitErr(ByteBuf buf)
        {
            int errorCode = SocketByteUtil.ReadInt32(buf);
            switch (errorCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("源位置非法", errorCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("目标位置非法", errorCode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("拆分数量非法", errorCode);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("类型非法", errorCode);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("拆分物品失败位置类型的错误id", errorCode);
                    break;
            }
        }

        void OnItemSplitOk(ByteBuf buf)
        {
            // All five fields are read before the type check, so the message is fully consumed
            // even when the type is ignored.
            int type = SocketByteUtil.ReadInt32(buf);
            int index = SocketByteUtil.ReadInt32(buf);
            int count = SocketByteUtil.ReadInt32(buf);
            int idx = SocketByteUtil.ReadInt32(buf);
            bool isSync = SocketByteUtil.ReadBool(buf);
            // Only the weapon-spirit type acts. The slot, count, second slot and sync flag are
            // passed unchanged to WeaponSpiritSpiltItem.
            switch (type)
            {
                case (int)ItemType.WeaponSpirit:
                    BagData.Ins.WeaponSpiritSpiltItem(index, count, idx, isSync);
                    break;
            }
        }
        #region 身上装备
        //装备成功或失败的通知
        void OnEquipPutOnErr(ByteBuf buf)
        {
            // Only codes 3 and 4 show a tip. Other put-on failures are silent.
            int errorCode = SocketByteUtil.ReadInt32(buf);
            switch (errorCode)
            {
                case 3:
                    TipsUtils.OpenTips(Lang.Ins.Get("很抱歉，无法穿戴非本职业装备"));
                    break;

                case 4:
                    TipsUtils.OpenTips(Lang.Ins.Get("很抱歉，角色觉醒阶段不足，无法穿戴"));
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// The single int32 is handed to EquipPutOn, and the equip views are told to refresh after
        /// the data changes.
        /// </summary>
        void OnEquipPutOnOk(ByteBuf buf)
        {
            int idCode = SocketByteUtil.ReadInt32(buf);

            BagData.Ins.EquipPutOn(idCode);
            EventModule.Ins.TriggerEvent(EventId.View_AwakenEquipRefresh);
        }

        void OnEquipTakeOffErr(ByteBuf buf)
        {
            int errorCode = SocketByteUtil.ReadInt32(buf);
            switch (errorCode)
            {
                case 1:
                    TipsUtils.OpenTips(Lang.Ins.Get("装备位置非法"));
                    break;

                case 2:
                    TipsUtils.OpenTips(Lang.Ins.Get("背包位置非法"));
                    break;

                default:
                    break;
            }
        }
        
        /// <summary>
        /// C# evaluates arguments left to right, so the first int32 in the buffer is EquipTakeOff's
        /// first argument and the second is its second.
        /// </summary>
        void OnEquipTakeOffOk(ByteBuf buf)
        {
            TipsUtils.OpenTips(Lang.Ins.Get("卸下成功"));
            BagData.Ins.EquipTakeOff(SocketByteUtil.ReadInt32(buf), SocketByteUtil.ReadInt32(buf));
            EventModule.Ins.TriggerEvent(EventId.View_AwakenEquipRefresh);
        }
        #endregion
        #region 装备强化
        /// <summary>
        /// Codes 1 to 7 map to tips, and any other code shows nothing.
        /// </summary>
        void OnEquipIntensifyErr(ByteBuf buf)
        {
            int errorCode = SocketByteUtil.ReadInt32(buf);
            switch (errorCode)
            {
                case 1:
                    TipsUtils.OpenTips(Lang.Ins.Get("位置非法"));
                    break;

                case 2:
                    TipsUtils.OpenTips(Lang.Ins.Get("位置上的物品为空"));
                    break;

                case 3:
                    TipsUtils.OpenTips(Lang.Ins.Get("该位置不是装备"));
                    break;
                case 4:
                    TipsUtils.OpenTips(Lang.Ins.Get("已强化至最高等级"));
                    break;
                case 5:
                    TipsUtils.OpenTips(Lang.Ins.Get("材料不足，无法强化"));
                    break;
                case 6:
                    TipsUtils.OpenTips(Lang.Ins.Get("强化失败"));
                    break;
                case 7:
                    TipsUtils.OpenTips(Lang.Ins.Get("当前强化等级不能消耗幸运符"));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// After a two-bool header, the buffer holds records of slot, new level and breakout flag.
        /// The header flag picks worn or bag storage for every record.
        /// </summary>
        void OnEquipIntensifyOk(ByteBuf buf)
        {
            bool isWear = SocketByteUtil.ReadBool(buf);
            bool isUseLuckyStone = SocketByteUtil.ReadBool(buf);
            List<int> equipIdx = new List<int>();
            while (buf.ReadableCount > 0)
            {
                int idx = SocketByteUtil.ReadInt32(buf);
                int curLevel = SocketByteUtil.ReadInt32(buf);
                bool isWearBreakout = SocketByteUtil.ReadBool(buf);
                equipIdx.Add(idx);
                ItemEntity itemEntity;
                if (isWear)
                {
                    itemEntity = BagData.Ins.GetEquipWearItemByIdx(idx);
                }
                else
                {
                    itemEntity = BagData.Ins.GetBagItemByIdx(idx);
                }

                // A missing entity logs and returns at once. Records not yet read are then
                // skipped, and the forge event is never raised.
                if (itemEntity == null)
                {
                    LogUtil.LogError("背包中不存在当前装备，代码有错误，检查代码");
                    return;
                }

                var awakenEquipDb = DB.Get<AwakenEquipDB>(itemEntity.itemId);
                // QhLevel is read before EquipIntensify updates it, so level + 1 is the attempted
                // level. curLevel is the level the server reports now.
                var db = AttrUtils.GetLevelAttrRateDb(awakenEquipDb.jieLevel, itemEntity.equipClientProto.QhLevel+1);
                var currentDb = AttrUtils.GetLevelAttrRateDb(awakenEquipDb.jieLevel, curLevel);
           
                bool rollback = false;
                // rollback is set when either level's config row has a positive rollback value. If
                // the attempted level has no row, rollback stays false.
                if (db !=null)
                {
                    if (db.rollback>0|| currentDb.rollback>0)
                    {
                        rollback = true;
                    }
                }

                BagData.Ins.EquipIntensify(isWear, idx, curLevel);
                // The failure tip is shown unless rollback or the breakout flag is set.
                if (!rollback && !isWearBreakout)
                    TipsUtils.OpenTips(Lang.Ins.Get("强化失败"));
            }
            // Every slot read in this message is sent to the forge view in a single event.
            EventModule.Ins.TriggerEvent(EventId.View_AwakenEquipForgeOk, null, equipIdx);
        }
        void OnEquipIntensifyBroadCast(ByteBuf buf)
        {

        }


        #endregion
        #region 装备洗练
        void OnEquipWashOk(ByteBuf buf)
        {

        }
        void OnEquipWashErr(ByteBuf buf)
        {

        }

        void OnWashLockErr(ByteBuf buf)
        {
            // Code 5 has its own message, and every other code gets the general lock-failure tip.
            int errCode = SocketByteUtil.ReadInt32(buf);
            if (errCode == 5)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("至少保持一个属性非锁定。"));
            }
            else
            {
                TipsUtils.OpenTips(Lang.Ins.Get("锁定失败"));
            }
        }
        void OnWashLockOk(ByteBuf buf)
        {

        }
        #endregion

        #region 装备等级共鸣激活
        void OnEquipQHTotalLevelActiveErr(ByteBuf buf)
        {
            // Codes 1 and 2 map to tips, and others are silent.
            int errCode = SocketByteUtil.ReadInt32(buf);
            switch (errCode)
            {
                case 1:
                    TipsUtils.OpenTips(Lang.Ins.Get("条件不足，无法激活"));
                    break;
                case 2:
                    TipsUtils.OpenTips(Lang.Ins.Get("共鸣已达最高级"));
                    break;
                default:
                    break;
            }

        }

        void OnEquipQHTotalLevelActiveOk(ByteBuf buf)
        {
            // The new level-resonance id is stored on BagData before the event, so listeners read
            // the updated value.
            int curInsensifyId = SocketByteUtil.ReadInt32(buf);
            ManagedSingleton<BagData>.Ins.QHTotalLevelId = curInsensifyId;
            EventModule.Ins.TriggerEvent(EventId.View_AwakenEquipQHTotleOk, null, RoleTipsType.Intensify);
        }




        #endregion
        #region 装备总星级共鸣激活
        void OnEquipWashTotalStarActiveErr(ByteBuf buf)
        {

        }
        void OnEquipWashTotalStarActiveOk(ByteBuf buf)
        {

        }
        #endregion

        /// <summary>
        /// Five header fields are always read. A success then adds the success count and the
        /// crafted ItemProto, and a missing ManufactureDB row stops the handler after the header.
        /// </summary>
        void OnCompoundOk(ByteBuf buf)
        {
            bool isSuccess = SocketByteUtil.ReadBool(buf);
            int compoundId = SocketByteUtil.ReadInt32(buf);
            int compoundCount = SocketByteUtil.ReadInt32(buf);
            int oldIdx = SocketByteUtil.ReadInt32(buf);
            int newIdx = SocketByteUtil.ReadInt32(buf);
            ManufactureDB db = DB.Get<ManufactureDB>(compoundId);
            if (db == null)
            {
                LogUtil.LogError("没找到制作配置>>id:"+ compoundId);
                return;
            }

            
            if (isSuccess)
            {
                int sucCnt = SocketByteUtil.ReadInt32(buf);
                ItemProto itemProto = MessageUtils.DeSerialize<ItemProto>(buf);
                if (itemProto == null)
                {
                    LogUtil.LogError("制作成功，itemProto为空");
                    return;
                }
                
                ItemEntity newEquipEntity = new ItemEntity(itemProto,false);
                // An oldIdx of -1 places the new item at newIdx in the equip bag. Any other value
                // places it at oldIdx as a worn item.
                newEquipEntity.idx = oldIdx != -1? oldIdx : newIdx;
                // An empty entity returns here, so no event or popup is shown.
                if (newEquipEntity.isEmpty)
                    return;
                //旧装备会 挪动到 BagData.Ins.EquipList 中
                
                foreach (var equipWearPair in BagData.Ins.EquipWearDic)
                {
                    // The first worn entry whose item is the recipe's costEquip is taken off the
                    // wear dictionary, and the new entity replaces it in EquipList. The break is
                    // required because removing from the dictionary during foreach would make the
                    // next step throw.
                    if (equipWearPair.Value.itemId == db.costEquip)
                    {
                        BagData.Ins.EquipWearDic.Remove(equipWearPair.Key);
                        BagData.Ins.EquipList.Remove(equipWearPair.Value);
                        BagData.Ins.EquipList.Add(newEquipEntity);
                        break;
                    }
                }
                //新装备进战斗穿戴
                newEquipEntity.stashType = oldIdx != -1? StashType.RoleEquip: StashType.EquipBag;
                // Only a worn slot gets EquipPutOnChange, and newIdx results stay in the equip
                // bag.
                if(oldIdx!= -1)
                    BagData.Ins.EquipPutOnChange(oldIdx, newEquipEntity);

                {
                    //根据旧装备会 挪动的位置 （BagData.Ins.EquipList ）判断没有被回收，制作后仍然保留 的共鸣信息
                    EventModule.Ins.TriggerEvent(EventId.View_CreatEquipOk);
                }

             
                WindowManager.Ins.Open<CreatPropVictypop>(UIRootType.PopUI, newEquipEntity);
                
                // Partial success: compounding 5 with 3 successes hands 2 to FailbackWinByQueue.
                int failCount = compoundCount - sucCnt;
                if (failCount > 0)
                {
                    FailbackWinByQueue(db, failCount);
                }
            }
            else
            {
                // On total failure the full requested count is treated as failed.
                EventModule.Ins.TriggerEvent(EventId.View_CreatEquipOk);
                WindowManager.Ins.Open<CreatPropFailpop>(UIRootType.PopUI);
                FailbackWinByQueue(db, compoundCount);
            }

        }

        void FailbackWinByQueue(ManufactureDB db, int failCount)
        {
        }

        void OnCompoundErr(ByteBuf buf)
        {
            // Codes 1 to 3 map to tips, and others are silent.
            int errCode = SocketByteUtil.ReadInt32(buf);
            switch (errCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("合成id非法",errCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("药剂id非法", errCode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("炼制材料不足", errCode);
                    break;
            }
        }
        void OnCompoundBrocast(ByteBuf buf)
        {

        }
        void OnCompoundEquipPassiveEffect(ByteBuf buf)
        {

        }
        #region 套装针对激活(效果数组在酒馆套装激活中返回)
        public void OnTARGETACTIVEERR(ByteBuf buf)
        {
            // Codes 1 to 4 map to tips, and others are silent.
            int result = SocketByteUtil.ReadInt32(buf);
            switch (result)
            {
                case 1:
                    TipsUtils.OpenTips(Lang.Ins.Get("非法套装id"));
                    break;
                case 2:
                    TipsUtils.OpenTips(Lang.Ins.Get("非法装备部位"));
                    break;
                case 3:
                    TipsUtils.OpenTips(Lang.Ins.Get("条件未达成"));
                    break;
                case 4:
                    TipsUtils.OpenTips(Lang.Ins.Get("已经激活过了"));
                    break;
                default:
                    break;
            }
        }
        #endregion
        #region 自选礼包获取道具
        void OnChooseChestErr(ByteBuf buf)
        {
            // Unknown codes still show a tip, with the code attached.
            int errorCode = SocketByteUtil.ReadInt32(buf);
            switch (errorCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("非法套装id",errorCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("非法物品位置", errorCode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("背包已满", errorCode);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("道具不足", errorCode);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("自选礼包领取失败未知类型的错误id", errorCode);
                    break;
            }
        }

        /// <summary>
        /// The leading int32 is read to move past it. The chosen entries are then looked up in the
        /// pool currently held by SelectChestData.
        /// </summary>
        void OnChooseChestOk(ByteBuf buf)
        {
            int room = SocketByteUtil.ReadInt32(buf);
            List<int> choseIdx = new List<int>();
            var prizeList = ManagedSingleton<SelectChestData>.Ins.GetCurPrizePool();
            // With no current pool the handler returns before reading any index, and neither the
            // window nor the event appears.
            if (prizeList == null || prizeList.Count <= 0)
            {
                return;
            }

            List<CommonItemData> itemDatas = new List<CommonItemData>();
            int idx = -1;
            while (buf.ReadableCount > 0)
            {
                idx = SocketByteUtil.ReadInt32(buf);
                choseIdx.Add(idx);
                // Out-of-range indices are logged and skipped, but they are still recorded in
                // choseIdx. Example: with a pool of 4, indices 1, 1, 7 add entry 1 twice and skip
                // 7.
                if(idx < 0 || idx >= prizeList.Count)
                {
                    LogUtil.LogError("返回了一个不存在的奖池idx：" + idx);
                    continue;
                }
                itemDatas.Add(prizeList[idx]);
            }

            // The collected entries go through MergeData before the reward window is shown.
            itemDatas = ManagedSingleton<BagData>.Ins.MergeData(itemDatas);
            TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, itemDatas);
            EventModule.Ins.TriggerEvent(EventId.View_SelectChestGetOk);
        }
        #endregion
        #region 套装针对激活(套装激活在酒馆中)
        public void OnTARGETACTIVEOK(ByteBuf buf)
        {
            // The suit id and consumed material count are read in that order and passed to
            // ActivationEquipSuitData.
            int suitId = SocketByteUtil.ReadInt32(buf);
            int consumeMaterialCount = SocketByteUtil.ReadInt32(buf);
            ManagedSingleton<ActivationEquipSuitData>.Ins.TargeActiveVictory( suitId, consumeMaterialCount);
        }
        #endregion
        #region 商店背包达到上限返回CD
        private void OnStoreMaxBroadcast(ByteBuf buf)
        {
            int res = SocketByteUtil.ReadInt32(buf);
            BagData.Ins.GetItemBaseDB(res);
        }
        #endregion
        #region 背包整理
        /// <summary>
        /// Same reload as OnGetBagData, except a sort flag sits between the bag type and the
        /// InventoryProto. The two handlers therefore cannot share a parse.
        /// </summary>
        public void BagRefresh(ByteBuf buf)
        {
            BagType emBagType = (BagType)SocketByteUtil.ReadInt32(buf);
            bool isSort = SocketByteUtil.ReadBool(buf);
            InventoryProto inventoryProto = MessageUtils.DeSerialize<InventoryProto>(buf);
            int currIndex = SocketByteUtil.ReadInt32(buf);
            int totalCount = SocketByteUtil.ReadInt32(buf);
            bool isReConnect = SocketByteUtil.ReadBool(buf);
            switch (emBagType)
            {
                case BagType.bag:
                    BagData.Ins.SetBagData(inventoryProto, currIndex, totalCount, isReConnect);
                    break;
                case BagType.depot:
                case BagType.shareDepot:
                    BagData.Ins.SetDepotData(inventoryProto, currIndex, emBagType, totalCount, isReConnect);
                    break;
                case BagType.card:
                    BagData.Ins.SetCardData(inventoryProto, currIndex, totalCount, isReConnect);
                    break;
                case BagType.weaponSpirit:
                    BagData.Ins.SetWeaponSpiritData(inventoryProto, currIndex, totalCount, isReConnect);
                    break;
                case BagType.immortalStone:
                    BagData.Ins.SetimmortalStoneData(inventoryProto, currIndex, totalCount, isReConnect);
                    break;
                case BagType.equip:
                    BagData.Ins.SetEquipData(inventoryProto, currIndex, totalCount, isReConnect);
                    break;
            }

            // The sort event fires here only when the reconnect flag is set.
            if (isReConnect)
            {
                EventModule.Ins.TriggerEvent(EventId.View_BagSort);
            }
        }

        private void BagRefreshERR(ByteBuf buf)
        {
            // Code 2 also fires the sort event, so views waiting on a sort result are notified of
            // the cooldown refusal as well.
            int errorCode = SocketByteUtil.ReadInt32(buf);
            switch (errorCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("类型非法", errorCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("冷却中", errorCode);
                    EventModule.Ins.TriggerEvent(EventId.View_BagSort);
                    break;
            }
        }
        #endregion

        #region 万灵丹
        void OnPanaceaErr(ByteBuf buf)
        {
            // Codes 1 to 3 map to tips, and others are silent.
            int errorCode = SocketByteUtil.ReadInt32(buf);
            switch (errorCode)
            {
                case 1:
                    TipsUtils.OpenTips(Lang.Ins.Get("非法道具"));
                    break;
                case 2:
                    TipsUtils.OpenTips(Lang.Ins.Get("道具不足"));
                    break;
                case 3:
                    TipsUtils.OpenTips(Lang.Ins.Get("背包已满"));
                    break;
            }
        }

        void OnPanaceaOk(ByteBuf buf)
        {
            // The amount is read as int64 and shown as a single currency entry keyed by the
            // Panacea currency id.
            long amount = SocketByteUtil.ReadInt64(buf);
            List<CommonItemData> itemDatas = new List<CommonItemData>();
            itemDatas.Add(new CommonItemData((int)CurrencyType.Panacea, amount));
            TipsUtils.OpenCommonPrizeWindow(Lang.Ins.Get("恭喜获得"), itemDatas);
            EventModule.Ins.TriggerEvent(EventId.Panacea_Success);
        }
        #endregion

    }
}
