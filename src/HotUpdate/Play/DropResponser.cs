/*
 * Turns drop module messages into world drops and pickup feedback. OnDrop reads an optional owner
 * header, then reads drop records until the buffer is empty. It creates each drop through
 * UnitManager and either animates it from a visible owner or shows it in place. Pick replies
 * remove the unit, play effects and list the prize, and error replies become tips. dropPickTime is
 * the only state kept between messages and is used to throttle the bag-full tip.
 */
using AOT;
using HotUpdate.Socket;
using HotUpdate.UI;
using Proto;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    public class DropResponser : BaseResponser
    {
        public override int ModId => (int)ModuleConst.Drap;

        /// <summary>
        /// Server time, in seconds, when the bag-full tip last showed; 0 means it has not shown
        /// yet.
        /// </summary>
        private long dropPickTime = 0;

        protected override void OnInit()
        {
            handlers.Add((int)DropCmdConst.Drop, OnDrop);
            handlers.Add((int)DropCmdConst.Remove, OnDropRemove);
            handlers.Add((int)DropCmdConst.MemberPickErr, OnDropPickErr);
            handlers.Add((int)DropCmdConst.MemberPickOk, OnDropPickOK);
            handlers.Add((int)DropCmdConst.SilverDrop, OnSilverDrop);
            handlers.Add((int)DropCmdConst.SilverPickErr, OnSilverPickErr);
            handlers.Add((int)DropCmdConst.SIlverPickOk, OnSilverPickOK);
            handlers.Add((int)DropCmdConst.BroadcastPick, OnDropPickBrodcast);
        }

        private void OnDrop(ByteBuf buf)
        {
            UnitData owner = null;
            // The header is a bool, followed by the owner type and id when it is true. Type 1
            // looks up a monster and type 2 a box; any other type leaves owner null.
            var hasOwner = buf.ReadBool();
            if (hasOwner)
            {
                var ownerType = buf.ReadInt32();
                var ownerId = buf.ReadInt32();
                if (ownerType == 1) //怪物
                {
                    owner = Singleton<UnitManager>.Ins.GetUnit(guid: ownerId, type: (int)UnitType.MONSTER);
                }
                else if (ownerType == 2) //宝箱
                {
                    owner = Singleton<UnitManager>.Ins.GetUnit(guid: ownerId, type: (int)UnitType.BOX);
                }
            }
            var hasOwn = false;
            // Drops animate from the owner only when the owner was found and is in camera.
            var show = owner != null && owner.InCamera;
            List<DropItemData> itemsToDrop = null;
            // Records carry no count, so the loop consumes data until the buffer is empty, and
            // each record must be read in full.
            while (buf.ReadableCount > 0)
            {
                var drop = UnitDataFactory.Take<DropItemData>();
                drop.Init(buf.ReadInt32());
                drop.x = buf.ReadInt32();
                drop.y = buf.ReadInt32();
                drop.existTime = buf.ReadInt32();
                // The header flag is no longer needed, so the variable is reused for each record's
                // own owner flag.
                hasOwner = buf.ReadBool();
                if (hasOwner)
                {
                    // Owner fields follow only when the flag is true: the hero id, the team id,
                    // then an int64 drop time.
                    drop.ownerId = HeroId.ToLong(buf);
                    drop.teamId = buf.ReadInt32();
                    drop.dropTime = buf.ReadInt64();
                }
                // Type 1 carries an ItemProto and type 3 a currency id and count; other types
                // carry nothing more.
                var type = drop.itemType = buf.ReadInt32();
                if (type == 1) //物品
                {
                    //itemType = 1;id count
                    var item = buf.DeSerialize<ItemProto>();
                    drop.count = item.Count;
                    var itemDb = ManagedSingleton<BagData>.Ins.GetItemBaseDB(item.Id);
                    if (itemDb == null)
                    {
                        // The record has already been consumed, so releasing it and continuing
                        // keeps the buffer aligned with the next record.
                        drop.Release();
                        continue;
                    }
                    drop.quality = itemDb.quality;
                    drop.itemId = item.Id;
                    // A nonzero drop model takes precedence; otherwise the item shows as a sprite
                    // built from its icon name.
                    if (itemDb.dropModel != 0)
                    {
                        drop.dropModel = itemDb.dropModel;
                    }
                    else
                    {
                        drop.sprite = UIAssetDefine.AtLoadItem + itemDb.icon;
                    }
                }
                else if (type == 3) //货币
                {
                    //货币只有id不走表
                    //itemType = 3;type count
                    type = buf.ReadInt32();
                    drop.count = buf.ReadInt32();
                    // The local type was reused for the currency id while drop.itemType stays 3.
                    // Without a CurrencyModelDB row, this record sets no drop model.
                    var cyDb = DB.Get<CurrencyModelDB>(type);
                    if (cyDb != null)
                    {
                        drop.dropModel = cyDb.model;
                    }
                }
                Singleton<UnitManager>.Ins.CreateDropItem(drop);
                if (hasOwn)
                {
                    if (itemsToDrop == null)
                    {
                        itemsToDrop = new List<DropItemData>();
                    }
                    itemsToDrop.Add(drop);
                }
                else if (show)
                {
                    drop.Dropping(owner.Unit.Body.Position3D);
                }
                else
                {
                    drop.Show();
                }
            }

            if (itemsToDrop != null && itemsToDrop.Count > 0)
            {
                if (owner.Type == (int)UnitType.MONSTER)
                {
                    (owner as MonsterData).SetDropItems(itemsToDrop);
                }
                else if (owner.Type == (int)UnitType.BOX)
                {
                    (owner as BoxData).SetDropItems(itemsToDrop);
                }
            }
        }

        private void OnDropRemove(ByteBuf buf)
        {
            var id = buf.ReadInt32();
            Singleton<UnitManager>.Ins.RemoveUnit(id, (int)UnitType.DROP_ITEM);
        }

        private void OnDropPickErr(ByteBuf buf)
        {
            var errCode = buf.ReadInt32();
            switch (errCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("id非法", errCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("距离过远", errCode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("背包满了", errCode);
                    var currentTime = Singleton<ServerTime>.Ins.Time / 1000;
                    // Times are in seconds. If the last tip showed at 1000, a failure at 1005
                    // shows only the coded tip, while one at 1010 also shows the localized
                    // bag-full tip and resets the timer.
                    if (dropPickTime <= 0 || currentTime - dropPickTime >= 10)
                    {
                        dropPickTime = currentTime;
                        TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("您的背包已满，无法拾取物品"));
                    }
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("现在还不能捡", errCode);
                    break;
                case 5:
                    TipsUtils.ServerErrorCodeOpenTips("无偿进入副本不能拾取", errCode);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("未定义的错误类型：", errCode);
                    break;
            }
        }

        private void OnDropPickOK(ByteBuf buf)
        {
            var id = buf.ReadInt32();
            if (Singleton<UnitManager>.Ins.GetUnit(id, (int)UnitType.DROP_ITEM) is DropItemData item)
            {
                // Only type 1 drops play the fly effect, and the pick effect plays only when the
                // unit is in camera. Every found drop is removed.
                if (item.itemType == 1) // Item
                {
                    if (item.Unit != null)
                    {
                        Singleton<RewardFlyEffectMgr>.Ins.PlayEffectFor3dObject(item.itemId, item.Unit.Body.Position3D, Vector2.zero, 2, Container.GetCanvas(UIRootType.MainUI));
                        if (item.Unit.InCamera)
                        {
                            DropItemPickEffectUtil.Start(item.Unit.Body.Position3D);
                        }
                    }
                }
                Singleton<UnitManager>.Ins.RemoveUnit(id, (int)UnitType.DROP_ITEM);
            }

            // The prize is read whether or not the drop was found locally, and each prize item
            // opens its own pop-up.
            var prize = buf.DeSerialize<PrizeProto>();
            var commonItemList = CommonUtil.GetPrizeItemData(prize, false);
            foreach (var commonItem in commonItemList)
            {
                Singleton<UIController>.Ins.OpenView<PopDropStrView>(UIRootType.Tip, commonItem, true, null);
            }
        }

        private void OnSilverDrop(ByteBuf buf)
        {
            // Arguments evaluate left to right, so the two int32 values and the bool reach Drop in
            // payload order.
            Singleton<SilverDroper>.Ins.Drop(buf.ReadInt32(), buf.ReadInt32(), buf.ReadBool());
        }

        private void OnSilverPickErr(ByteBuf buf)
        {
            var errCode = buf.ReadInt32();
            // Code 1 has its own text; all other codes show the undefined-type tip.
            if (errCode == 1)
            {
                TipsUtils.ServerErrorCodeOpenTips("数量非法", errCode);
            }
            else
            {
                TipsUtils.ServerErrorCodeOpenTips("未定义的错误类型：", errCode);
            }
        }

        private void OnSilverPickOK(ByteBuf buf)
        {
        }

        private void OnDropPickBrodcast(ByteBuf buf)
        {
        }
    }
}
