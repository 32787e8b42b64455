namespace HotUpdate.Play
{
    /// <summary>
    /// A row of the group-chat list: the group, its name and member count, and its last line.
    /// </summary>
    public class ChatGroupSimpleInfo
    {
        public ChatGroupID id;
        public string name;
        public int count;
        public string lastTalkName;
        public string lastContent;
        /// <summary> 服务器时间, 秒; 0 为没有消息 </summary>
        public int lastTime;
    }
}
