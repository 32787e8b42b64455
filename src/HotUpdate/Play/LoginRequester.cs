/*
 * Builds and sends the login request: a buffer started for this module with sub-command 0, then
 * the account and server fields, then the send.
 */
using AOT;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    /** 登陆协议请求器 */
    public class LoginRequester : BaseRequester<LoginRequester>
    {
        private readonly int ModId = (int)ModDefine.Login;

        public void Login(string userId, int platformId, int serverId, string channelId) {
            // The write order is the message layout, two int32s, two strings and a bool; userId is
            // written fourth even though it is the first parameter.
            ByteBuf buf = InitSendBuf(ModId, 0);
            SocketByteUtil.WriteInt32(buf, platformId); // 平台编号
            SocketByteUtil.WriteInt32(buf, serverId); // 服务器编号
            SocketByteUtil.WriteString(buf, channelId); // 推广渠道
            SocketByteUtil.WriteString(buf, userId); // 平台账号
            SocketByteUtil.WriteBool(buf, UserData.isNew); // 是否持久化数据
            LogUtil.LogInfo($"发起登陆请求，userId={userId}，platformId={platformId}，serverId={serverId}，channelId={channelId}");
            DoSend();
        }
    }
}
