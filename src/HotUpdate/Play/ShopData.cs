/*
 * Keeps the shop's client state. AddConfig stores every commodity config and creates a
 * CommodityInfo, plus a red-dot node, for unconditioned commodities whose fixed open window
 * contains the computed time. SetBuyHistoryData then attaches the server's purchase history and
 * limited-time end times, creating entries as needed and copying privilege flags into the player
 * data. LoadStepShop turns step-shop commodities into ordered chains that follow their PreId
 * links. Configs must be loaded before history: GetCommodityConfigById returns null for unknown
 * ids, so CheckCommondityInRange rejects those history entries. A limit-prize update clears the
 * configs and requests them again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AOT;
using Proto;
using HotUpdate.Event;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// Shop data singleton. It also receives limit-prize callbacks for the shop type.
    /// </summary>
    public class ShopData : DataSingleton<ShopData>, LimitPrizeHandler
    {
        /// <summary>
        /// Config for every commodity, keyed by proto Id. Entries are added with Add, so a second
        /// config with the same Id throws until the dictionary is cleared.
        /// </summary>
        private Dictionary<int, CommodityConfig> allCfg = new Dictionary<int, CommodityConfig>();

        /// <summary>
        /// Commodities grouped by shop type, then keyed by commodity id. GetCommodityInfoById
        /// searches across all groups.
        /// </summary>
        private Dictionary<ShopType, Dictionary<int, CommodityInfo>> shopDict =
            new Dictionary<ShopType, Dictionary<int, CommodityInfo>>();

        /// <summary>
        /// One commodity per privilege type. A later commodity with the same type replaces the
        /// earlier one.
        /// </summary>
        private Dictionary<PrivilegeType, CommodityInfo> privilegeShop =
            new Dictionary<PrivilegeType, CommodityInfo>();

        private List<StepCommodityInfo> stepCommodityList = new List<StepCommodityInfo>();

        public bool NeedScroll { get; set; }

        public int ScrollItemIndex { get; set; }

        public override void Clean()
        {
            base.Clean();
            allCfg.Clear();
            shopDict.Clear();
            EventModule.Ins.RemoveEvent(EventId.DailyReset_System, DailyUpdate);
        }

        public override void Initialize()
        {
            base.Initialize();
            InitHD();
            EventModule.Ins.WatchEvent(EventId.DailyReset_System, DailyUpdate);
            LimitPrizeManager.Ins.AddHandler(LimitPrizeType.SHOP, this);
        }

        public void OnLimitPrizeStart(params object[] datas){}

        public void OnLimitPrizeEnd(params object[] datas) { }

        public void OnLimitPrizeUpdate(params object[] datas)
        {
            // allCfg is emptied before the config request, so the AddConfig calls from the reply
            // can Add the same Ids again without a duplicate-key error.
            this.allCfg.Clear();
            BaseRequester<ShopRequester>.Ins.ShopConfigGet();
        }

        #region Event
        
        public void DailyUpdate()
        {
            BaseRequester<ShopRequester>.Ins.ShopGetBuyHistory();
        }

        #endregion

        #region other

        /// <summary>
        /// Returns a new list sorted by shopSortID, with ties broken by id, or null if no commodity
        /// of that shop type has been stored. Sorting the copy leaves the dictionary untouched.
        /// </summary>
        public List<CommodityInfo> GetShopList(ShopType shopType)
        {         
            if (shopDict.TryGetValue(shopType, out var infos))
            {
                var sorted = infos.Values.ToList();
                sorted.Sort((a, b) =>
                {
                    int compareSortID = a.shopSortID.CompareTo(b.shopSortID);
                    if (compareSortID == 0)
                    {
                        compareSortID = a.id.CompareTo(b.id);
                    }
                    return compareSortID;
                });
                return sorted;
            }
            return null;
        }

        public CommodityInfo GetPrivilegeCommdity(PrivilegeType type)
        {
            if (privilegeShop.TryGetValue(type, out var info))
            {
                return info;
            }
            return null;
        }

        public List<StepCommodityInfo> GetStepCommodityList()
        {
            return stepCommodityList;
        }

        public void SetCommodityInfo(CommodityInfo info)
        {
            // The shop group comes from the config's proto, so info.config must already be set,
            // and a second call for the same id throws from the inner Add.
            var shopType = (ShopType) info.config.proto.ShopType;
            SetCommodityInfo(shopType, info);
            //增加对特权商店的单独处理
            if (info.config.proto.PrivilegeType != 0)
            {
                var privilege = (PrivilegeType) info.config.proto.PrivilegeType;
                privilegeShop[privilege] = info;
            }
        }

        public void SetCommodityInfo(ShopType shopType, CommodityInfo info)
        {
            if (!shopDict.TryGetValue(shopType, out var infos))
            {
                infos = new Dictionary<int, CommodityInfo>();
                shopDict.Add(shopType, infos);
            }

            // Dictionary.Add throws if this id is already stored for the shop type.
            infos.Add(info.id, info);
        }

        public void AddConfig(ShopClientProto proto)
        {
            var shopType = (ShopType) proto.ShopType;
            var commondityCfg = new CommodityConfig(proto);
            // The config is always stored, even when no CommodityInfo is created for it below.
            this.allCfg.Add(proto.Id, commondityCfg);
            var commondity = this.GetCommodityInfoById(proto.Id);
            if (commondity == null)
            {
                // A new commodity entry is created only when conditionType is 0 and the commodity
                // is in its open window. Other commodities get an entry later, for example through
                // SetBuyHistoryData.
                if (commondityCfg.conditionType == 0 && this.CheckCommondityInRange(commondityCfg))
                {
                    commondity = new CommodityInfo(proto.Id);
                    commondity.config = commondityCfg;
                    if (!shopDict.TryGetValue(shopType, out var infos))
                    {
                        infos = new Dictionary<int, CommodityInfo>();
                        shopDict.Add(shopType, infos);
                    }

                    infos.Add(commondity.id, commondity);
                    //增加对特权商店的单独处理
                    if (proto.PrivilegeType != 0)
                    {
                        var privilege = (PrivilegeType) proto.PrivilegeType;
                        privilegeShop[privilege] = commondity;
                    }
                    // A red-dot node is created only for entries created here. Entries that
                    // already exist just receive the new config on the else branch.
                    CreateHD(commondity);
                }
            }
            else
            {
                commondity.config = commondityCfg;
            }
        }

        public void LoadStepShop()
        {
            stepCommodityList.Clear();
            // Step commodities are first grouped by StepGroup, then each group is ordered as a
            // chain.
            var dict = new Dictionary<int, List<CommodityInfo>>();
            if (shopDict.TryGetValue(ShopType.Step, out var infos))
            {
                foreach (var commodity in infos.Values)
                {
                    var stepGroup = commodity.config.proto.StepGroup;
                    if (!dict.TryGetValue(stepGroup, out var data))
                    {
                        dict.Add(stepGroup, data = new List<CommodityInfo>());
                    }

                    data.Add(commodity);
                }
            }

            foreach (var kv in dict)
            {
                //对没有排好序的步骤礼包做排序处理
                var stepInfo = new StepCommodityInfo();
                var sortedCommoditys = new List<int>();

                // The chain head is the commodity whose PreId is 0. If a group has none, the
                // method logs and returns, and stepCommodityList keeps only the groups already
                // built.
                var first = kv.Value.Find(x => x.config.proto.PreId == 0);
                if (first == null)
                {
                    LogUtil.LogError(string.Format("步骤礼包前置礼包组异常：stepGroup={0}", kv.Key));
                    return;
                }

                sortedCommoditys.Add(first.config.proto.Id);
                var curId = first.config.proto.Id;
                var foundNext = true;
                // The loop follows PreId links from the head, taking the first commodity whose
                // PreId matches the current id. For example, Ids 10 (PreId 0), 11 (PreId 10) and
                // 12 (PreId 11) give the order 10, 11, 12. The walk ends when no successor is
                // found.
                while (foundNext)
                {
                    foundNext = false;
                    foreach (var info in kv.Value)
                    {
                        if (info.config.proto.PreId == curId)
                        {
                            // A successor already in the chain means a loop in the links, so the
                            // walk logs and stops instead of running forever.
                            if (sortedCommoditys.Contains(info.config.proto.Id))
                            {
                                LogUtil.LogError(string.Format("步骤礼包前置礼包组出现死循环啦！！！stepGroup={0}", kv.Key));
                                foundNext = false;
                                break;
                            }

                            sortedCommoditys.Add(info.config.proto.Id);
                            curId = info.config.proto.Id;
                            foundNext = true;
                            break;
                        }
                    }
                }


                // Commodities are copied into stepInfo in chain order. Members not reached from
                // the head are left out.
                for (var i = 0; i < sortedCommoditys.Count; i++)
                {
                    foreach (var info in kv.Value)
                    {
                        if (info.config.proto.Id == sortedCommoditys[i])
                        {
                            stepInfo.commoditys.Add(info);
                            break;
                        }
                    }
                }

                stepCommodityList.Add(stepInfo);
            }
        }

        public void SetBuyHistoryData(Proto.ShopDataProto hisdata)
        {
            for (int i = 0, iMax = hisdata.BuyHistory.Count; i < iMax; i++)
            {
                foreach (var svr in hisdata.BuyHistory)
                {
                    CommodityConfig cfg = ManagedSingleton<ShopData>.Ins.GetCommodityConfigById(svr.ShopItemID);
                    if (ManagedSingleton<ShopData>.Ins.CheckCommondityInRange(cfg))
                    {
                        CommodityInfo info = GetCommodityInfoById(svr.ShopItemID);
                        if (info == null)
                        {
                            info = new CommodityInfo(svr.ShopItemID);
                            SetCommodityInfo(info);
                        }

                        info.historyProto = svr;
                    }
                }
            }

            // Limited-time entries get their endTime. Missing infos are created and stored only
            // when their config is present, and for shopPopType 5 only when the player's VIP level
            // is below vipLimitLv.
            foreach (var limitTimePro in hisdata.LimitTimes)
            {
                CommodityConfig cfg = ManagedSingleton<ShopData>.Ins.GetCommodityConfigById(limitTimePro.Id);
                if (ManagedSingleton<ShopData>.Ins.CheckCommondityInRange(cfg))
                {
                    CommodityInfo info = GetCommodityInfoById(limitTimePro.Id);
                    if (info == null)
                    {
                        info = new CommodityInfo(limitTimePro.Id);
                        if (info.config != null)
                        {
                            if (info.config.shopPopType == 5 &&
                                GlobalModule.SelfData.Vip >= info.config.vipLimitLv)
                                continue;

                            SetCommodityInfo(info);
                            if (info.config.proto.ShopType == 4)
                            {
                                // For ShopType 4, newly added limited-time commodities raise an
                                // activation event that carries the info.
                                EventModule.Ins.TriggerEvent(EventId.Shop_LimitTime_Active, null, info);
                            }
                        }
                    }

                    info.endTime = limitTimePro.EndTime;
                }
            }

            // The privilege flags from the history reply are copied into the player's own data.
            GlobalModule.SelfData.AdvPrivilege = hisdata.AdvPrivilege;
            GlobalModule.SelfData.NvShenPrivilege = hisdata.NvShenPrivilege;
            GlobalModule.SelfData.SweepPrivilege = hisdata.SweepPrivilege;
            GlobalModule.SelfData.MainDungeonPrivilege = hisdata.MainDungeonPrivilege;
        }

        public CommodityInfo GetCommodityInfoById(int id)
        {
            foreach (var commodityInfos in shopDict.Values)
            {
                if (commodityInfos.TryGetValue(id, out var info))
                {
                    return info;
                }
            }

            return null;
        }

        /// <summary>
        /// Logs an error and returns null for an unknown id. Callers such as CheckCommondityInRange
        /// treat null as not open.
        /// </summary>
        public CommodityConfig GetCommodityConfigById(int id)
        {
            if (allCfg.TryGetValue(id, out var cfg))
            {
                return cfg;
            }
            LogUtil.LogError(string.Format("根据商品Id获取商品配置失败 id={0}", id));
            return null;
        }

        private int GetStepCommodityBuyCount(StepCommodityInfo info)
        {
            var count = 0;
            foreach (var c in info.commoditys)
            {
                if (c.historyProto != null && c.historyProto.Count > 0) count++;
            }

            return count;
        }

        /// <summary>
        /// 该配置是否开放
        /// </summary>
        /// <param name="cfg"></param>
        /// <returns></returns>
        public bool CheckCommondityInRange(CommodityConfig cfg)
        {
            if (cfg == null)
            {
                return false;
            }

            // The comparison time steps back serverDays - 1 days from the current server date;
            // with serverDays 3 it moves back 2 days. The result is converted to Unix milliseconds
            // to match the proto's fixed open bounds.
            DateTime d = TimeUtil.GetDateMs(ServerTime.Ins.Time);
            long time = new DateTimeOffset(d.AddDays(-(GlobalModule.serverDays - 1))).ToUnixTimeMilliseconds();
            // A bound of 0 means no bound on that side. The time must satisfy FixOpenTimeStart ≤
            // time ≤ FixOpenTimeEnd for each bound that is set.
            if (cfg.proto.FixOpenTimeStart != 0 && time < cfg.proto.FixOpenTimeStart)
            {
                return false;
            }

            if (cfg.proto.FixOpenTimeEnd != 0 && time > cfg.proto.FixOpenTimeEnd)
            {
                return false;
            }

            return true;
        }

        #endregion
        
        #region HD

        public void InitHD()
        {
            HDManager.Ins.AddNode(HDManager.GetHDID(14), HDManager.GetHDID(81), null);
            HDManager.Ins.AddNode(HDManager.GetHDID(14), HDManager.GetHDID(82), null);
            HDManager.Ins.AddNode(HDManager.GetHDID(14), HDManager.GetHDID(84), null);
            HDManager.Ins.AddNode(HDManager.GetHDID(14), HDManager.GetHDID(85), null);
        }

        /// <summary>
        /// 创建商品对应的HD节点
        /// </summary>
        public void CreateHD(CommodityInfo info)
        {
            if (info.config.systemId > 0)
            {
                // A node is added only for commodities with a systemId. It hangs under the
                // system's node, is keyed by system and commodity Id, and is evaluated by CheckHD.
                // It is re-checked on this commodity's buy event, on config updates and on
                // purchase-history loads.
                var node = HDManager.Ins.AddNode(HDManager.GetHDID(info.config.systemId),
                    HDManager.GetHDID(info.config.systemId, info.config.proto.Id), () =>
                    {
                        return CheckHD(info);
                    });
                node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.ShopCommodityBuyEventKey,
                    info.config.proto.Id));
                node.RegisterEvent(EventId.Shop_Config_Update);
                node.RegisterEvent(EventId.Shop_Buy_History_Get_Ok);
            }
        }

        private bool CheckHD(CommodityInfo info)
        {
            if (!SystemOpener.Ins.IsOpened(info.config.systemId))
            {
                return false;
            }

            // The red dot shows only for free commodities that still have free uses left. For
            // example, FreeCount 3 with a history Count of 1 leaves 2 and shows the dot, and no
            // history at all counts as zero uses.
            return info.config.proto.FreeCount > 0 && (info.historyProto == null ||
                                                       info.config.proto.FreeCount - info.historyProto.Count > 0);
        }

        /// <summary>
        /// 处理步骤商店
        /// </summary>
        /// <returns></returns>
        private bool CheckHD(StepCommodityInfo info)
        {
            // The number of commodities with at least one purchase is used as the index of the
            // next step. With 2 of 4 bought, commoditys[2] is checked, and with every step bought
            // there is no red dot.
            var count = GetStepCommodityBuyCount(info);
            if (count >= info.commoditys.Count)
            {
                return false;
            }

            return CheckHD(info.commoditys[count]);
        }

        #endregion
    }

    public class StepCommodityInfo
    {
        public List<CommodityInfo> commoditys = new List<CommodityInfo>();
        /// <summary>
        /// Defaults to -1; it is not read or set anywhere in this file.
        /// </summary>
        public int stepIdx = -1;
    }

    public class ShopGroup
    {
        public int startIdx;
        public int endIdx;
        public string name;
    }
}
