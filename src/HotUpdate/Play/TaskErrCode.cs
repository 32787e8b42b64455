namespace HotUpdate.Play
{
    /// <summary>
    /// 任务模块错误回复带的错误码
    /// </summary>
    public enum TaskErrCode
    {
        /// <summary>
        /// 任务未完成
        /// </summary>
        UndoTask = 1,
        /// <summary>
        /// 背包不足
        /// </summary>
        BagFull = 2,
        /// <summary>
        /// 当前场景找不到护送目标的怪
        /// </summary>
        NotExistMonster = 3,
    }
}
