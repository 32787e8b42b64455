namespace HotUpdate.Play
{
    public enum BoxStatus
    {
        /// <summary>
        /// The order of the values follows the order of the states, so a higher value is a later
        /// state.
        /// </summary>
        Locked = 0,     // 未解锁
        UnLocked = 1,   // 已解锁，可获得
        Opened = 2,     // 已获得奖励
    }
}
