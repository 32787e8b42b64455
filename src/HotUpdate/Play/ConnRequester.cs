/*
 * Tick sends the connection module's reconnect command with an empty body, passing true to DoSend.
 */
using AOT;
using Proto;

namespace HotUpdate.Play
{
    public class ConnRequester : BaseRequester<ConnRequester>
    {
        private readonly int ModId = (int) ModuleConst.Conn;

        public void Tick()
        {
            InitSendBuf(ModId, (int) PlayerConnCmdConst.Reconnect);
            DoSend(true);
        }
    }
}
