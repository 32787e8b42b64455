/*
 * Models one accumulative recharge rebate activity and its reward tiers on the client. Server
 * replies fill in an AccumulativeRebateInfo: start and end times, the free prize, tiers added
 * through AddPrizeInfo and claim flags through SetPrizeStatus. RegisterHD then adds HDManager
 * nodes for the activity. Each AccumulativeRebatePrizeInfo holds one tier's threshold, claim flag
 * and reward items. Changing TotalRMB raises an event that the per-tier nodes listen for.
 */
using System.Collections.Generic;
using System.Linq;
using AOT;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class AccumulativeRebateInfo
    {
        // 领取奖励的唯一ID
        public int Id { get; set; }

        // 总充值值
        private int totalRmb = 0;
        /// <summary>
        /// The setter raises AccumulativeRebate_TotalRmbChange with the new total only when the
        /// value actually changes, so assigning the same total again raises nothing. The
        /// constructor's assignment therefore raises it unless rmb is 0.
        /// </summary>
        public int TotalRMB
        {
            get => totalRmb;
            set
            {
                if (value != totalRmb)
                {
                    totalRmb = value;
                    Singleton<EventModule>.Ins.TriggerEvent(EventId.AccumulativeRebate_TotalRmbChange, null, totalRmb);
                }
            }
        }
        
        public int[] EntranceList { get; private set; }

        public string ActivityName { get; set; }
        
        //免费领取奖励状态
        public bool FreePrizeStatus { get; set; }

        // 活动开始时间
        public long StartTime { get; set; }

        // 活动结束时间
        public long EndTime { get; set; }

        public long HdID { get; set; } = 0;

        public bool IsInited { get; set; } = false;

        /// <summary>
        /// Returns true outside the half-open window [StartTime, EndTime) measured against server
        /// time, so it is also true before the activity starts, not only after it ends.
        /// </summary>
        public bool IsExpire
        {
            get
            {
                if (StartTime <= Singleton<ServerTime>.Ins.Time && EndTime > Singleton<ServerTime>.Ins.Time)
                {
                    return false;
                }
                return true;
            }
        }
        
        public RewardItemData FreePrizeData { get; private set; }
        
        private List<AccumulativeRebatePrizeInfo> prizeList = new List<AccumulativeRebatePrizeInfo>();
        
        public string[] AccumulativeBgList = new string[3];

        /// <summary>
        /// Returns true at once while the free prize is unclaimed, whatever the time. Otherwise it
        /// needs server time inside the activity window and an unclaimed tier whose threshold
        /// TotalRMB strictly exceeds; with TotalRMB 100, a tier at 100 does not count here.
        /// </summary>
        public bool HasPrizeCanGet
        {
            get
            {
                if (!FreePrizeStatus)
                {
                    return true;
                }
                if (EndTime <= Singleton<ServerTime>.Ins.Time)
                {
                    return false;
                }
                if (StartTime > Singleton<ServerTime>.Ins.Time)
                {
                    return false;
                }
                for (int i = 0; i < prizeList.Count; i++)
                {
                    if (TotalRMB > prizeList[i].Rmb && !prizeList[i].Status)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public AccumulativeRebateInfo(int id, int rmb)
        {
            Id = id;
            TotalRMB = rmb;
        }

        //设置总的档次奖励状态
        public void SetPrizeStatus(bool _freePrizeStatus, List<bool> _prizeStatus)
        {
            // Claim flags are copied by list position, not by SubId: flag i goes to the i-th tier
            // in insertion order, and tiers beyond the flag count keep their previous status.
            FreePrizeStatus = _freePrizeStatus;
            for (int i = 0; i < prizeList.Count; i++)
            {
                if (i < _prizeStatus.Count)
                {
                    prizeList[i].Status = _prizeStatus[i];
                }
            }
        }

        public void SetFreePrizeInfo(Proto.PrizeProto proto)
        {
            // Only the first type/value pair becomes the free prize. If the proto has no types,
            // FreePrizeData keeps its previous value, which is null until it is first set.
            if (proto.Type.Count > 0)
            {
                FreePrizeData = new RewardItemData();
                FreePrizeData.Id = proto.Type[0];
                FreePrizeData.LongNum = proto.Value[0];
            }
        }

        /// <summary>
        /// Updates or adds a tier by SubId. An existing tier gets its threshold replaced but keeps
        /// its rewards and status; a new tier is appended. In both cases the returned object is the
        /// one stored in the list, so callers can fill its rewards directly.
        /// </summary>
        public AccumulativeRebatePrizeInfo AddPrizeInfo(int subId,int rmb)
        {
            int findIdx = -1;
            for (int i = 0; i < prizeList.Count; i++)
            {
                if (prizeList[i].SubId == subId)
                {
                    prizeList[i].Rmb = rmb;
                    findIdx = i;
                    break;
                }
            }

            if (findIdx == -1)
            {
                var prizeinfo = new AccumulativeRebatePrizeInfo(subId, rmb);
                prizeList.Add(prizeinfo);
                return prizeinfo;
            }
            else
            {
                return prizeList[findIdx];
            }
        }

        public void SetClientParmas(List<string> paramList)
        {
            // The list is read as name key, '='-separated entrance ids, then '='-separated
            // background names. A null or empty list leaves all three fields unchanged.
            if(paramList == null || paramList.Count <= 0) return;
            ActivityName = paramList[0];
            EntranceList = paramList[1].ToIntArr('=');
            AccumulativeBgList = paramList[2].Split('=');
        }
        
        public AccumulativeRebatePrizeInfo GetPrizeInfo(int subId)
        {
            for (int i = 0; i < prizeList.Count; i++)
            {
                if (prizeList[i].SubId == subId)
                {
                    return prizeList[i];
                }
            }
            return null;
        }

        public List<AccumulativeRebatePrizeInfo> GetAllPrizeInfo()
        {
            // Returns the internal list itself, not a copy; the window sorts it through OrderBy
            // and ToList, which builds a new list.
            return prizeList;
        }
        
        /// <summary>
        /// Adds one node for the activity, whose condition is an unclaimed free prize. It then adds
        /// one node per tier that exists at this moment, with the condition CheckHD for that SubId,
        /// and stores the computed ID on the tier. The closures capture this object, so each
        /// evaluation reads its current state.
        /// </summary>
        public void RegisterHD()
        {
            var contNode = Singleton<HDManager>.Ins.AddNode(HdID, HDManager.GetHDID((int)SystemId.ACCUMULATEDCHARGE, Id),() =>
            { 
                return !FreePrizeStatus;
            });
            
            contNode.RegisterEvent(EventId.AccumulativeRebate_FreePrizeGetOk);
            contNode.RegisterEvent(EventId.AccumulativeRebate_InfoGetOk);
            
            for (int i = 0; i < prizeList.Count; i++)
            {
                var prizeInfo = prizeList[i];
                prizeInfo.HdID = HDManager.GetHDID((int)SystemId.ACCUMULATEDCHARGE, Id, prizeInfo.SubId);
                var node = Singleton<HDManager>.Ins.AddNode(HdID, prizeInfo.HdID, () =>
                {
                    return CheckHD(prizeInfo.SubId);
                });
                node.RegisterEvent(EventId.AccumulativeRebate_InfoGetOk);
                node.RegisterEvent(EventId.AccumulativeRebate_TotalRmbChange);
                node.RegisterEvent(EventId.AccumulativeRebate_PrizeGetOk);
                node.FreshState();
            }
        }
        
        /// <summary>
        /// A tier counts only when the system is open, the tier exists, server time is strictly
        /// between StartTime and EndTime, TotalRMB has reached the threshold and the tier is
        /// unclaimed. For example, threshold 100 with TotalRMB 100 and Status false gives true.
        /// </summary>
        private bool CheckHD(int subId)
        {
            if (!Singleton<SystemOpener>.Ins.IsOpened((int)SystemId.ACCUMULATEDCHARGE))
            {
                return false;
            }
            var info = GetPrizeInfo(subId);
            if (info == null)
            {
                return false;
            }
            if (EndTime <= Singleton<ServerTime>.Ins.Time)
            {
                return false;
            }

            if (StartTime >= Singleton<ServerTime>.Ins.Time)
            {
                return false;
            }
             
            if (TotalRMB >= info.Rmb && !info.Status)
            {
                return true;
            }
            return false;
        }
    }

    public class AccumulativeRebatePrizeInfo
    {
        //可领取的子id
        public int SubId { get; set; }
        //累充的充值值确定的档次
        public int Rmb { get; set; }
        //领取状态
        public bool Status { get; set; }
        
        public long HdID { get; set; }

        public List<RewardItemData> RewardList = new List<RewardItemData>();

        public AccumulativeRebatePrizeInfo(int subId, int rmb)
        {
            SubId = subId;
            Rmb = rmb;
        }

        /// <summary>
        /// Rebuilds RewardList from scratch. Item entries come first, with int counts; type/value
        /// pairs follow, pairing Type[i] with Value[i] as long amounts.
        /// </summary>
        public void SetPrizeInfo(Proto.PrizeProto prizeProto)
        {
            RewardList.Clear();
            for (int i = 0; i < prizeProto.Item.Count; i++)
            {
                var proto = prizeProto.Item[i];
                RewardList.Add(new RewardItemData()
                {
                    Id = proto.Id,
                    IntNum = proto.Count
                });
            }

            for (int i = 0; i < prizeProto.Type.Count; i++)
            {
                RewardList.Add(new RewardItemData()
                {
                    Id = prizeProto.Type[i],
                    LongNum =   prizeProto.Value[i]
                });
            }
        }
    }
}
