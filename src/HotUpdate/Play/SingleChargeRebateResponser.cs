/*
 * Handles module 102 replies, sent to a method by sub-id through the handlers table. The data
 * reply updates SingleChargeRebateData in place, reusing existing activity and tier objects so
 * list cells that hold them stay current. It rebuilds HD nodes and fires the data event. Claim
 * replies either show a tip for an error code or update local claim state and fire the prize
 * events that cells and HD nodes listen to.
 */
using System.Collections.Generic;
using HotUpdate.Event;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class SingleChargeRebateResponser : BaseResponser
    {
        public override int ModId => 102;

        protected override void OnInit()
        {
            handlers.Add(0, OnDataGetOk);
            handlers.Add(1, GetPrizeEFF);
            handlers.Add(2, OnPrizeGetOk);
            handlers.Add(3, GetFreePrizeEFF);
            handlers.Add(4, OnFreePrizeGetOk);
        }

        /// <summary>
        /// The buffer holds records until it is empty. Each record is a proto, start and end as
        /// int64, a prize proto, a tier count, and for each tier its subId, rmb, maxTimes, a prize
        /// proto, a string count and the strings. The reads must follow exactly this order.
        /// Activities missing from the reply stay in InfoList.
        /// </summary>
        private void OnDataGetOk(ByteBuf buf)
        {
            // Old HD nodes are dropped first, and each record re-adds its own below.
            ManagedSingleton<SingleChargeRebateData>.Ins.ClearHd();
            while (buf.ReadableCount > 0)
            {
                Proto.SingleChargeRebateProto proto = MessageUtils.DeSerialize<Proto.SingleChargeRebateProto>(buf);
                SingleChargeRebateInfo info = ManagedSingleton<SingleChargeRebateData>.Ins.GetInfo(proto.Id);
                if (info == null)
                {
                    info = new SingleChargeRebateInfo();
                    info.proto = proto;
                    // The free-prize flag comes from the proto only when the activity is new, so
                    // an existing entry keeps its local value through refreshes.
                    info.prizeStatue = proto.FreePrizeStatus;
                    ManagedSingleton<SingleChargeRebateData>.Ins.AddInfo(info);
                }
                else
                {
                    info.proto = proto;
                    // An existing activity gets its nodes back here, because ClearHd removed them;
                    // a new one gets them through AddInfo.
                    ManagedSingleton<SingleChargeRebateData>.Ins.AddHd(info);
                }

                info.startTime = buf.ReadInt64();
                info.endTime = buf.ReadInt64();
                Proto.PrizeProto prizeProto = MessageUtils.DeSerialize<Proto.PrizeProto>(buf);
                // Only the first item of the prize list is kept as the free prize.
                info.prizeData = CommonUtil.GetPrizeItemData(prizeProto)[0];
                int subInfoCount = buf.ReadInt32();
                for (int j = 0; j < subInfoCount; j++)
                {
                    int subId = buf.ReadInt32();
                    SingleChargeRebateSubInfo subInfo = info.GetSubInfo(subId);
                    if (subInfo == null)
                    {
                        subInfo = new SingleChargeRebateSubInfo(info);
                        subInfo.subId = subId;
                        info.subInfos.Add(subInfo);
                    }
                    // Runs for existing tiers too, since their nodes were cleared as well.
                    ManagedSingleton<SingleChargeRebateData>.Ins.AddSubHd(subInfo);
                    
                    subInfo.rmb = buf.ReadInt32();
                    subInfo.maxTimes = buf.ReadInt32();
                    // Counts are taken from the proto lists by tier position, not by subId, and
                    // default to 0 when a list is shorter. Example: Times [2] with three tiers
                    // gives 2, 0, 0.
                    subInfo.times = proto.Times.Count > j ? proto.Times[j] : 0;
                    subInfo.getTimes = proto.Got.Count > j ? proto.Got[j] : 0;
                    prizeProto = MessageUtils.DeSerialize<Proto.PrizeProto>(buf);
                    subInfo.prize = CommonUtil.GetPrizeItemData(prizeProto);
                    // String 0 is the name and string 1 the tips. Any later strings are still read
                    // so the buffer stays aligned.
                    int strCount = buf.ReadInt32();
                    for (int k = 0; k < strCount; k++)
                    {
                        string des = buf.ReadString();
                        if (k == 0)
                        {
                            subInfo.name = des;
                        }

                        if (k == 1)
                        {
                            subInfo.tips = des;
                        }
                    }
                }
            }

            ManagedSingleton<SingleChargeRebateModule>.Ins.OnInitialize();
            // HD nodes registered for this event check their conditions again.
            EventModule.Ins.TriggerEvent(EventId.SingleChargeRebate_Get_Data);
        }

        private void GetPrizeEFF(ByteBuf buf)
        {
            // A nonzero status selects a tip text, and unknown codes fall back to a generic one.
            int sate = buf.ReadInt32();
            switch (sate)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("非法id", sate);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("未充值，不可领取", sate);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("奖励已领取", sate);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("背包已满", sate);
                    break;
                case 5:
                    TipsUtils.ServerErrorCodeOpenTips("背包已满", sate);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("领取失败未知错误id", sate);
                    break;
            }
        }

        /// <summary>
        /// The claim is counted locally. Example: times 2 and getTimes 0 become getTimes 1, so
        /// HasTimes is 1 and the tier can still be claimed. The event lets the matching cell and
        /// its HD node refresh.
        /// </summary>
        private void OnPrizeGetOk(ByteBuf buf)
        {
            int id = buf.ReadInt32();
            int subId = buf.ReadInt32();
            SingleChargeRebateSubInfo subInfo = ManagedSingleton<SingleChargeRebateData>.Ins.GetSubInfo(id, subId);
            subInfo.getTimes++;
            TipsUtils.OpenCommonPrizeWindow(Lang.Ins.Get("恭喜获得"), subInfo.prize);
            EventModule.Ins.TriggerEvent(EventId.SingleChargeRebate_Get_Prize, null, subId);
        }
        
        
        private void GetFreePrizeEFF(ByteBuf buf)
        {
            int sate = buf.ReadInt32();
            switch (sate)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("没有奖励可领取", sate);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("奖励已领取", sate);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("背包已满", sate);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("免费领取失败未知错误id", sate);
                    break;
            }
        }

        /// <summary>
        /// Setting the flag makes CheckFreeHD return false, and the free-prize event makes the node
        /// check it again. The window shows only the single stored free prize.
        /// </summary>
        private void OnFreePrizeGetOk(ByteBuf buf)
        {
            int id = buf.ReadInt32();
            SingleChargeRebateInfo info = ManagedSingleton<SingleChargeRebateData>.Ins.GetInfo(id);
            info.prizeStatue = true;
            string title = Lang.Ins.Get("恭喜获得");
            List<CommonItemData> itemDatas = new List<CommonItemData>();
            itemDatas.Add(info.prizeData);
            TipsUtils.OpenCommonPrizeWindow(title, itemDatas);
            EventModule.Ins.TriggerEvent(EventId.SingleChargeRebate_Get_Free_Prize);
        }
    }
}
