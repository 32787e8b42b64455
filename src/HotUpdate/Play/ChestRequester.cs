using AOT;
using HotUpdate.Socket;
using Proto;

namespace HotUpdate.Play
{
    public class ChestRequester : BaseRequester<ChestRequester>
    {
        private readonly int ModId = ChestCMD.MOD_ID;

        public void Open(int id)
        {
            // Payload is the chest id only.
            InitSendBuf(ModId, ChestCMD.C2S_CHEST_OPEN).WriteInt32(id);
            DoSend();
        }
    }
}
