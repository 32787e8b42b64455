/*
 * Sends requests for module 65. Each method starts a buffer with InitSendBuf(ModId, n) using its
 * own sub-command 0 to 4, writes an optional 32-bit integer argument and sends it with DoSend.
 */
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class CardDungeonRequester : BaseRequester<CardDungeonRequester>
    {
        public readonly int ModId = 65;
        
        //获取妙卡炼金炉数据
        public void GetDungeonInfo()
        {
            var buffer = InitSendBuf(ModId, 0);
            DoSend();
        }
        
        /// <summary>
        /// 进入层
        /// </summary>
        /// <param name="level">层</param>
        public void RequestEnter(int level)
        {
            var buffer = InitSendBuf(ModId, 1);
            // Any payload must be written between InitSendBuf and DoSend, in the order the server
            // reads it.
            SocketByteUtil.WriteInt32(buffer, level);
            DoSend();
        }
        
        /// <summary>
        /// 扫荡
        /// </summary>
        /// <param name="leve"></param>
        public void MoppingUp(int leve)
        {
            var buffer = InitSendBuf(ModId, 2);
            SocketByteUtil.WriteInt32(buffer, leve);
            DoSend();
        }

        public void DungeonRefreshBless()
        {
            var buffer = InitSendBuf(ModId, 3);
            DoSend();
        }

        public void DungeonChooseBless(int blessId)
        {
            var buffer = InitSendBuf(ModId, 4);
            SocketByteUtil.WriteInt32(buffer, blessId);
            DoSend();
        }
    }

}
