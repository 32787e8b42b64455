/*
 * Builds spell dungeon requests on module 54, the module used by SpellDungeonResponser. Message 0
 * requests the state, while 1 and 2 carry one Int32 level to enter or sweep.
 */
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class SpellDungeonRequester : BaseRequester<SpellDungeonRequester>
    {
        public readonly int ModId = 54;

        public void GetDungeonInfo()
        {
            InitSendBuf(ModId, 0);
            DoSend();
        }

        public void RequestEnter(int level)
        {
            SocketByteUtil.WriteInt32(InitSendBuf(ModId, 1), level);
            DoSend();
        }

        public void MoppingUp(int leve)
        {
            // The sweep payload has the same layout as the enter payload: a single Int32 after the
            // header.
            SocketByteUtil.WriteInt32(InitSendBuf(ModId, 2), leve);
            DoSend();
        }
    }
}
