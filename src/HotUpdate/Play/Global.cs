namespace HotUpdate.Play
{
    /// <summary>
    /// 全局编号分组
    /// </summary>
    public static class Global
    {
        /// <summary>
        /// 按名字引用的系统编号（同 SystemId）
        /// </summary>
        public enum SystemEnum
        {
            SevenDayTask = SystemId.DAILY_SEVEN,
        }
    }
}
