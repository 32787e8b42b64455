/*
 * Builds and sends item-module requests to the server. Each method opens a buffer for module ModId
 * with its own sub-command number, writes its arguments in a fixed order and calls DoSend.
 * Initialize asks for the contents of each bag type, then the item-use values and the
 * awakened-equipment data. UseItem alone checks local state first and can return without sending.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class ItemRequester : BaseRequester<ItemRequester>
    {
        /// <summary>
        /// Module number passed with every request from this class. Sub-command numbers below pick
        /// the action inside it.
        /// </summary>
        private readonly int ModId = 5;

        /// <summary>
        /// One inventory request per bag type (sub-command 0), then item-use values (8) and
        /// awakened-equipment data (10).
        /// </summary>
        public override void Initialize()
        {
            Inventory(BagType.bag);
            Inventory(BagType.depot);
            Inventory(BagType.shareDepot);
            Inventory(BagType.card);
            Inventory(BagType.weaponSpirit);
            Inventory(BagType.immortalStone);
            Inventory(BagType.equip);
            ItemUseValuesGet();
            GetAwakeEquipData(); 
        }

        public void Inventory(BagType bagType)
        {
            var byteBuf = InitSendBuf(ModId, 0);
            byteBuf.WriteInt32((int)bagType);

            DoSend();
        }

        public void BagDropItem(int idx)
        {
            // Sub-command 3 sends only the slot index.
            var byteBuf = InitSendBuf(ModId, 3);
            byteBuf.WriteInt32(idx);
            DoSend();
        }

        public void BagSortItem(BagType bagType, bool isAuto)
        {
            // Sub-command 1 writes the bag type, then the auto flag.
            var byteBuf = InitSendBuf(ModId, 1);
            byteBuf.WriteInt32((int)bagType);
            byteBuf.WriteBool(isAuto);
            DoSend();
        }

        public void SellItem(int id)
        {
            // Sub-command 7 sends an id, unlike drop and use, which send a slot index.
            var byteBuf = InitSendBuf(ModId, 7);
            byteBuf.WriteInt32(id);
            DoSend();
        }

        public void UseItem(int idx, int count, string changeName = "")
        {
            var item = BagData.Ins.GetBagItemByIdx(idx);
            // A limit string such as "0=12" splits into [0, 12]. A leading 0 means the second
            // number is a system id that must be open. If it is closed, a tip naming that system
            // is shown and nothing is sent.
            if (!string.IsNullOrEmpty(item.itemBaseDB.limit))
            {
                var limitPathValue = item.itemBaseDB.limit.ToIntArr('=');
                if (limitPathValue[0] == 0)
                {
                    if (!SystemOpener.Ins.IsOpened(limitPathValue[1], false))
                    {
                        var systemBase = DB.Get<SystemDB>(limitPathValue[1]);
                        TipsUtils.OpenTips(string.Format(Lang.Ins.Get("需开启{0}功能才可使用"),Lang.Ins.DBGet(systemBase.name)));
                        return;
                    }
                }
            }
            // Stored before sending, so later code can read which config was used.
            BagData.Ins.useDb = item.itemBaseDB;
            var byteBuf = InitSendBuf(ModId, 6);
            byteBuf.WriteInt32(idx);
            byteBuf.WriteInt32(count);
            // The name is written only when non-empty, so the request has no field at all for an
            // empty name.
            if (!string.IsNullOrEmpty(changeName))
                byteBuf.WriteString(changeName);
            DoSend();
        }

        public void MoveItem(int source, int sidx, int target, int tidx)
        {
            // Sub-command 5 writes source bag, source index, target bag and target index, in that
            // order.
            var byteBuf = InitSendBuf(ModId, 5);
            byteBuf.WriteInt32(source);
            byteBuf.WriteInt32(sidx);
            byteBuf.WriteInt32(target);
            byteBuf.WriteInt32(tidx);
            DoSend();
        }
        /// <summary>
        /// 拆分物品
        /// </summary>
        /// <param name="type">源背包BagType</param>
        /// <param name="sidx">拆分物品在源背包中的索引</param>
        /// <param name="tidx">目标背包中拆分物品要放置的位置 （为了补全背包没有的空格 由前端指定位置 若在背包后面创建格子无法与服务器数据同步）</param>
        /// <param name="count">拆分出的数量，小于原物品数量</param>
        public void SplitItem(int type, int sidx, int tidx, int count)
        {
            // Sub-command 4, where the client chooses the target slot tidx itself.
            var byteBuf = InitSendBuf(ModId, 4);
            byteBuf.WriteInt32(type);
            byteBuf.WriteInt32(sidx);
            byteBuf.WriteInt32(tidx);
            byteBuf.WriteInt32(count);
            DoSend();
        }

        public void ItemUseValuesGet()
        {
            InitSendBuf(ModId, 8);
            DoSend();
        }
        
        public void ResolveItem(List<int> ids, BagType bagType = BagType.bag)
        { 
            // Sub-command 9 writes the bag type, then each id. No count is written, so the list
            // simply runs to the end of the buffer.
            ByteBuf byteBuf = InitSendBuf(ModId, 9);
            byteBuf.WriteInt32((int)bagType);
            for (int i = 0; i < ids.Count; i++)
            {
                byteBuf.WriteInt32(ids[i]);
            }
            DoSend();
        }

        public void GetAwakeEquipData()
        { 
            InitSendBuf(this.ModId, 10);
            DoSend();
        }
        
        public void WearEquip(int idx)
        { 
            var byteBuf = InitSendBuf(ModId, 11);
            byteBuf.WriteInt32(idx); 
            DoSend();
        }

        public void EquipTakeOff(int sidx, int tidx)
        {
            var byteBuf = InitSendBuf(ModId, 12);
            byteBuf.WriteInt32(sidx);
            byteBuf.WriteInt32(tidx);  
            DoSend();
        }

        public void EquipIntensify(bool isEquiped, List<int> ids, bool useLuckyItem)
        {
            // Both overloads use sub-command 13 with the same layout. Passing a single id gives
            // the same bytes as a one-element list.
            var byteBuf = InitSendBuf(ModId, 13);
            byteBuf.WriteBool(isEquiped);
            byteBuf.WriteBool(useLuckyItem);
            for (int i = 0; i < ids.Count; i++)
            {
                byteBuf.WriteInt32(ids[i]);
            }
            DoSend();
        }
        public void EquipIntensify(bool isEquiped, int id, bool useLuckyItem)
        {
            var byteBuf = InitSendBuf(ModId, 13);
            byteBuf.WriteBool(isEquiped);
            byteBuf.WriteBool(useLuckyItem);
            byteBuf.WriteInt32(id);
            DoSend();
        }

        public void ReqCompound(int id, int count, int medicineId = -1)
        {
            var byteBuf = InitSendBuf(ModId, 15);
            byteBuf.WriteInt32(id);
            byteBuf.WriteInt32(count);
            // Only a non-negative medicineId counts as present. The default -1 writes false and no
            // id, while 0 writes true and the 0.
            var medicine = medicineId > -1;
            byteBuf.WriteBool(medicine);
            if (medicine)
                byteBuf.WriteInt32(medicineId);
            DoSend();
        }
        
        public void ResolveList(List<int> bagSlotList)
        {
            // Sub-command 14 writes only slot indexes, with no bag type and no count, unlike
            // ResolveItem.
            var byteBuf = InitSendBuf(ModId, 14);
            for (int i = 0, n = bagSlotList.Count; i < n; i++)
            {
                byteBuf.WriteInt32(bagSlotList[i]);
            }
            DoSend();
        }

        public void EquipQHTotalLevelActive()
        {
            // Sub-commands 18 and 19 carry no payload beyond the module and command numbers.
            InitSendBuf(ModId,18);
            DoSend();
        }
        
        public void EquipWashTotalStarActive()
        {
            InitSendBuf(ModId,19);
            DoSend();
        }
        
        public void EquipTarge(int suitId,int idx)
        {
            // Sub-command 20 writes the suit id, then the index.
            var byteBuf = InitSendBuf(ModId,20);
            byteBuf.WriteInt32(suitId);
            byteBuf.WriteInt32(idx);
            DoSend();
        }

        /// <summary>
        /// 选择宝箱物品
        /// </summary>
        /// <param name="idx">宝箱位置</param>
        /// <param name="selectIdxList">选择的道具位置集合</param>
        public void OnChooseChest(int idx, List<int> selectIdxList)
        {
            // Sub-command 21 writes the chest's slot, then each chosen index with no count prefix.
            var byteBuf = InitSendBuf(ModId, 21);
            byteBuf.WriteInt32(idx);
            for (int i = 0; i < selectIdxList.Count; i++)
            {
                byteBuf.WriteInt32(selectIdxList[i]);
            }
            DoSend();
        }

        /// <summary>
        ///  使用灵丹
        /// </summary>
        public void PanaceaItem(List<PanaceaInfo> infos)
        {
            // Sub-command 22 writes an itemId and count pair for each entry, in list order.
            var byteBuf = InitSendBuf(ModId, 22);
            for (int i = 0, n = infos.Count; i < n; i++)
            {
                byteBuf.WriteInt32(infos[i].itemId);
                byteBuf.WriteInt32(infos[i].count);
            } 
            DoSend();
        }
    }
}
