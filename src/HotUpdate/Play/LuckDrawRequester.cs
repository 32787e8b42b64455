/*
 * Builds lottery requests on module 42. Each method picks a sub-id from 0 to 4, writes its int32
 * arguments in order, then sends. Initialize fetches info immediately.
 */
using Google.Protobuf;
using HotUpdate.Socket;

namespace HotUpdate.Play
{

    public class LuckDrawRequester : BaseRequester<LuckDrawRequester>
    {
        readonly int ModId = 42;
        public override void Initialize()
        {
            base.Initialize();
            GetInfo();
        }
        public void GetTaskData()
        {
            // Runs the base initialization again before fetching the info.
            base.Initialize();
            GetInfo();
        }
        /// <summary>
        /// 请求活动数据
        /// </summary>
        public void GetInfo()
        {
            // Sub-id 0 carries no payload, only the header.
            var b = InitSendBuf(ModId, 0);
            DoSend();
        }

        /// <summary>
        /// 开奖请求
        /// </summary>
        /// <param name="id"></param>
        /// <param name="cellIdx"></param>
        public void Lottery_Do(int id,int cellIdx)
        {
            var b = InitSendBuf(ModId, 1);
            // The round id is written before the cell index, so the receiver must read the two
            // values in this order.
            b.WriteInt32(id);
            b.WriteInt32(cellIdx);
            DoSend();
        }
        /// <summary>
        /// 请求领取免费件
        /// </summary>
        /// <param name="id"></param>
        public void GetFreePrize(int id)
        {
            var b = InitSendBuf(ModId, 2);
            // Sub-id 2 carries only the round id.
            b.WriteInt32(id);
            DoSend();
        }
        /// <summary>
        /// 选择大奖
        /// </summary>
        /// <param name="id"></param>
        /// <param name="prizeId"></param>
        public void ChoosePrize(int id,int prizeId)
        {
            var b = InitSendBuf(ModId, 3);
            b.WriteInt32(id);
            // prizeId comes after the round id in the payload.
            b.WriteInt32(prizeId);
            DoSend();
        }

        public void GoNext(int id)
        {
            // Sub-id 4 asks to move to the next floor of the round given by id.
            var b = InitSendBuf(ModId, 4);
            b.WriteInt32(id);
            DoSend();
        }
    }
}
