/*
 * Gives the add-friend failure codes enum names so handlers can switch without raw numbers.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 添加好友失败的错误码（服务器发回）
    /// </summary>
    public enum EFriendAddErr
    {
        Exist = 1,
        NotOnline = 2,
        FriendFulled = 3,
    }
}
