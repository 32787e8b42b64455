namespace HotUpdate.Play
{
    public class ChatItemInfo
    {
        public class ServerChatItemInfo
        {
        }
    }
}
