namespace HotUpdate.Play
{
    /// <summary>
    /// The role info popup's buttons under the names the guild member list uses; the numbers are
    /// PopRoleInfoOperate's.
    /// </summary>
    public static class PopRoutePanel
    {
        public enum OperateType
        {
            SecretChat = PopRoleInfoOperate.PRIVATE_CHAT,
            Add = PopRoleInfoOperate.ADD_FRIEND,
            /// <summary>
            /// 邀请组队
            /// </summary>
            Fight = PopRoleInfoOperate.INVITE_TEAM,
        }
    }
}
