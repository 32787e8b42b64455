/*
 * Sends free-gift requests on module 71, which FreeGiftResponser also handles: sub-id 0 asks for
 * all claim counts, and sub-id 1 claims one gift, carrying its id as a 32-bit integer.
 */
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    /// <summary>
    /// 免费礼包请求
    /// </summary>
    public class FreeGiftRequester : BaseRequester<FreeGiftRequester>
    {
        readonly int ModId = 71;//模块ID

        public override void Initialize()
        {
            FreeGiftInfoGet();
        }

        /// <summary>
        /// 获取信息
        /// </summary>
        public void FreeGiftInfoGet()
        {
            InitSendBuf(ModId, 0);
            DoSend(false);
        }

        /// <summary>
        /// 领取奖励
        /// </summary>
        public void FreeGiftPrizeGet(int id)
        {
            SocketByteUtil.WriteInt32(InitSendBuf(ModId, 1), id);
            DoSend(false);
        }
    }
}
