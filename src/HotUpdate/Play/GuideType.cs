namespace HotUpdate.Play
{
    /// <summary>
    /// 新手引导的开启条件类型（引导表 openType），按 GuideData 里处理它们的顺序编号
    /// </summary>
    public enum GuideType
    {
        /// <summary>
        /// 系统开放（条件=系统id）
        /// </summary>
        SysOpen = 1,
        /// <summary>
        /// 任务开启（条件=任务id）
        /// </summary>
        TaskReceive = 2,
        /// <summary>
        /// 任务完成（条件=任务id）
        /// </summary>
        TaskFinish = 3,
        /// <summary>
        /// 荒野之地任务开启（条件=任务id）
        /// </summary>
        SavageLandTaskReceive = 4,
        /// <summary>
        /// 荒野之地任务完成（条件=任务id）
        /// </summary>
        SavageLandTaskFinish = 5,
        /// <summary>
        /// 角色等级（条件=等级）
        /// </summary>
        Level = 6,
        /// <summary>
        /// 界面开启（条件=界面名，或 界面名=主线任务id）
        /// </summary>
        Window = 7,
        /// <summary>
        /// 主线副本
        /// </summary>
        MainDungeon = 8,
    }
}
