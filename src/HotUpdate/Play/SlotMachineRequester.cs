/*
 * Sends the slot-machine lottery requests under module 99. Initialize asks for lottery info at
 * once, and each method opens a send buffer with sub-command 0 to 3, writes its int32 arguments in
 * the order shown, then sends.
 */
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class SlotMachineRequester : BaseRequester<SlotMachineRequester>
    {
        /// <summary>
        /// Module id shared by every request this class builds.
        /// </summary>
        private readonly int ModId = 99;
        public override void Initialize()
        {
            base.Initialize();
            GetLotteryInfo();
        }

        /// <summary>
        /// 获取抽奖信息
        /// </summary>
        public void GetLotteryInfo()
        {
            InitSendBuf(ModId, 0);
            DoSend();
        }

        /// <summary>
        /// 抽奖
        /// </summary>
        /// <param name="id"></param>
        /// <param name="Count"></param>
        public void Lottery(int id, int Count)
        {
            var buff = InitSendBuf(ModId, 1);

            // Table id first, then count; the receiver reads the fields in this order.
            SocketByteUtil.WriteInt32(buff, id);      //表Id
            SocketByteUtil.WriteInt32(buff, Count);   //数量
            DoSend();
        }

        /// <summary>
        /// 领取阶段奖励
        /// </summary>
        /// <param name="id"></param>
        public void LotteryPrize(int id)
        {
            var buff = InitSendBuf(ModId, 2);

            SocketByteUtil.WriteInt32(buff, id);      //表Id
            DoSend();
        }

        /// <summary>
        /// 领取单次奖励
        /// </summary>
        /// <param name="id"></param>
        public void GetPrize(int id, int count)
        {
            var buff = InitSendBuf(ModId, 3);

            SocketByteUtil.WriteInt32(buff, id);      //表Id
            SocketByteUtil.WriteInt32(buff, count);   //数量
            DoSend();
        }

    }
}
