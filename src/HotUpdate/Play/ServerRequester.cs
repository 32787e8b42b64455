/*
 * Asks the server for its time by sending an empty Server-module message with protocol 0, passing
 * true to DoSend.
 */
using AOT;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class ServerRequester : BaseRequester<ServerRequester>
    {
        private readonly int ModId = (int)Mod.Server;

        /// <summary>
        /// 客户端-同步服务器时间
        /// </summary>
        public void SyncTime()
        {
            InitSendBuf(ModId, 0);
            DoSend(true);
        }
    }
}
