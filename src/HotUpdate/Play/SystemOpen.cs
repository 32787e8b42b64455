namespace HotUpdate.Play
{
    /// <summary>
    /// 系统开放/红点用的功能 id（SystemId 的另一套名字）
    /// </summary>
    public static class SystemOpen
    {
        public enum SystemOpenType
        {
            /// <summary>
            /// 角色（阵容），角色红点的根
            /// </summary>
            Team = SystemId.ACTOR,
            /// <summary>
            /// 上阵角色
            /// </summary>
            Actor = SystemId.ACTOR_INFO,
        }
    }
}
