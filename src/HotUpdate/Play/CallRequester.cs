/*
 * Sends call requests for module 51: sub-id 0 gets the call counts, 1 performs a call, 2 requests
 * the config, and 3 upgrades a type. Initialize sends the get request, then the config request.
 */
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class CallRequester : BaseRequester<CallRequester>
    {
        private readonly int ModId = 51;
        public override void Initialize()
        {
            OnCallGet();
            OnCallConfig();
        }
        // 返回召唤面板的次数数据
        public void OnCallGet()
        {
            InitSendBuf(ModId, 0);
            DoSend();
        }
        // 召唤 count次 如果只抽一次 传1 抽十连 传10
        public void OnCall(int type, int count)
        {
            ByteBuf buff = InitSendBuf(ModId, 1);
            // The payload is type then count, both int32, in that order.
            SocketByteUtil.WriteInt32(buff, type);
            SocketByteUtil.WriteInt32(buff, count);
            DoSend();
        }

        public void OnCallConfig()
        {
            InitSendBuf(ModId, 2);
            DoSend();
        }
        // 升级召唤界面
        public void OnCallUpgrade(int type)
        {
            ByteBuf buff = InitSendBuf(ModId, 3);
            SocketByteUtil.WriteInt32(buff, type);
            DoSend();
        }
    }
}
