namespace HotUpdate.Play
{
    /// <summary>
    /// 英雄复活失败的错误码
    /// </summary>
    public enum ReviveRequestResult
    {
        /// <summary>
        /// 该场景不能免费复活
        /// </summary>
        ProhibitReviveInSpace = 1,
        /// <summary>
        /// 道具不足
        /// </summary>
        ItemNotEnough = 2,
        /// <summary>
        /// 不在复活时间内
        /// </summary>
        NotInReviveTime = 3,
        /// <summary>
        /// 没有死亡（血量不为零），直接按已复活处理
        /// </summary>
        NoHp = 4,
    }
}
