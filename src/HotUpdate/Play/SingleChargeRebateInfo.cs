/*
 * One rebate activity: its proto, its time window in server time, its tiers, and the free prize
 * with its claimed flag.
 */
using System.Collections.Generic;

namespace HotUpdate.Play
{
    public class SingleChargeRebateInfo
    {
        public Proto.SingleChargeRebateProto proto;

        public long startTime;
        public long endTime;
        public List<SingleChargeRebateSubInfo> subInfos = new List<SingleChargeRebateSubInfo>();
        /// <summary>
        /// Set to true once the free prize has been claimed. CheckFreeHD reads it.
        /// </summary>
        public bool prizeStatue;
        public CommonItemData prizeData;

        public SingleChargeRebateSubInfo GetSubInfo(int subId)
        {
            for (int i = 0; i < subInfos.Count; i++)
            {
                if (subInfos[i].subId == subId)
                {
                    return subInfos[i];
                }
            }

            return null;
        }
    }
}
