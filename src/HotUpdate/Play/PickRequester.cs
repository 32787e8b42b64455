/*
 * Sends a single pick request for module id 11 that carries one config id, using InitSendBuf, a
 * write, then DoSend.
 */
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class PickRequester : BaseRequester<PickRequester>
    {
        private readonly int ModId = 11;

        public void ReqPick(int pickCfgID)
        {
            var reqBuf = InitSendBuf(ModId, (int)Msg.CS_ReqPick);
            SocketByteUtil.WriteInt32(reqBuf, pickCfgID);
            DoSend();
        }
    }
}
