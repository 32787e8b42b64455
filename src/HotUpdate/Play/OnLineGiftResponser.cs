/*
 * Handles module 81 replies: 0 carries gift info, 1 a claim error and 2 a successful claim. The
 * info reply sets OnLineGiftData's base time and claim flags before raising InfoGetOK; a claim
 * marks the gift claimed before raising PrizeGetOk.
 */
using System.Collections.Generic;
using Proto;
using AOT;
using HotUpdate;
using HotUpdate.Event;
using HotUpdate.Socket;


namespace HotUpdate.Play
{
    public class OnLineGiftResponser : BaseResponser
    {
        public override int ModId => 81;

        protected override void OnInit()
        {
            handlers.Add(0, OnLineGiftInfoGetOK);
            handlers.Add(1, OnLineGiftPrizeGetErr);
            handlers.Add(2, OnLineGiftPrizeGetOK);
        }

        /// <summary>
        /// 在线礼包信息获取 成功信息应答
        /// </summary>
        /// <param name="buf"></param>
        void OnLineGiftInfoGetOK(ByteBuf buf)
        {
            OnlineGiftDataProto baseGift = MessageUtils.DeSerialize<OnlineGiftDataProto>(buf);
            ManagedSingleton<OnLineGiftData>.Ins.PreviousOnLineTime = baseGift.OnlineTime;
            List<bool> lSta = new List<bool>();
            // Each status byte unpacks into 8 flags, lowest bit first, and a flag's position is
            // used as the gift id. For example, a single byte 5 marks ids 0 and 2 claimed; ids not
            // in dicItem are ignored by UpdatePrizeStatus.
            foreach (var i in baseGift.Status)
            {
                for (int j = 0; j < 8; j++)
                {
                    bool b = (i & (1 << j)) != 0;
                    lSta.Add(b);
                }
            } 
            for (int j = 0; j < lSta.Count; j++)
            {
                ManagedSingleton<OnLineGiftData>.Ins.UpdatePrizeStatus(j, lSta[j]);
            }

            // InfoGetOK is fired after UpdateOnLineTime, so its listeners (red dots, SetCountUp,
            // cells) see the online time of this reply.
            ManagedSingleton<OnLineGiftData>.Ins.UpdateOnLineTime(Singleton<ServerTime>.Ins.Time);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.OnLineGift_InfoGetOK);
            ManagedSingleton<OnLineGiftModule>.Ins.OnInitialize();
        }

        /// <summary>
        /// 在线礼包领取 错误应答
        /// 1  参数错误
        /// 2  已经领取过奖励
        /// </summary>
        /// <param name="buf"></param>
        void OnLineGiftPrizeGetErr(ByteBuf buf)
        {
            // Codes 1 and 2 have their own messages; every other code falls through to a generic
            // message with the code attached.
            int err = SocketByteUtil.ReadInt32(buf);
            switch (err)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("参数错误", err);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("已经领取过奖励", err);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("在线奖励领取位置类型的错误", err);
                    break;
            }
        }

        /// <summary>
        /// 在线礼包领取 成功信息应答
        /// </summary>
        /// <param name="buf"></param>
        void OnLineGiftPrizeGetOK(ByteBuf buf)
        {
            int type = SocketByteUtil.ReadInt32(buf);
            // The status is set before the event fires, so OnLineGiftItem.OnPrizeGet already sees
            // the gift as claimed. The gift id travels as the event data.
            ManagedSingleton<OnLineGiftData>.Ins.UpdatePrizeStatus(type, true);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.OnLineGift_PrizeGetOk, null, type);
        }
    }
}
