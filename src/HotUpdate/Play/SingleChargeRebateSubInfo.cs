/*
 * One tier of an activity. times counts qualifying charges and getTimes counts claims. Example:
 * times 3, getTimes 1 and maxTimes 2 give HasTimes 2 and HasPrize true; one more claim reaches
 * Finish.
 */
using System.Collections.Generic;

namespace HotUpdate.Play
{
    public class SingleChargeRebateSubInfo
    {
        public SingleChargeRebateInfo info;
        public int subId;
        public int HasTimes => times - getTimes;
        public int rmb;
        public int times;
        public int getTimes;
        public int maxTimes;
        public bool Finish => getTimes >= maxTimes;
        public bool HasPrize => HasTimes > 0 && getTimes < maxTimes;
        public string name;
        public string tips;
        public List<CommonItemData> prize;

        public SingleChargeRebateSubInfo(SingleChargeRebateInfo info)
        {
            this.info = info;
        }
    }
}
