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
            Awaken = SystemId.AWAKEN,
            Title = SystemId.TITLE,
            /// <summary>
            /// 自动释放技能（托管开关）
            /// </summary>
            AutoCastSkill = SystemDefine.Opener_AutoFight,
            /// <summary>
            /// 自动夺神
            /// </summary>
            AutoCastGodProtect = SystemDefine.Opener_GodProtect,
        }
    }
}
