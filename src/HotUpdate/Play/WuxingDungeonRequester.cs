/*
 * Sends five-element dungeon requests on module 56. Message 0 queries the state, 1 and 2 enter or
 * sweep one type, 3 claims a single stage prize and 4 claims every prize of one type. Each call
 * writes its Int32 arguments into the buffer returned by InitSendBuf before sending.
 */
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class WuxingDungeonRequester : BaseRequester<WuxingDungeonRequester>
    {
        public readonly int ModId = 56;

        public void GetDungeonInfo()
        {
            InitSendBuf(ModId, 0);
            DoSend();
        }

        public void DungeonEnter(int type)
        {
            SocketByteUtil.WriteInt32(InitSendBuf(ModId, 1), type);
            DoSend();
        }

        public void DungeonSweep(int type)
        {
            SocketByteUtil.WriteInt32(InitSendBuf(ModId, 2), type);
            DoSend();
        }

        public void DungeonPrizeGet(int wuxing, int level)
        {
            // The buffer is held in a local variable here because two Int32 values are written in
            // sequence, the type first and then the level.
            var sendBuf = InitSendBuf(ModId, 3);
            SocketByteUtil.WriteInt32(sendBuf, wuxing);
            SocketByteUtil.WriteInt32(sendBuf, level);
            DoSend();
        }

        public void DungeonPizeGetAll(int wuxing)
        {
            // The claim-all request carries only the type, with no level.
            SocketByteUtil.WriteInt32(InitSendBuf(ModId, 4), wuxing);
            DoSend();
        }
    }
}
