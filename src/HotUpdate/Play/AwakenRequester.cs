/*
 * Builds and sends the awaken requests on module 73: sub 0 asks for all info, sub 1 upgrades the
 * bead type given as an int32, and sub 2 enters the trial dungeon. Initialize sends the info
 * request right away, so the data arrives without any UI asking for it.
 */
using HotUpdate.Socket;
using Proto;

namespace HotUpdate.Play
{
    public class AwakenRequester : BaseRequester<AwakenRequester>
    {
        private readonly int ModId = 73;

        public override void Initialize()
        {
            base.Initialize();
            InfoGet();
        }

        public void InfoGet()
        {
            InitSendBuf(ModId, 0);
            DoSend();
        }

        public void LevelUpgrade(int type)
        {
            var sendBuf = InitSendBuf(ModId, 1);
            SocketByteUtil.WriteInt32(sendBuf, type);
            DoSend();
        }

        public void DungeonEnter()
        {
            InitSendBuf(ModId, 2);
            DoSend();
        }
    }
}
