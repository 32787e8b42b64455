/*
 * Sends treasure requests to the server under module 53, with one sub-id per action: 0 lists all
 * treasures, 1 upgrades, 2 puts one on and 3 takes one off. Each request starts a buffer, writes
 * its int arguments in the order shown and sends it. Initialize asks for the full list.
 */
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class TreasureRequester : BaseRequester<TreasureRequester>
    {
        private readonly int ModId = 53;

        public override void Initialize()
        {
            OnTreasureGetAll();
        }

        //刷新宝物信息
        public void OnTreasureGetAll()
        {
            InitSendBuf(ModId, 0);
            DoSend();
        }

        //升级宝物
        public void OnTreasureUpgrade(int id)
        {
            var buf = InitSendBuf(ModId, 1);
            SocketByteUtil.WriteInt32(buf, id);
            DoSend();
        }

        //装备宝物
        public void OnTreasurePutOn(int id, int teamId)
        {
            var buf = InitSendBuf(ModId, 2);
            SocketByteUtil.WriteInt32(buf, id);
            SocketByteUtil.WriteInt32(buf, teamId);
            DoSend();
        }

        //卸载宝物
        public void OnTreasureTakeOff(int teamId, int cell)
        {
            var buf = InitSendBuf(ModId, 3);
            SocketByteUtil.WriteInt32(buf, teamId);
            SocketByteUtil.WriteInt32(buf, cell);
            DoSend();
        }
    }
}
