/*
 * Handles module 37 server messages for the rebate feature, dispatched by sub-command through
 * handlers. The info message is parsed into AccumulativeRebateData records, after which the module
 * is initialized, nodes are registered and AccumulativeRebate_InfoGetOk is raised. Claim replies
 * update the stored status, open the reward window and raise their own events, and error replies
 * open a tip chosen by error code.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class AccumulativeRebateResoponser : BaseResponser
    {
        public override int ModId => 37;

        protected override void OnInit()
        {
            base.OnInit();
            handlers.Add(0, OnChargeRebateInfoGetOk);
            handlers.Add(1, OnChargeRebatePrizeGetErr);
            handlers.Add(2, OnChargeRebatePrizeGetOk);
            handlers.Add(3, OnChargeRebateFreePrizeGetErr);
            handlers.Add(4, OnChargeRebateFreePrizeGetOk);
        }
        
        //下发充值返利信息
        private void OnChargeRebateInfoGetOk(ByteBuf buf)
        {
            // The buffer can carry several activities back to back, and each loop pass reads one
            // complete record. The read order below must match the server layout exactly, or every
            // later field is misread.
            while (buf.ReadableCount > 0)
            {
                Proto.ChargeRebateProto proto = MessageUtils.DeSerialize<Proto.ChargeRebateProto>(buf);
                long start = SocketByteUtil.ReadInt64(buf);
                long end = SocketByteUtil.ReadInt64(buf);
                // The times, free prize, tiers and flags below are all written onto the record
                // returned by UpdateInfo.
                var info = ManagedSingleton<AccumulativeRebateData>.Ins.UpdateInfo(proto.Id, proto.Rmb);
                info.StartTime = start; 
                info.EndTime = end;
                
                Proto.PrizeProto freePrizeProto = MessageUtils.DeSerialize<Proto.PrizeProto>(buf);
                info.SetFreePrizeInfo(freePrizeProto);

                // Each tier is laid out as sub id, threshold, reward proto, then a count-prefixed
                // list of strings.
                int count = SocketByteUtil.ReadInt32(buf);
                for (int i = 0; i < count; i++)
                {
                    // 子id
                    int subId = SocketByteUtil.ReadInt32(buf);
                    int rmb = SocketByteUtil.ReadInt32(buf);
                    Proto.PrizeProto prizeProto = MessageUtils.DeSerialize<Proto.PrizeProto>(buf);
                    info.AddPrizeInfo(subId,rmb).SetPrizeInfo(prizeProto);
                    
                    int clientParmsCount = SocketByteUtil.ReadInt32(buf);
                    List<string> clientParmList = new List<string>(clientParmsCount);
                    for (int j = 0; j < clientParmsCount; j++)
                    {
                        clientParmList.Add(SocketByteUtil.ReadString(buf));
                    }

                    // Every tier carries client parameters, but only the first tier's list is
                    // applied to the activity; later lists are read only to move past them in the
                    // buffer.
                    if (i == 0)
                    {
                        info.SetClientParmas(clientParmList);
                    }
                }
                
                // Claim flags arrive packed, eight per status value, lowest bit first. For
                // example, a status of 5 expands to true, false, true, then five false, marking
                // the first and third tiers claimed.
                var prizeSignStatus = new List<bool>();
                //当前档位的领取状态
                foreach (var status in proto.PrizeStatus)
                {
                    for (int i = 0; i < 8; i++)
                    {
                        bool bit = (status & (1 << i)) != 0;
                        prizeSignStatus.Add(bit);
                    }
                }

                info.SetPrizeStatus(proto.FreePrizeStatus,prizeSignStatus);
            }
            // These run once, after all records are parsed, so node registration sees the complete
            // tier lists.
            ManagedSingleton<AccumulativeRebateModule>.Ins.OnInitialize();
            ManagedSingleton<AccumulativeRebateData>.Ins.RegisterHD();
            Singleton<EventModule>.Ins.TriggerEvent(EventId.AccumulativeRebate_InfoGetOk);
        }
        
        //领取充值返利奖励失败
        private void OnChargeRebatePrizeGetErr(ByteBuf buf)
        {
            // Known error codes map to fixed tip texts and any other code falls to the default
            // tip; each call also passes the code along.
            int err = SocketByteUtil.ReadInt32(buf);
            switch (err)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("非法id",err);return;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("未充值，不可领取", err);return;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("奖励已领取", err);return;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("背包已满", err);return;
                case 5:
                    TipsUtils.ServerErrorCodeOpenTips("非法档位id", err);return;
                default:
                    TipsUtils.ServerErrorCodeOpenTips($"未知类型的领取充值返利奖励失败Id",err);return;
            }
        }
        
        //领取充值返利奖励成功
        private void OnChargeRebatePrizeGetOk(ByteBuf buf)
        {
            int id = SocketByteUtil.ReadInt32(buf);
            int subId = SocketByteUtil.ReadInt32(buf);
            // The tier is marked claimed before the event fires, so listeners that re-check its
            // status see the new value.
            AccumulativeRebatePrizeInfo info =ManagedSingleton<AccumulativeRebateData>.Ins.GetInfoByTimeId(id).GetPrizeInfo(subId);
            info.Status = true;
            Proto.PrizeProto proto = MessageUtils.DeSerialize<Proto.PrizeProto>(buf);
            TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, proto);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.AccumulativeRebate_PrizeGetOk, null, subId);
        }

        private void OnChargeRebateFreePrizeGetErr(ByteBuf buf)
        {
            int err = SocketByteUtil.ReadInt32(buf);
            switch (err)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("没有奖励可领取",err);return;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("奖励已领取",err);return;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("背包已满",err);return;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("领取免费奖励失败未知参数Id",err);return;
            }
        }
        
        private void OnChargeRebateFreePrizeGetOk(ByteBuf buf)
        {
            Proto.PrizeProto proto = MessageUtils.DeSerialize<Proto.PrizeProto>(buf);
            TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, proto);
            // The claimed flag is set on the record from GetFirstInfo, the same record the window
            // displays.
            var info = ManagedSingleton<AccumulativeRebateData>.Ins.GetFirstInfo();
            info.FreePrizeStatus = true;
            Singleton<EventModule>.Ins.TriggerEvent(EventId.AccumulativeRebate_FreePrizeGetOk);
        }
    }
}
