/*
 * Sends meridian requests on module 93. Sub-id 0 asks for info and is sent once from Initialize,
 * sub-id 1 carries the bead type to upgrade, and sub-id 2 carries no payload.
 */
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class MeridianRequester : BaseRequester<MeridianRequester>
    {
        readonly int ModId = 93;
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
            var buf = InitSendBuf(ModId, 1);
            SocketByteUtil.WriteInt32(buf, type);
            DoSend();
        }
        public void UpUpgrade()
        {
            InitSendBuf(ModId, 2);
            DoSend();
        }
    }
}
