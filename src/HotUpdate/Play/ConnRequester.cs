using AOT;
using Proto;

namespace HotUpdate.Play
{
    public class ConnRequester : BaseRequester<ConnRequester>
    {
        private readonly int ModId = ConnCMD.MOD_ID;

        public void Tick()
        {
            // Tick sends the tick command with no body.
            InitSendBuf(ModId, ConnCMD.C2S_TICK);
            // Sent with the true flag, unlike the other requests here.
            DoSend(true);
        }
    }
}
