namespace game
{
    /// <summary>
    /// 玩家 evtFriend 好友列表发生变化的通知
    /// </summary>
    public class SocialFriendListChangedData
    {
    }

    
}
