namespace HotUpdate.Play
{
    /// <summary>
    /// 功能 id（SystemId 的另一套名字），用于系统开放和红点
    /// </summary>
    public static class SystemConst
    {
        /// <summary>
        /// 大功能
        /// </summary>
        public enum Big
        {
            /// <summary>
            /// 主界面菜单，红点的根
            /// </summary>
            Main = SystemId.MENU,
            /// <summary>
            /// 签到
            /// </summary>
            DailyCheckIn = SystemId.DAILYCHECKIN,
            /// <summary>
            /// 历练（角色属性培养）
            /// </summary>
            HeroProps = SystemId.CULTIVATE,
        }
    }
}
