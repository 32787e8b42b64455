namespace HotUpdate.Play
{
    /// <summary>
    /// 删除好友失败的错误码（服务器发回）
    /// </summary>
    public enum EFriendRemoveErr
    {
        NotFind = 1,
    }
}
