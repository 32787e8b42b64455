/*
 * Keeps the client copy of the current exchange event: its entries, how many times each was
 * exchanged, the event id and its start and end times. The socket responser clears it, adds each
 * entry and fills the counts, then calls BotsInit and RegisterHD. The window reads entries,
 * currency tabs and backgrounds from it, and red-dot nodes built here call CheckHD. Daily reset
 * and limit-prize updates re-request the whole set from the server.
 */
using System.Collections.Generic;

namespace HotUpdate.Play
{
    public class ExchangeData : DataSingleton<ExchangeData>, LimitPrizeHandler
    {
        private List<ExchangeInfo> Exchangeinfos = new List<ExchangeInfo>();
        public int id;//活动ID
        /// <summary>
        /// Indexed by ExchangeInfo.idx, not by list position; the responser sizes it to the number
        /// of entries.
        /// </summary>
        public int[] counts; //每个道具兑换的次数
        public long StratTime;//活动开始时间
        public long EndTime;//活动结束时间
        /// <summary>
        /// Currency tabs built by BotsInit from the first entry's params.
        /// </summary>
        private List<ExchangePermit> Bots = new List<ExchangePermit>();
        public override void Initialize()
        {
            base.Initialize();
            // Asks the server again at daily reset, so its counts and limits replace the ones held
            // here.
            AOT.Singleton<HotUpdate.Event.EventModule>.Ins.WatchEvent(EventId.DailyReset_Hero,GetData);
            AOT.Singleton<LimitPrizeManager>.Ins.AddHandler(LimitPrizeType.EXCHANGE, this);
        }

        public void GetData()
        {
            ExchangeShopRequester.Ins.OnExchangeGetData();
        }

        //增加兑换次数
        public void AddInfoData(int subId, int count)
        {
            // Called after a successful exchange. For the entry with the matching id the count
            // grows, and a reward popup shows the first prize item repeated: with count 3 the loop
            // adds two copies, giving three. The prize event then lets red dots and the window
            // refresh.
            if (Exchangeinfos.Count == 0)
            {
                return;
            }
            foreach (var item in Exchangeinfos)
            {
                if (item.id == subId)
                {
                    counts[item.idx] += count;
                    var reward = CommonUtil.GetPrizeItemData(item.prizeProto);
                    for (int i = 1; i < count; i++)
                    {
                        reward.Add(reward[0]);
                    }
                    TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, reward);
                    AOT.Singleton<HotUpdate.Event.EventModule>.Ins.TriggerEvent(EventId.Exchange_Get_Prize, null, subId);
                }
            }
        }
    
        //获取支付
        public CommonItemData GetCost()
        {
            if (Exchangeinfos.Count == 0)
            {
                return null;
            }
            return CommonUtil.GetPrizeItemData(Exchangeinfos[0].costProto)[0];
        }

        public void Clear()
        {
            Exchangeinfos.Clear();
            Bots.Clear();
        }

        public void AddInfos(ExchangeInfo info)
        {
            Exchangeinfos.Add(info);
        }

        public void BotsInit()
        {
            // Params 2 and 3 of the first entry hold '='-separated cost ids and names paired by
            // position: "5=7" with "a=b" gives two tabs, cost 5 named a and cost 7 named b. Tabs
            // are appended, so Clear must run first or tabs repeat.
            if (Exchangeinfos.Count == 0)
            {
                return;
            }
            var item = Exchangeinfos[0];
            var ids = item.param[2].Split('=');
            var names = item.param[3].Split('=');
            for (int i = 0; i < ids.Length; i++)
            {
                ExchangePermit info = new ExchangePermit();
                info.costId = ids[i].ToInt();
                info.name = names[i];
                botAdd(info);
            }
        }

        public List<ExchangePermit> GetBots()
        {
            return Bots;
        }

        public void botAdd(ExchangePermit info)
        {
            Bots.Add(info);
        }

        public List<string> GetBg()
        {
            if (Exchangeinfos.Count == 0)
            {
                return null;
            }
            return Exchangeinfos[0].param;
        }

        public void InitHD(ExchangeInfo info)
        {
            // Builds a three-level red-dot tree: the shop node under node 95, one node per cost
            // currency, and one leaf per entry whose state comes from CheckHD. Each node is added
            // only if missing, so RegisterHD can run on every data refresh.
            if (HDManager.Ins.GetHDNode(HDManager.GetHDID((long)SystemId.EXCHANGE_SHOP)) == null)
            {
                HDManager.Ins.AddNode(HDManager.GetHDID(95L), HDManager.GetHDID((long)SystemId.EXCHANGE_SHOP), null);//红点
            }
            var costs = CommonUtil.GetPrizeItemData(info.costProto);
            var cost_id = costs[0].Id;
            if (HDManager.Ins.GetHDNode(HDManager.GetHDID((long)SystemId.EXCHANGE_SHOP, cost_id)) == null)
            {
                HDManager.Ins.AddNode(HDManager.GetHDID((long)SystemId.EXCHANGE_SHOP), HDManager.GetHDID((long)SystemId.EXCHANGE_SHOP, cost_id), null);//币种
            }
            if (HDManager.Ins.GetHDNode(HDManager.GetHDID((long)SystemId.EXCHANGE_SHOP, cost_id, info.id)) == null)
            {
                var hd = HDManager.Ins.AddNode(HDManager.GetHDID((long)SystemId.EXCHANGE_SHOP, cost_id), HDManager.GetHDID((long)SystemId.EXCHANGE_SHOP, cost_id, info.id), () => CheckHD(info.id));//兑换ID
                // The leaf re-checks when data arrives, when a prize is received, or when the bag
                // count of its cost item changes.
                hd.RegisterEvent(EventId.Exchange_Get_Data);
                hd.RegisterEvent(EventId.Exchange_Get_Prize);
                hd.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.BagItemChangeEventKey,costs[0].Id));
            }
        }


        //注册红点
        public void RegisterHD()
        {
            foreach (var info in Exchangeinfos)
            {
                InitHD(info);
            }
        }


        public bool CheckHD(int subId)
        {
            if (!AOT.Singleton<SystemOpener>.Ins.IsOpened((int)SystemId.EXCHANGE_SHOP))
            {
                return false;
            }
            var t = GetInfo(subId);
            if (t == null)
            {
                return false;
            }
            //没有限购或者没到达限购值
            if (t.limit != 0 && counts[t.idx] == t.limit)
            {
                return false;
            }
            var cost = CommonUtil.GetPrizeItemData(t.costProto);
            //检查背包当前有的货币
            if (BagData.Ins.GetBagItemCount(cost[0].Id) >= cost[0].GetNum())
            {
                return true;
            }
            return false;
        }

        public ExchangeInfo GetInfo(int subId)
        {
            foreach (var item in Exchangeinfos)
            {
                if (item.id == subId)
                {
                    return item;
                }
            }
            return null;
        }
        public List<ExchangeInfo> GetInfos()
        {
            return Exchangeinfos;
        }
        public override void Clean()
        {
            base.Clean();
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public void OnLimitPrizeStart(params object[] datas)
        {

        }
        public void OnLimitPrizeEnd(params object[] datas)
        {

        }
        public void OnLimitPrizeUpdate(params object[] datas)
        {
            GetData();
        }
    }
}
