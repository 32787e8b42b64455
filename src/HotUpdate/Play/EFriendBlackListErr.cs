/*
 * Names the two block-list failure codes so that replies can be switched on.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 拉黑失败的错误码（服务器发回）
    /// </summary>
    public enum EFriendBlackListErr
    {
        BlackListFulled = 1,
        NotOnline = 2,
    }
}
