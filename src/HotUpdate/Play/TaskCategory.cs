namespace HotUpdate.Play
{
    /// <summary>
    /// 引导的类别（引导表 type）
    /// </summary>
    public enum TaskCategory
    {
        /// <summary>
        /// 任务引导：随任务完成而结束，不记入已完成的引导
        /// </summary>
        GuideTask = 1,
    }
}
