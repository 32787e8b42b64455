/*
 * Stores mysterious shop state and commodity configs per shop type, filled by
 * MysteriousShopResponser. shopDict holds the live items and refresh counters, and allCfg holds
 * configs keyed by shop type and then by commodity id. Each live item is tied to an HD node whose
 * check reports whether free or ad purchases remain. Initialize registers the limit-prize handler
 * and the daily reset watch, and Clean removes that watch.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class MysteriousShopData : DataSingleton<MysteriousShopData>, LimitPrizeHandler
    {
        //key shopType
        private Dictionary<int, MysteriousShopInfo> shopDict { get; set; } = new Dictionary<int, MysteriousShopInfo>();
        private Dictionary<int, Dictionary<int, MysteriousCommodityConfig>> allCfg = new Dictionary<int, Dictionary<int, MysteriousCommodityConfig>>();
        /// <summary>
        /// Clean drops all stored state and removes HD children for shop types 0 and 1 only, the
        /// same two types that OnLimitPrizeUpdate refreshes.
        /// </summary>
        public override void Clean()
        {
            base.Clean();
            allCfg.Clear();
            shopDict.Clear();
            ClearHD(0);
            ClearHD(1);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.DailyReset_System, DailyUpdate);
        }

        public override void Initialize()
        {
            base.Initialize();
            InitHD();
            Singleton<LimitPrizeManager>.Ins.AddHandler(LimitPrizeType.MYSTERIOUS_SHOP, this);
            Singleton<EventModule>.Ins.WatchEvent(EventId.DailyReset_System, DailyUpdate);
        }

        public void OnLimitPrizeStart(params object[] datas)
        {
        }

        public void OnLimitPrizeEnd(params object[] datas)
        {
        }

        /// <summary>
        /// When the limit prize updates, configs are requested again and shop types 0 and 1 are
        /// refreshed; the replies rebuild state through the responser.
        /// </summary>
        public void OnLimitPrizeUpdate(params object[] datas)
        {
            BaseRequester<MysteriousRequester>.Ins.OnMysteriousShopCfgGet();
            BaseRequester<MysteriousRequester>.Ins.OnMysteriousShopRefresh(0);
            BaseRequester<MysteriousRequester>.Ins.OnMysteriousShopRefresh(1);
        }

        public void SetShopInfo(int shopType, MysteriousShopInfo shopInfo)
        {
            shopDict[shopType] = shopInfo;
        }

        public void SetShopCfgDict(int shopType, Dictionary<int, MysteriousCommodityConfig> shopCfgDict)
        {
            allCfg[shopType] = shopCfgDict;
        }

        public Dictionary<int, MysteriousCommodityConfig> GetShopCfgDict(int shopType)
        {
            if (allCfg.TryGetValue(shopType, out var ret))
            {
                return ret;
            }

            return null;
        }
        
        /// <summary>
        /// Unlike GetShopCfgDict, this never returns null. A missing shop type gets an empty
        /// MysteriousShopInfo stored and returned, so later calls see the same object.
        /// </summary>
        public MysteriousShopInfo GetShopInfo(int shopType)
        {
            if (!shopDict.TryGetValue(shopType, out var ret))
            {
                ret = new MysteriousShopInfo();
                SetShopInfo(shopType, ret);
            }

            return ret;
        }

        public MysteriousCommodityConfig GetShopCommodityConfig(int shopType, int id)
        {
            if (allCfg.TryGetValue(shopType, out var cfgs))
            {
                if (cfgs.TryGetValue(id, out var ret))
                {
                    return ret;
                }
            }

            return null;
        }

        public MysteriousCommodityInfo GetShopCommodityInfo(int shopType, int id)
        {
            if (shopDict.TryGetValue(shopType, out var shopInfo))
            {
                if (shopInfo.shop.TryGetValue(id, out var ret))
                {
                    return ret;
                }
            }

            return null;
        }

        /// <summary>
        /// Runs on DailyReset_System and sets refreshItemTimes to 0 for every stored shop. Item buy
        /// counts are left unchanged.
        /// </summary>
        private void DailyUpdate()
        {
            foreach (var shopInfo in shopDict.Values)
            {
                shopInfo.refreshItemTimes = 0;
            }
        }

        private void InitHD()
        {
        }

        public void ClearHD(int shopType)
        {
            // shopType 0 clears node GetHDID(99, 0), and any other value, such as 2, clears
            // GetHDID(99, 1). The 99 matches the systemId set in MysteriousShopModule.
            if (shopType == 0)
            {
                var node = Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(99, 0), false);
                Singleton<HDManager>.Ins.RemoveNodeChild(node);
            }
            else
            {
                var node = Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(99, 1), false);
                Singleton<HDManager>.Ins.RemoveNodeChild(node);
            }
        }

        public void RegisterHD(int shopType, MysteriousCommodityInfo info)
        {
            // Adds a child node under the shop type's node, keyed by shop type and commodity id,
            // whose state comes from CheckHD on this exact info instance.
            var node = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(99, shopType), HDManager.GetHDID(99, shopType, info.id), () => CheckHD(info));
            // The node is registered for this item's own buy event and for the refresh and config
            // replies, which are the points where buyTimes or config change.
            node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.MysteriousShopBuyEventKey, info.id));
            node.RegisterEvent(EventId.MysteriousShopRefreshOk);
            node.RegisterEvent(EventId.MysteriousShopCfgGetOk);
        }

        /// <summary>
        /// Returns true while purchases stay under freeTimes or under adCount. With freeTimes 2 and
        /// buyTimes 1 it returns true; with buyTimes 2 and adCount 0 it returns false. It reads
        /// info.config, so the config must already be set.
        /// </summary>
        public bool CheckHD(MysteriousCommodityInfo info)
        {
            if (info.config.freeTimes > 0 && info.buyTimes < info.config.freeTimes)
            {
                return true;
            }

            if (info.config.adCount > 0 && info.buyTimes < info.config.adCount)
            {
                return true;
            }

            return false;
        }
    }

    public class MysteriousShopInfo
    {
        public int shopType;
        public Dictionary<int, MysteriousCommodityInfo> shop = new Dictionary<int, MysteriousCommodityInfo>(); //key id
        public int[] autoRefreshHours;
        public int refreshItemTimes;
        public long nextRefreshTime;
        public int refreshShopValueType;
        public List<int> refreshShopCostCount = new List<int>();
    }

    public class MysteriousCommodityInfo
    {
        public int shopType;
        public int id;
        public MysteriousCommodityConfig config;
        public int buyTimes;

        /// <summary>
        /// config is looked up at construction and stays null if configs for this shop type have
        /// not arrived yet; the config reply assigns it later.
        /// </summary>
        public MysteriousCommodityInfo(int shopType, int id)
        {
            this.shopType = shopType;
            this.id = id;
            this.config = ManagedSingleton<MysteriousShopData>.Ins.GetShopCommodityConfig(shopType, id);
        }
    }

    public class MysteriousCommodityConfig
    {
        public int id;
        public int limitCount;
        public int freeTimes;
        public Proto.CostProto costProto;
        public int adId;
        public int adCount;
        public Proto.PrizeProto prizeProto;
        public string discount;
    }
}
