/*
 * Builds silver dungeon requests on module 27, the module that SilverMountainResponser answers on.
 * Message 0 asks for the state; messages 1 and 2 carry one Int32 level to enter or sweep.
 */
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class SilverDungeonRequester : BaseRequester<SilverDungeonRequester>
    {
        public readonly int ModId = 27;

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
            // The sweep uses the same single-Int32 payload as the enter request and differs only
            // in message number 2.
            SocketByteUtil.WriteInt32(InitSendBuf(ModId, 2), leve);
            DoSend();
        }
    }
}
