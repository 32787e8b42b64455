/*
 * Sends module 31 title requests. Each call opens a send buffer with a sub-id (0 list, 1
 * ActiveTitle, 2 ResuseTitle, 3 UpTitle, 4 ReqTitleUse), writes the title id as a 32-bit int where
 * there is one, and sends it.
 */
namespace HotUpdate.Play
{
    using Socket;

    //<summary>
    //称谓系统-请求协议
    //</summary>
    public class TitleRequester : BaseRequester<TitleRequester>
    {
        /// <summary>
        /// Must equal TitleResponser.ModId so replies reach its handlers.
        /// </summary>
        private readonly int ModId = 31;

        public override void Initialize()
        {
            // The title list is requested as soon as the requester initializes.
            ReqTitleList();
        }

        /// <summary>
        /// 列表
        /// </summary>
        public void ReqTitleList()
        {
            var buf = InitSendBuf(ModId, 0);
            DoSend();
        }

        public void ActiveTitle(int id)
        {
            var buf = InitSendBuf(ModId, 1);
            SocketByteUtil.WriteInt32(buf, id);
            DoSend();
        }

        public void ReqTitleUse(int id)
        {
            var buf = InitSendBuf(ModId, 4);
            SocketByteUtil.WriteInt32(buf, id);
            DoSend();
        }

        public void ResuseTitle(int id)
        {
            var buf = InitSendBuf(ModId, 2);
            SocketByteUtil.WriteInt32(buf, id);
            DoSend();
        }

        public void UpTitle(int id)
        {
            var buf = InitSendBuf(ModId, 3);
            SocketByteUtil.WriteInt32(buf, id);
            DoSend();
        }

    }
}
