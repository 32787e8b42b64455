namespace HotUpdate.Play
{
    /// <summary>
    /// 搜索玩家失败的错误码（服务器发回）
    /// </summary>
    public enum EFriendSearchErr
    {
        NameEmpty = 1,
    }
}
