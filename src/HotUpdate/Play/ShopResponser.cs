/*
 * Handles shop replies from the server by sending each ShopOp code to the handler registered for
 * it in OnInit. Config chunks are added to ShopData until the last one arrives. History replies
 * fill ShopData and re-run ShopModule.OnInitialize. Purchase results either update history and
 * show rewards or show an error tip, privilege grants set flags on the player's data, and new
 * offers build a CommodityInfo and queue a popup by type. Other modules learn of these changes
 * through EventModule events.
 */
using AOT;
using Google.Protobuf;
using HotUpdate.Event;
using HotUpdate.Socket;
using Proto;

namespace HotUpdate.Play
{
    public class ShopResponser : BaseResponser
    {
        public override int ModId { get { return (int)Mod.Shop; } }

        protected override void OnInit()
        {
            handlers.Add((int)ShopOp.BuyErr, OnBuyErr);
            handlers.Add((int)ShopOp.BuyOk, OnBuyOk);
            handlers.Add((int)ShopOp.GetBuyHistoryOk, OnGetBuyHistoryOk);
            handlers.Add((int)ShopOp.GetLoopIdxOk, OnShopGetLoopIdxOk);
            handlers.Add((int)ShopOp.ConfigGetOk, OnShopConfigGetOk);
            handlers.Add((int)ShopOp.PrivilegeActive, OnShopPrivilegeActive);
            handlers.Add((int)ShopOp.NewPrivilegeActive, OnShopNewActive);
        }

        protected override void OnInitPriority()
        {

        }

        /// <summary>
        /// Maps the server error code to a tip text; unknown codes get a generic message, and the
        /// code itself is passed along in every case.
        /// </summary>
        void OnBuyErr(ByteBuf buf)
        {
            var errCode = buf.ReadInt32();
            switch (errCode)
            {
                case (int)ShopError.IDError:
                    TipsUtils.ServerErrorCodeOpenTips("id非法", errCode);
                    break;
                case (int)ShopError.CountLegalError:
                    TipsUtils.ServerErrorCodeOpenTips("数量非法", errCode);
                    break;
                case (int)ShopError.MoneyNotEnough:
                    TipsUtils.ServerErrorCodeOpenTips("钱不够", errCode);
                    break;
                case (int)ShopError.PackNotEnough:
                    TipsUtils.ServerErrorCodeOpenTips("背包位置不够", errCode);
                    break;
                case (int)ShopError.LimitCount:
                    TipsUtils.ServerErrorCodeOpenTips("限购", errCode);
                    break;
                case (int)ShopError.NoGang:
                    TipsUtils.ServerErrorCodeOpenTips("没有帮派", errCode);
                    break;
                case (int)ShopError.GangLevel:
                    TipsUtils.ServerErrorCodeOpenTips("帮派等级不足", errCode);
                    break;
                case (int)ShopError.TimeNotInRange:
                    TipsUtils.ServerErrorCodeOpenTips("不在出售时间内", errCode);
                    break;
                case (int)ShopError.CostTypeError:
                    TipsUtils.ServerErrorCodeOpenTips("非法消耗类型", errCode);
                    break;
                case (int)ShopError.ConditionNotEnough:
                    TipsUtils.ServerErrorCodeOpenTips("条件不足", errCode);
                    break;
                case (int)ShopError.PreConditionCheckError:
                    TipsUtils.ServerErrorCodeOpenTips("前置条件不足", errCode);
                    break;
                case (int)ShopError.ChooseItemError:
                    TipsUtils.ServerErrorCodeOpenTips("选择的物品id非法", errCode);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("购买失败未知错误ID", errCode);
                    break;

            }
        }

        /// <summary>
        /// Reads commodity id, limit count and cost type in that order; these reads must come first
        /// to reach the history proto that follows.
        /// </summary>
        void OnBuyOk(ByteBuf buf)
        {
            var commodityId = buf.ReadInt32();
            var limitCount = buf.ReadInt32();
            var costType = buf.ReadInt32();
            var proto = MessageUtils.DeSerialize<BuyHistoryProto>(buf);
            var commodityInfo = ShopData.Ins.GetCommodityInfoById(commodityId);
            // Replaces the stored history before the events fire, so IsLimit and IsLimitEnd
            // already see the new count.
            commodityInfo.historyProto = proto;
            EventModule.Ins.TriggerEvent(EventId.Shop_Commodity_Buy_Ok, args0: commodityId);
            // Also raises a per-commodity dynamic event, for listeners tied to a single id.
            EventModule.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.ShopCommodityBuyEventKey, commodityId));
            var prize = CommonUtil.GetPrizeItemData(commodityInfo.config.proto.Prize);
            // The selected choice item, if any, is added to the shown reward.
            if (commodityInfo.chooseItem != null)
            {
                prize.Add(commodityInfo.chooseItem);
            }

            // A limited-time offer that is now used up or expired is removed from the popup queue,
            // using its id as the tag.
            if (commodityInfo.config.proto.ShopType == (int)ShopType.LimitTime && commodityInfo.IsLimitEnd)
            {
                QueueWindowModule.Ins.RemoveQueueWindow(EQueuePriority.SHOP_LIMITTIME_ACTIVE, commodityInfo.id);
            }
            TipsUtils.OpenCommonPrizeWindow(Lang.Ins.Get("恭喜获得"), prize);
            // Logs the purchase using the amount from the first cost entry.
            BackstageModule.Ins.Goodslog(5, commodityId, commodityInfo.config.proto.PackName,
                commodityInfo.config.costTypes[0][1], 3);
        }

        /// <summary>
        /// ShopModule.OnInitialize runs only after SetBuyHistoryData, so shop system items load
        /// once history is in place.
        /// </summary>
        void OnGetBuyHistoryOk(ByteBuf buf)
        {
            var proto = MessageUtils.DeSerialize<ShopDataProto>(buf);
            ShopData.Ins.SetBuyHistoryData(proto);
            EventModule.Ins.TriggerEvent(EventId.Shop_Buy_History_Get_Ok);
            ShopModule.Ins.OnInitialize();
        }

        void OnShopGetLoopIdxOk(ByteBuf buf)
        {
        }

        /// <summary>
        /// Config can arrive over several packets. A leading bool marks the last one, and every
        /// proto left in the buffer is added. Step shops load and Shop_Config_Update fires only
        /// after the last packet, so three packets produce one update event.
        /// </summary>
        void OnShopConfigGetOk(ByteBuf buf)
        {
            var isLast = SocketByteUtil.ReadBool(buf);
            while (buf.ReadableCount > 0)
            {
                var proto = MessageUtils.DeSerialize<ShopClientProto>(buf);
                ShopData.Ins.AddConfig(proto);
            }

            if (isLast)
            {
                ShopData.Ins.LoadStepShop();
                EventModule.Ins.TriggerEvent(EventId.Shop_Config_Update);
            }
        }

        /// <summary>
        /// Sets the flag for the granted privilege. An unknown type sets no flag, but the event
        /// still fires.
        /// </summary>
        void OnShopPrivilegeActive(ByteBuf buf)
        {
            PrivilegeType privilegeType = (PrivilegeType)SocketByteUtil.ReadInt32(buf);
            switch (privilegeType)
            {
                case PrivilegeType.AdvPrivilege:
                    GlobalModule.SelfData.AdvPrivilege = true;
                    break;
                case PrivilegeType.NvShenPrivilege:
                    GlobalModule.SelfData.NvShenPrivilege = true;
                    break;
                case PrivilegeType.SweepPrivilege:
                    GlobalModule.SelfData.SweepPrivilege = true;
                    break;
                case PrivilegeType.MainDungeonPrivilege:
                    GlobalModule.SelfData.MainDungeonPrivilege = true;
                    break;
            }

            EventModule.Ins.TriggerEvent(EventId.Shop_PrivilegeActive, args0: privilegeType);
        }
        /// <summary>
        /// Builds the state for a newly active offer, stores it, and queues the popup that matches
        /// its type.
        /// </summary>
        void OnShopNewActive(ByteBuf buf)
        {
            var commodityId = SocketByteUtil.ReadInt32(buf);
            var endTime = SocketByteUtil.ReadInt64(buf);
            var config = ShopData.Ins.GetCommodityConfigById(commodityId);
            // An offer that CheckCommondityInRange rejects is dropped before any state changes.
            if (!ShopData.Ins.CheckCommondityInRange(config))
            {
                return;
            }
            var info = new CommodityInfo(commodityId);
            info.endTime = endTime;
            // A VIP popup is skipped when the player's VIP level already meets vipLimitLv; for
            // example, limit 5 and VIP 5 means no popup.
            if (info.config.shopPopType == (int)ShopPopType.VipPop && GlobalModule.SelfData.Vip >= info.config.vipLimitLv)
            {
                return;
            }

            // Stored before any window opens, so the popup and other readers can find it in
            // ShopData.
            ShopData.Ins.SetCommodityInfo(info);
            switch (info.config.shopPopType)
            {
                case (int)ShopPopType.AwakenPop:
                    // Each case hands the queue a lambda that opens its window with info. Only
                    // ActorPop passes isAllowRepeat false and tags the entry with the commodity
                    // id.
                    QueueWindowModule.Ins.OpenWindowByQueue<ShopAwakenPopWindow>(() =>
                    {
                        WindowManager.Ins.Open<ShopAwakenPopWindow>(UIRootType.PopUI, info);
                    });
                    break;
                case (int)ShopPopType.BoundPop:
                    QueueWindowModule.Ins.OpenWindowByQueue<ShopGoldBoundPopWindow>(() =>
                    {
                        WindowManager.Ins.Open<ShopGoldBoundPopWindow>(UIRootType.PopUI, info);
                    });
                    break;
                case (int)ShopPopType.NewbiePop:
                    QueueWindowModule.Ins.OpenWindowByQueue<ShopNewbiePopWindow>(() =>
                    {
                        WindowManager.Ins.Open<ShopNewbiePopWindow>(UIRootType.PopUI, info);
                    });
                    break;
                case (int)ShopPopType.ActorPop:
                    QueueWindowModule.Ins.OpenWindowByQueue<ShopActorPopWindow>(() =>
                    {
                        WindowManager.Ins.Open<ShopActorPopWindow>(UIRootType.PopUI, info);
                    }, isAllowRepeat: false, tag: info.id);
                    break;
                case (int)ShopPopType.VipPop:
                    QueueWindowModule.Ins.OpenWindowByQueue<ShopVipPopWindow>(() =>
                    {
                        WindowManager.Ins.Open<ShopVipPopWindow>(UIRootType.PopUI, info);
                    });
                    break;
                case (int)ShopPopType.LevelPop:
                    QueueWindowModule.Ins.OpenWindowByQueue<ShopLevelPopWindow>(() =>
                    {
                        WindowManager.Ins.Open<ShopLevelPopWindow>(UIRootType.PopUI, info);
                    });
                    break;
                case (int)ShopPopType.SilverPop:
                    QueueWindowModule.Ins.OpenWindowByQueue<ShopSilverPopWindow>(() =>
                    {
                        WindowManager.Ins.Open<ShopSilverPopWindow>(UIRootType.PopUI, info);
                    });
                    break;
                case (int)ShopPopType.StepPop:
                    QueueWindowModule.Ins.OpenWindowByQueue<ShopCommonPopWindow>(() =>
                    {
                        WindowManager.Ins.Open<ShopCommonPopWindow>(UIRootType.PopUI, info);
                    });
                    break;
            }

            // Limited-time offers also raise Shop_LimitTime_Active, whatever their popup type,
            // including types that match no case above.
            if (info.config.proto.ShopType == (int)ShopType.LimitTime)
            {
                EventModule.Ins.TriggerEvent(EventId.Shop_LimitTime_Active, args0: info);
            }
        }
    }
}
