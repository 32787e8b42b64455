/*
 * Sends diamond dungeon requests: the data fetch carries no payload, while enter and sweep each
 * write one int level after the module id and request code before DoSend.
 */
using HotUpdate.Play;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    /// <summary>
    /// 钻石副本
    /// </summary>

    public class DiamondDungeonRequester : BaseRequester<DiamondDungeonRequester>
    {

        // 模块id
        public readonly int ModId = (int)PALCARD_SOCKET.DIAMOND_DUNGEON_MOD;

        public void GetDungeonInfo()
        {
            InitSendBuf(ModId, (int)PALCARD_SOCKET.DIAMOND_DUNGOEN_GET);
            DoSend();
        }

        //副本进入
        public void RequestEnter(int level)
        {
            SocketByteUtil.WriteInt32(InitSendBuf(ModId, (int)PALCARD_SOCKET.DIAMOND_DUNGOEN_ENTER), level);
            DoSend();
        }

        //扫荡 副本进入
        public void MoppingUp(int leve)
        {
            // Sweep uses the same one-int layout as enter; only the request code differs.
            SocketByteUtil.WriteInt32(InitSendBuf(ModId, (int)PALCARD_SOCKET.DIAMOND_DUNGOEN_SWEEP), leve);
            DoSend();
        }



    }
}
