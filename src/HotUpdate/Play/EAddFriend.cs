namespace HotUpdate.Play
{
    /// <summary>
    /// 设置项 CanAddFriend 的值：OPEN 表示允许别人加自己为好友
    /// </summary>
    public enum EAddFriend
    {
        OPEN = 0,
    }
}
