/*
 * Sends cultivation requests for module 63. Initialize fetches everything with an empty body. The
 * start, instant-complete and complete requests each write the type as a 32-bit int after the
 * module and sub-id header.
 */
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class CultivateRequester:BaseRequester<CultivateRequester>
    {
        /// <summary>
        /// Replies come back under the same module id, 63, which CultivateResponser handles; its
        /// sub-ids 0–8 are a different numbering from these request sub-ids 0–3.
        /// </summary>
        private readonly int ModId=63;
        public override void Initialize()
        {
            GetAll();
        }


        /// <summary>
        /// 请求所有
        /// </summary>
        public void GetAll()
        {
            // Sub-id 0 carries no payload; the reply is parsed by CultivateResponser.OnGetAllOk.
            InitSendBuf(ModId, 0);
            DoSend(false);
        }

        /// <summary>
        /// 开始修炼
        /// </summary>
        /// <param name="type"></param>
        public void OnCultivateStart(int type)
        {
            // Each request writes its type into the buffer returned by InitSendBuf before DoSend.
            ByteBuf buf = InitSendBuf(ModId,1);
            SocketByteUtil.WriteInt32(buf, type);
            DoSend(false);
        }



        /// <summary>
        /// 立即完成
        /// </summary>
        /// <param name="type"></param>
        public void OnCultivateDirectComplete(int type)
        {
            ByteBuf buf = InitSendBuf(ModId, 2);
            SocketByteUtil.WriteInt32(buf, type);
            DoSend(false);
        }



        /// <summary>
        /// 完成修炼
        /// </summary>
        /// <param name="type"></param>
        public void OnCultivateComplete(int type)
        {
            ByteBuf buf = InitSendBuf(ModId, 3);
            SocketByteUtil.WriteInt32(buf, type);
            DoSend(false);
        }
    }
}
