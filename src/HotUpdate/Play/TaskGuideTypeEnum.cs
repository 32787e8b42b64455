namespace HotUpdate.Play
{
    /// <summary>
    /// 主线任务按目标类型（TaskTargetType）区分的引导方式；取值不与 TaskTargetType 的重合
    /// </summary>
    public static class TaskGuideTypeEnum
    {
        /// <summary>
        /// 引导任务：点任务时执行引导，并显示任务的引导提示
        /// </summary>
        public const int Guide = 100;
    }
}
