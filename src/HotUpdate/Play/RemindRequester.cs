/*
 * Sends one tip-module request as message 0, carrying the app id and then the chosen tip type as
 * 32-bit integers; the server reads them in that order.
 */
using HotUpdate.Socket;

#region C2S

namespace HotUpdate.Play
{
    public class RemindRequester : BaseRequester<RemindRequester>
    {
        // 设置提示类型；
        private readonly int ModId = (int)ModuleID.Tip;
      
        public void RemindSet(int type) {
            var buf = InitSendBuf(ModId, 0); // 设置提示；
            SocketByteUtil.WriteInt32(buf, AOT.AppData.appId);
            SocketByteUtil.WriteInt32(buf, type);
            DoSend(false);
        }
    }
}

#endregion
