/*
 * Sends month card requests on module 57, the same module id that MonthCardResponser handles, and
 * Initialize sends an info request at once. Prize requests write a single int32 after the header:
 * the card type for the daily prize, or the card id for the free prize. Activation goes through
 * the recharge module and carries the card id.
 */
using Proto;
using AOT;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class MonthCardRequester : BaseRequester<MonthCardRequester>
    {
        private readonly int ModId = 57;
        
        public override void Initialize()
        {
            base.Initialize();
            GetInfo();
        }
        
        // 领取每天的奖励
        public void DailyPrizeGet(int type)
        {
            ByteBuf buf = InitSendBuf(ModId, (int)MonthCardMessage.DailyPrizeGet);
            SocketByteUtil.WriteInt32(buf, type);
            DoSend(nolimit: false);
        }

        // 获取月卡信息。
        public void GetInfo()
        {
            InitSendBuf(ModId, (int)MonthCardMessage.Info);
            DoSend(nolimit: false);
        }

        // 激活月卡
        public void Active(int id)
        {
            ByteBuf buf = InitSendBuf((int)ModuleId.Recharge, (int)RechargeMessage.Recharge);
            SocketByteUtil.WriteInt32(buf, id);
            DoSend(nolimit: false);
        }

        /// <summary>
        /// 领取月卡免费奖励
        /// </summary>
        public void FreePrizeGet(int id)
        {
            ByteBuf buf = InitSendBuf(ModId, (int)MonthCardMessage.FreePrizeGet);
            SocketByteUtil.WriteInt32(buf, id);
            DoSend(nolimit: false);
        }
    }
}
