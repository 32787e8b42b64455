/*
 * Decodes module-43 replies and pushes them into the ContinuteChargeData singleton. OnInit maps
 * reply sub-ids to handlers. The data handler rebuilds the day entries, prize lists and parameter
 * strings, then fires CHARGE_QUEUE_GETDATAOK so red-dot nodes refresh. The success handlers update
 * claim state before firing their events, so listeners read the new state, and then show the
 * reward window. The error handlers turn a status code into a tip.
 */
using System.Collections.Generic;
using HotUpdate.Socket;
using Proto;


namespace HotUpdate.Play
{
    public class ChargeQueueResponser : BaseResponser
    {
        public override int ModId => 43;
        private PrizeProto prizeProto;

        protected override void OnInit()
        {
            // Reply sub-ids do not line up with the request sub-ids: reply 2 reports a prize
            // claim, while request 2 asks for the free reward.
            handlers.Add(0, OnSaleDataGetAll);
            handlers.Add(1, OnSaleFreeGetErr);
            handlers.Add(3, OnFreeGetErr);
            handlers.Add(4, OnSaleFreeGetOK);
            handlers.Add(2, OnGetPrizeOK);
        }

        /// <summary>
        /// Reads in order: a ChargeQueueProto, start and end times as int64, the free PrizeProto
        /// and a day count. Each day then has an int32 RMB threshold and a prize count, and each
        /// prize is followed by an int32 string count and that many strings. The trailing break
        /// runs the while body at most once, and the i &gt;= 1 check reads only the first day
        /// block.
        /// </summary>
        private void OnSaleDataGetAll(ByteBuf buf)
        {
            while (buf.ReadableCount > 0)
            {
                var ChargeQueue = MessageUtils.DeSerialize<ChargeQueueProto>(buf);
                var StartTime = SocketByteUtil.ReadInt64(buf);
                var EndTime = SocketByteUtil.ReadInt64(buf);
                var FreePrize = MessageUtils.DeSerialize<PrizeProto>(buf);
                var maxDay = SocketByteUtil.ReadInt32(buf);
                ManagedSingleton<ContinuteChargeData>.Ins.StartTime = StartTime;
                ManagedSingleton<ContinuteChargeData>.Ins.EndTime = EndTime;
                ManagedSingleton<ContinuteChargeData>.Ins.FreeStates = ChargeQueue.FreePrizeStatus;
                ManagedSingleton<ContinuteChargeData>.Ins.SetFreeItemInfo(FreePrize);
                var chargeQueue = ChargeQueue.Charge;
                // Must come before the refill, or SetItemInfo's Dictionary.Add throws on a day
                // that is already stored.
                ManagedSingleton<ContinuteChargeData>.Ins.ClearList();
                for (var i = 0; i < maxDay; i++)
                {
                    if (i >= 1) break;
                    var rmb = SocketByteUtil.ReadInt32(buf);
                    var count = SocketByteUtil.ReadInt32(buf);
                    ManagedSingleton<ContinuteChargeData>.Ins.RMB = rmb;
                    for (int j = 0; j < count; j++)
                    {
                        var PrizeProto = MessageUtils.DeSerialize<PrizeProto>(buf);
                        var prizeParam = SocketByteUtil.ReadInt32(buf);
                        List<string> ints = new List<string>();
                        for (var k = 0; k < prizeParam; k++)
                        {
                            ints.Add(SocketByteUtil.ReadString(buf));
                        }

                        // Prize j is day j+1. Its claimed bit sits in PrizeStatus byte j/8 at bit
                        // j%8; for example, j = 10 tests PrizeStatus[1] & 4. An empty Charge list
                        // or a missing byte counts as unclaimed. totalRmb is the j-th total of the
                        // first Charge entry, or 0 when there is none.
                        var info = new ContinuteInfo()
                        {
                            saleId = ChargeQueue.Id,
                            day = j + 1,
                            saleSell = chargeQueue.Count > 0 && chargeQueue[i].PrizeStatus.Length > j / 8 ? (chargeQueue[i].PrizeStatus[j / 8] & (1 << (j % 8))) != 0 : false,
                            totalRmb = chargeQueue.Count > 0 ? chargeQueue[0].TotalRmb[j] : 0,
                            saleName = string.Format(AOT.Singleton<Lang>.Ins.Get("连续充值第{0}天"),j+1),
                        };
                        ManagedSingleton<ContinuteChargeData>.Ins.SetItemInfo(PrizeProto, info);
                        ManagedSingleton<ContinuteChargeData>.Ins.SetSaleData(info);
                        ManagedSingleton<ContinuteChargeData>.Ins.SetParamData(ints);
                    }
                }
                break;
            }

            AOT.Singleton<HotUpdate.Event.EventModule>.Ins.TriggerEvent(EventId.CHARGE_QUEUE_GETDATAOK);
            ManagedSingleton<ContinuteChargeModule>.Ins.OnInitialize();
        }

        /// <summary>
        /// Codes 1 to 5 each show their own tip, and any other code shows the default tip.
        /// </summary>
        private void OnSaleFreeGetErr(ByteBuf buf)
        {
            var code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("id非法", code);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("非法档位id", code);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("非法天数", code);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("领取条件不足", code);
                    break;
                case 5:
                    TipsUtils.ServerErrorCodeOpenTips("奖励已领取", code);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("背包已满", code);
                    break;
            }
        }


        /// <summary>
        /// Codes 1 to 3 show a tip; any other code shows nothing.
        /// </summary>
        private void OnFreeGetErr(ByteBuf buf)
        {
            var code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("没有奖励可领取", code);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("奖励已领取", code);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("背包已满", code);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// FreeStates is set before CHARGE_QUEUE_GETFREEOK fires, so the free-reward red dot, which
        /// returns !FreeStates, turns off on that event.
        /// </summary>
        private void OnSaleFreeGetOK(ByteBuf buf)
        {
            PrizeProto prizeProto = MessageUtils.DeSerialize<PrizeProto>(buf);
            ManagedSingleton<ContinuteChargeData>.Ins.FreeStates = true;
            AOT.Singleton<HotUpdate.Event.EventModule>.Ins.TriggerEvent(EventId.CHARGE_QUEUE_GETFREEOK);
            var prizeDatas = CommonUtil.GetPrizeItemData(prizeProto);
            TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, prizeDatas);
        }

        /// <summary>
        /// index is the claimed day. SetOnePrize marks it before CHARGE_QUEUE_GETONEOK fires, so
        /// that day's red-dot check returns false.
        /// </summary>
        private void OnGetPrizeOK(ByteBuf buf)
        {
            var flags = SocketByteUtil.ReadInt32(buf);
            var stage = SocketByteUtil.ReadInt32(buf);
            var index = SocketByteUtil.ReadInt32(buf);//领取奖励的索引
            var prizeProto = MessageUtils.DeSerialize<PrizeProto>(buf);
            ManagedSingleton<ContinuteChargeData>.Ins.SetOnePrize(index);
            AOT.Singleton<HotUpdate.Event.EventModule>.Ins.TriggerEvent(EventId.CHARGE_QUEUE_GETONEOK);
            var prizeDatas = CommonUtil.GetPrizeItemData(prizeProto);
            TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, prizeDatas);
        }
    }
}
