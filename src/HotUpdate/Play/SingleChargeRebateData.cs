/*
 * Keeps the client's list of rebate activities and the HD nodes built from them. Initialize
 * creates the empty list and registers this object with LimitPrizeManager for
 * SINGLE_CHARGE_REBATE, whose start and update callbacks ask the server for fresh data. The
 * responser fills the list through GetInfo and AddInfo and rebuilds HD nodes through ClearHd,
 * AddHd and AddSubHd. UpdateCount raises a tier's qualifying count from a charge amount and fires
 * the count event that list cells and HD nodes react to.
 */
using System.Collections.Generic;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class SingleChargeRebateData : DataSingleton<SingleChargeRebateData>, LimitPrizeHandler
    {
        public List<SingleChargeRebateInfo> InfoList { get; set; }

        public override void Initialize()
        {
            base.Initialize();
            Init();
            InitHd();
        }

        public override void Clean()
        {
            base.Clean();
            // The list is cleared, not set to null, so later lookups return null until the server
            // data fills it again.
            InfoList?.Clear();
        }

        private void Init()
        {
            InfoList = new List<SingleChargeRebateInfo>();
            LimitPrizeManager.Ins.AddHandler(LimitPrizeType.SINGLE_CHARGE_REBATE, this);
        }

        /// <summary>
        /// Returns the first activity whose window holds server time, with start inclusive and end
        /// exclusive: for start 100 and end 200, time 100 matches and time 200 does not. The result
        /// is null when the list was never created or nothing matches.
        /// </summary>
        public SingleChargeRebateInfo GetCurInfo()
        {
            if (InfoList == null)
                return null;

            for (int i = 0; i < InfoList.Count; i++)
            {
                if (ServerTime.Ins.Time >= InfoList[i].startTime && ServerTime.Ins.Time < InfoList[i].endTime)
                    return InfoList[i];
            }

            return null;
        }

        /// <summary>
        /// Linear search by proto.Id. Unlike GetCurInfo it does not check InfoList for null, so it
        /// must run after Initialize.
        /// </summary>
        public SingleChargeRebateInfo GetInfo(int id)
        {
            for (int i = 0; i < InfoList.Count; i++)
            {
                if (InfoList[i].proto.Id == id)
                    return InfoList[i];
            }

            return null;
        }


        /// <summary>
        /// The first activity with the id decides the result, even when it has no tier with that
        /// subId.
        /// </summary>
        public SingleChargeRebateSubInfo GetSubInfo(int id, int subId)
        {
            for (int i = 0; i < InfoList.Count; i++)
            {
                if (InfoList[i].proto.Id == id)
                    return InfoList[i].GetSubInfo(subId);
            }

            return null;
        }

        public void AddInfo(SingleChargeRebateInfo info)
        {
            InfoList.Add(info);
            AddHd(info);
        }

        /// <summary>
        /// For each activity, tiers are scanned from the last to the first, and only the first tier
        /// found with rmb at or below the amount and times under maxTimes is counted, because of
        /// the break. Example: tiers with rmb 6, 30 and 98 in that order and a charge of 50: 98 is
        /// skipped and 30 is incremented. If 30 is already at maxTimes, 6 is incremented instead.
        /// The event carries the tier's subId.
        /// </summary>
        public void UpdateCount(int rmb)
        {
            if (InfoList == null)
            {
                return;
            }

            for (int i = 0; i < InfoList.Count; i++)
            {
                for (int j = InfoList[i].subInfos.Count - 1; j >= 0; j--)
                {
                    if (InfoList[i].subInfos[j].rmb <= rmb && InfoList[i].subInfos[j].times < InfoList[i].subInfos[j].maxTimes)
                    {
                        InfoList[i].subInfos[j].times++;
                        Event.EventModule.Ins.TriggerEvent(EventId.SingleChargeRebate_Count_Update, null, InfoList[i].subInfos[j].subId);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 限时奖励开启
        /// </summary>
        public void OnLimitPrizeStart(params object[] datas)
        {
            // A start or an update triggers a full data request, and its reply rebuilds the list
            // entries and HD nodes.
            SingleChargeRebateRequester.Ins.GetData();
        }

        /// <summary>
        /// 限时奖励结束
        /// </summary>
        public void OnLimitPrizeEnd(params object[] datas)
        {
            
        }

        /// <summary>
        /// 限时奖励增量更新
        /// </summary>
        public void OnLimitPrizeUpdate(params object[] datas)
        {
            SingleChargeRebateRequester.Ins.GetData();
        }

        private void InitHd()
        {
            HDNode hNode = HDManager.Ins.GetHDNode(HDManager.GetHDID(153));
        }

        /// <summary>
        /// Called before a data reply rebuilds the nodes through AddHd and AddSubHd. It does
        /// nothing when the root node for 153 does not exist.
        /// </summary>
        public void ClearHd()
        {
            var hdNode = HDManager.Ins.GetHDNode(HDManager.GetHDID(153));
            if (hdNode != null)
            {
                HDManager.Ins.RemoveNodeChild(hdNode);
            }
        }

        /// <summary>
        /// Adds two nodes under the 153 root. The (153, id) node is the parent that AddSubHd hangs
        /// tier nodes on. The (153, id, 999) node uses CheckFreeHD and is checked again on the data
        /// and free-prize events.
        /// </summary>
        public void AddHd(SingleChargeRebateInfo info)
        {
            HDManager.Ins.AddNode(HDManager.GetHDID(153), HDManager.GetHDID(153, info.proto.Id));
            
            var node = HDManager.Ins.AddNode(HDManager.GetHDID(153),
                HDManager.GetHDID(153, info.proto.Id, 999), () =>
                {
                    return CheckFreeHD(info);
                });
            node.RegisterEvent(EventId.SingleChargeRebate_Get_Data);
            node.RegisterEvent(EventId.SingleChargeRebate_Get_Free_Prize);
        }

        /// <summary>
        /// The tier node sits under its activity's (153, id) node, so AddHd must have run for that
        /// activity first. Its condition is checked again on data, count-update and prize events.
        /// </summary>
        public void AddSubHd(SingleChargeRebateSubInfo subInfo)
        {
            var node = HDManager.Ins.AddNode(
                HDManager.GetHDID(153, subInfo.info.proto.Id),
                HDManager.GetHDID(153, subInfo.info.proto.Id, subInfo.subId),
                () => { return CheckSubHD(subInfo); });

            node.RegisterEvent(EventId.SingleChargeRebate_Get_Data);
            node.RegisterEvent(EventId.SingleChargeRebate_Count_Update);
            node.RegisterEvent(EventId.SingleChargeRebate_Get_Prize);
        }

        private bool CheckFreeHD(SingleChargeRebateInfo info)
        {
            // Stays on until the free prize is recorded as claimed.
            return !info.prizeStatue;
        }

        private bool CheckSubHD(SingleChargeRebateSubInfo info)
        {
            return info.HasPrize;
        }
    }
}
