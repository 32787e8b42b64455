/*
 * Keeps rebate progress records keyed by activity id, creates each record on demand in UpdateInfo
 * and hands back the stored one when the id repeats. Initialize registers this instance with
 * LimitPrizeManager, so a limit-prize update re-requests rebate info from the server, and Clean
 * empties the records. RegisterHD runs over the records present at call time and gives each record
 * not yet flagged one HDManager node, whose state is read from the record's HasPrizeCanGet.
 * OnPaySuccess adds a payment to the totals of all stored records.
 */
using AOT;
using System.Linq;
using System.Collections.Generic;
namespace HotUpdate.Play
{
    public class AccumulativeRebateData : DataSingleton<AccumulativeRebateData>, LimitPrizeHandler
    {
        // key是活动的id，AccumulativeRebateInfo 就是对应id奖励进度的信息
        Dictionary<int, AccumulativeRebateInfo> dicInfo = new Dictionary<int, AccumulativeRebateInfo>();

        public override void Initialize()
        {
            base.Initialize();
            // Registers this instance under the ACCUMULATIVEREBATE type, so the manager routes
            // that type's callbacks to the three OnLimitPrize methods below.
            Singleton<LimitPrizeManager>.Ins.AddHandler(LimitPrizeType.ACCUMULATIVEREBATE, this);
        }

        public override void Clean()
        {
            base.Clean();
            // Clearing the records also discards their IsInited flags, so records added later get
            // new nodes on the next RegisterHD.
            dicInfo.Clear();
        }

        public void OnLimitPrizeStart(params object[] datas)
        {

        }

        public void OnLimitPrizeEnd(params object[] datas)
        {

        }

        public void OnLimitPrizeUpdate(params object[] datas)
        {
            // Start and end are no-ops; only an update re-requests the rebate info.
            BaseRequester<AccumulativeRebateRequester>.Ins.OnChargeRebateInfoGet();
        }

        public void RegisterHD()
        {
            foreach (var item in dicInfo)
            {
                var info = item.Value;
                // The IsInited guard gives each record one node, so repeated calls only add nodes
                // for records created since the last call.
                if (!info.IsInited)
                {
                    info.HdID= HDManager.GetHDID(SystemId.ACCUMULATEDCHARGE, item.Value.Id);
                    // The predicate captures the record itself, so the node's state always reads
                    // the live HasPrizeCanGet.
                    var node = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(SystemId.ACCUMULATEDCHARGE), info.HdID, () =>
                    {
                        return info.HasPrizeCanGet;
                    });
                    node.RegisterEvent(EventId.AccumulativeRebate_FreePrizeGetOk);
                    node.RegisterEvent(EventId.AccumulativeRebate_InfoGetOk);
                    node.RegisterEvent(EventId.AccumulativeRebate_TotalRmbChange);
                    node.RegisterEvent(EventId.AccumulativeRebate_PrizeGetOk);
                    // FreshState computes the node's state right away instead of waiting for one
                    // of the four events.
                    node.FreshState();
                    info.RegisterHD();
                    info.IsInited = true;
                }
            }
        }
        /// <summary>
        /// totalRmb only reaches the constructor of a new record; for an id already present, the
        /// stored record is returned unchanged, e.g. UpdateInfo(5, 300) after UpdateInfo(5, 100)
        /// returns the first record.
        /// </summary>
        public AccumulativeRebateInfo UpdateInfo(int id, int totalRmb)
        {
            if (!dicInfo.ContainsKey(id))
            {
                AccumulativeRebateInfo dataInfo = new AccumulativeRebateInfo(id, totalRmb);
                dicInfo.Add(id, dataInfo);
                return dataInfo;
            }
            else
            {
                return dicInfo[id];
            }
        }

        public AccumulativeRebateInfo GetFirstInfo()
        {
            // Returns null when there are no records; which record counts as first follows the
            // dictionary's enumeration order.
            if(dicInfo.Count>0)
                return dicInfo.Values.First();
            return null;
        }

        public AccumulativeRebateInfo GetInfoByTimeId(int id)
        {
            if (dicInfo.ContainsKey(id))
                return dicInfo[id];
            return null;
        }

        /// <summary>
        /// Adds the payment to every record, e.g. totals 100 and 50 become 130 and 80 after
        /// OnPaySuccess(30).
        /// </summary>
        public void OnPaySuccess(int rmb)
        {
            foreach (var info in dicInfo.Values)
            {
                info.TotalRMB += rmb;
            }
        }
    }
}
