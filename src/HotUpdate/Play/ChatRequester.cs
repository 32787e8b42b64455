using AOT;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    /// <summary>
    /// Chat requests (ChatCMD). A line goes out as the channel, the sender's extra value, the
    /// partner (private chat) or the group (group chat), then the encoded ChatSendInfo.
    /// </summary>
    public class ChatRequester : BaseRequester<ChatRequester>
    {
        /// <summary>
        /// Sends a line. channel -1 sends on the channel selected in the chat window.
        /// </summary>
        public void ReqChat(ChatSendInfo info, int param = -1, int channel = -1)
        {
            var data = ManagedSingleton<ChatData>.Ins;
            var type = channel < 0 ? data.selChannelType : (ChatEnums.ChatChannelType)channel;
            ByteBuf buf = InitSendBuf(ChatCMD.MOD_ID, ChatCMD.C2S_CHAT);
            buf.WriteInt32((int)type);
            buf.WriteInt32(param);
            if (type == ChatEnums.ChatChannelType.siliao)
            {
                data.slData.curChatPop.heroid.Encode(buf);
            }
            else if (type == ChatEnums.ChatChannelType.qunliao)
            {
                data.qlData.curQLGroup.Encode(buf);
            }
            SocketByteUtil.WriteBytes(buf, ChatSendInfo.EnCode(info));
            DoSend();
        }

        /// <summary> 删除私聊: all 为全部, 否则删除与 heroId 的 </summary>
        public void DeleteSL(bool all, HeroId heroId)
        {
            ByteBuf buf = InitSendBuf(ChatCMD.MOD_ID, ChatCMD.C2S_CHAT_PRIVATE_DELETE);
            buf.WriteBool(all);
            if (!all)
            {
                heroId.Encode(buf);
            }
            DoSend();
        }

        /// <summary> 取群的信息与成员 </summary>
        public void GetChatQunMembers(ChatGroupID cid)
        {
            ByteBuf buf = InitSendBuf(ChatCMD.MOD_ID, ChatCMD.C2S_CHAT_GROUP_GET);
            cid.Encode(buf);
            DoSend();
        }
    }
}
