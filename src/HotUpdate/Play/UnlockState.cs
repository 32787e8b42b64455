namespace HotUpdate.Play
{
    /// <summary>
    /// 装扮（头像、头像框、气泡）的解锁状态，即 DecorationInfo.ActState 的取值
    /// </summary>
    public enum UnlockState
    {
        /// <summary> 未激活：只展示，未解锁 </summary>
        Show = 3,
    }
}
