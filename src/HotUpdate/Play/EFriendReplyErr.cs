/*
 * Names the six failures that can occur when answering a friend request, so error handlers can
 * match them by name.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 回复好友申请失败的错误码（服务器发回）
    /// </summary>
    public enum EFriendReplyErr
    {
        NoExist = 1,
        FriendFulled = 2,
        NotOnline = 3,
        BTheyFulled = 4,
        BTheyBlack = 5,
        Dif = 6,
    }
}
