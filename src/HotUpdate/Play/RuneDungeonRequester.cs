/*
 * Builds rune dungeon requests on module 60, matching RuneDungeonResponser. Message 0 asks for the
 * state, 1 enters a level and 2 sweeps one. Messages 1 and 2 write a single Int32 level into the
 * buffer returned by InitSendBuf.
 */
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class RuneDungeonRequester : BaseRequester<RuneDungeonRequester>
    {
        public readonly int ModId = 60;

        public void GetDungeonInfo()
        {
            InitSendBuf(ModId, 0);
            DoSend();
        }

        public void RequestEnter(int level)
        {
            // InitSendBuf returns the buffer it prepared, so the level is appended directly after
            // the header for message 1.
            SocketByteUtil.WriteInt32(InitSendBuf(ModId, 1), level);
            DoSend();
        }

        public void MoppingUp(int leve)
        {
            SocketByteUtil.WriteInt32(InitSendBuf(ModId, 2), leve);
            DoSend();
        }
    }
}
