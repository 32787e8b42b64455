/*
 * Sends VIP requests on server module 69. Opcode 0 asks for the full snapshot, and is also sent at
 * Initialize and on daily reset; 1 claims a level reward and 2 claims a task reward. Replies
 * arrive through VipResponser.
 */
using HotUpdate.Play;
using HotUpdate.Socket;
using Proto;

namespace HotUpdate.Play
{
    public class VipRequester : BaseRequester<VipRequester>
    {
        readonly int ModId = 69;
        public override void Initialize()
        {
            OnGetVipInfo();
        }

        public void OnGetVipInfo()
        {
            ByteBuf dataBuf = InitSendBuf(ModId, 0);
            DoSend(false);
        }

        public void OnGetVipReward(int vipLv)
        {
            ByteBuf dataBuf = InitSendBuf(ModId, 1);
            SocketByteUtil.WriteInt32(dataBuf, vipLv);
            DoSend(false);
        }

        public void OnGetVipTaskReward(int type, int taskId, int group)
        {
            ByteBuf dataBuf = InitSendBuf(ModId, 2);
            SocketByteUtil.WriteInt32(dataBuf, type);
            // Wire order is type, group, taskId, which differs from the parameter order.
            SocketByteUtil.WriteInt32(dataBuf, group);
            SocketByteUtil.WriteInt32(dataBuf, taskId);
            DoSend(false);
        }
    }
}
