/*
 * Decodes server replies for module 76, writes them into MysteriousShopData, and raises events for
 * listeners and the HD node checks. Config replies are read field by field from the buffer, and
 * shop state arrives as one protobuf message. Refresh and buy replies are read field by field
 * again, and error replies show one tip per code. Shop state and refresh replies rebuild a shop's
 * items and HD nodes from scratch, while a buy updates one item's count.
 */
using System.Collections.Generic;
using AOT;
using Google.Protobuf.Collections;
using HotUpdate.Event;
using HotUpdate.Socket;
using UnityEngine;

namespace HotUpdate.Play
{
    public class MysteriousShopResponser : BaseResponser
    {
        public override int ModId => 76;
        protected override void OnInit()
        {
            // Sub-ids 0 to 5 select the handler. The requester sends 0 to 3, and both refresh and
            // buy have their own error and success handlers.
            handlers.Add(0, OnMysteriousShopCfgGetOk);
            handlers.Add(1, OnMysteriousShopGetOk);
            handlers.Add(2, OnMysteriousShopRefreshErr);
            handlers.Add(3, OnMysteriousShopRefreshOk);
            handlers.Add(4, OnMysteriousShopBuyErr);
            handlers.Add(5, OnMysteriousShopBuyOk);
            mysteriousShopData = ManagedSingleton<MysteriousShopData>.Ins;
        }

        private MysteriousShopData mysteriousShopData;

        private void OnMysteriousShopCfgGetOk(ByteBuf buf)
        {
            // The payload may hold several shop blocks back to back, so reading continues until no
            // bytes remain. Fields must be read in exactly this order, or every later value
            // shifts.
            while (buf.ReadableCount > 0)
            {
                var shopType = buf.ReadInt32();
                var shopInfo = mysteriousShopData.GetShopInfo(shopType);

                var refreshHours = buf.ReadString();
                // An empty hour string keeps the previous autoRefreshHours rather than clearing
                // it.
                if (!string.IsNullOrEmpty(refreshHours))
                {
                    shopInfo.autoRefreshHours = refreshHours.ToIntArr('=');
                }

                shopInfo.refreshShopCostCount.Clear();
                shopInfo.refreshShopValueType = buf.ReadInt32();
                var refreshShopCostCount = buf.ReadInt32();
                for (var i = 0; i < refreshShopCostCount; i++)
                {
                    shopInfo.refreshShopCostCount.Add(buf.ReadInt32());
                }

                var cfgDict = mysteriousShopData.GetShopCfgDict(shopType);
                if (cfgDict == null)
                {
                    cfgDict = new Dictionary<int, MysteriousCommodityConfig>();
                    mysteriousShopData.SetShopCfgDict(shopType, cfgDict);
                }

                // The existing dictionary is cleared and refilled in place, so anything holding it
                // sees the new configs. A repeated id within one block makes Add throw.
                cfgDict.Clear();
                var count = buf.ReadInt32();
                for (var j = 0; j < count; j++)
                {
                    var config = new MysteriousCommodityConfig();
                    config.id = buf.ReadInt32();
                    config.limitCount = buf.ReadInt32();
                    config.freeTimes = buf.ReadInt32();
                    config.costProto = MessageUtils.DeSerialize<Proto.CostProto>(buf);
                    config.adId = buf.ReadInt32();
                    config.adCount = buf.ReadInt32();
                    config.prizeProto = MessageUtils.DeSerialize<Proto.PrizeProto>(buf);
                    // Every discount string must be read to move past it in the buffer, but only
                    // the first is kept. With a count of 0, discount stays null.
                    var discountList = buf.ReadInt32();
                    for (var k = 0; k < discountList; k++)
                    {
                        var discount = buf.ReadString();
                        if (k == 0)
                        {
                            config.discount = discount;
                        }
                    }
                    
                    // Items built before configs arrived, or holding an older config, are pointed
                    // at the new object here.
                    var commodityInfo = mysteriousShopData.GetShopCommodityInfo(shopType, config.id);
                    if (commodityInfo != null)
                    {
                        commodityInfo.config = config;
                    }

                    cfgDict.Add(config.id, config);
                }
            }

            Singleton<EventModule>.Ins.TriggerEvent(EventId.MysteriousShopCfgGetOk);
        }

        private void OnMysteriousShopGetOk(ByteBuf buf)
        {
            var datas = MessageUtils.DeSerialize<Proto.MysteriousShopDatasProto>(buf);
            for (var i = 0; i < datas.Data.Count; i++)
            {
                var shopData = datas.Data[i];
                var shopInfo = mysteriousShopData.GetShopInfo(shopData.ShopType);
                if (shopInfo == null)
                {
                    shopInfo = new MysteriousShopInfo();
                    mysteriousShopData.SetShopInfo(shopData.ShopType, shopInfo);
                }

                shopInfo.refreshItemTimes = shopData.RefreshItemTimes;
                shopInfo.nextRefreshTime = shopData.NextRefreshTime;
                shopInfo.shop.Clear();
                // Old HD children are removed before the items are registered again, so nodes for
                // items no longer sold disappear.
                mysteriousShopData.ClearHD(shopData.ShopType);
                for (var j = 0; j < shopData.ShopItems.Count; j++)
                {
                    var shopItem = shopData.ShopItems[j];
                    var commodityInfo = new MysteriousCommodityInfo(shopData.ShopType, shopItem.Id);
                    commodityInfo.buyTimes = shopItem.BuyTimes;
                    // For a repeated item id, the first entry is kept and no second HD node is
                    // registered.
                    if (!shopInfo.shop.ContainsKey(shopItem.Id))
                    {
                        shopInfo.shop.Add(shopItem.Id, commodityInfo);
                        mysteriousShopData.RegisterHD(shopData.ShopType, commodityInfo);
                    }
                }
            }

            // Module OnInitialize runs only after every shop is stored, and then
            // MysteriousShopGetOk is raised.
            ManagedSingleton<MysteriousShopModule>.Ins.OnInitialize();
            Singleton<EventModule>.Ins.TriggerEvent(EventId.MysteriousShopGetOk);
        }

        private void OnMysteriousShopRefreshErr(ByteBuf buf)
        {
            var code = buf.ReadInt32();
            switch (code)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("无效的商店类型", code);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("道具不足", code);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("次数限制", code);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("神秘商店刷新失败未知错误ID", code);
                    break;
            }
        }

        private void OnMysteriousShopRefreshOk(ByteBuf buf)
        {
            var shopType = buf.ReadInt32();
            var shopInfo = mysteriousShopData.GetShopInfo(shopType);
            if (shopInfo == null)
            {
                return;
            }

            // After the shop type and the refresh count, the rest of the payload is a bare list of
            // int32 ids read until empty. A repeated id makes Add throw. New items start with
            // buyTimes 0.
            shopInfo.refreshItemTimes = buf.ReadInt32();
            shopInfo.shop.Clear();
            mysteriousShopData.ClearHD(shopType);

            while (buf.ReadableCount > 0)
            {
                var id = buf.ReadInt32();
                var commodityInfo = new MysteriousCommodityInfo(shopType, id);
                shopInfo.shop.Add(id, commodityInfo);
                mysteriousShopData.RegisterHD(shopType, commodityInfo);
            }
            Singleton<EventModule>.Ins.TriggerEvent(EventId.MysteriousShopRefreshOk, null, shopType);
        }

        private void OnMysteriousShopBuyErr(ByteBuf buf)
        {
            var code = buf.ReadInt32();
            switch (code)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("无效的商店类型", code);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("道具不足", code);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("次数已用完", code);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("id参数错误", code);
                    break;
                case 5:
                    TipsUtils.ServerErrorCodeOpenTips("购买次数错误", code);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("神秘商店购买失败未知错误ID", code);
                    break;
            }
        }

        private void OnMysteriousShopBuyOk(ByteBuf buf)
        {
            var shopType = buf.ReadInt32();
            var id = buf.ReadInt32();
            var buyTimes = buf.ReadInt32();
            var commodityInfo = mysteriousShopData.GetShopCommodityInfo(shopType, id);
            // The server sends the new total, so the increment is the total minus the stored
            // count: stored 1 and reply 3 give 2. The stored count must therefore be updated only
            // after this line, as done below, and the item must already be in shopDict.
            var addTime = buyTimes - commodityInfo.buyTimes;
            //奖励跳出来
            var prizeList = CommonUtil.GetPrizeItemData(commodityInfo.config.prizeProto);
            // The first element of the prize data is scaled by the increment, so the popup shows
            // the total gained across every purchase covered by this reply.
            prizeList[0] *= addTime;
            TipsUtils.OpenCommonPrizeWindow(Singleton<Lang>.Ins.Get("恭喜获得"), prizeList);
            commodityInfo.buyTimes = buyTimes;
            Singleton<EventModule>.Ins.TriggerEvent(EventId.MysteriousShopBuyOk, null, commodityInfo);
            // This per-id event is the one RegisterHD registered the item's node for, so that node
            // is notified after buyTimes has changed.
            Singleton<EventModule>.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.MysteriousShopBuyEventKey, commodityInfo.id));
        }
    }
}
