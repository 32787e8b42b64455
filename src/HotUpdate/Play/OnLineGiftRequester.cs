/*
 * Builds module 81 requests: sub-id 0 asks for gift info with no body, and sub-id 1 claims a gift
 * by sending its id as int32. Initialize sends the info request at once.
 */
using HotUpdate;
using HotUpdate.Socket;


namespace HotUpdate.Play
{
    public class OnLineGiftRequester : BaseRequester<OnLineGiftRequester>
    {
        readonly int ModId = 81;

        public override void Initialize()
        {
            OnLineGiftInfoGet();
        }

        /// <summary>
        /// 在线礼包信息获取
        /// </summary>
        public void OnLineGiftInfoGet()
        {
            InitSendBuf(ModId, 0);
            DoSend(false);
        }

        /// <summary>
        /// 在线礼包领取
        /// </summary>
        /// <param name="id"></param>
        public void OnLineGiftPrizeGet(int id)
        {
            SocketByteUtil.WriteInt32(InitSendBuf(ModId, 1), id);
            DoSend(false);
        }

    }
}
