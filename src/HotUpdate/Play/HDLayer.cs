namespace HotUpdate.Play
{
    /// <summary>
    /// 红点编号：角色装扮（头像框、气泡）的层级。
    /// The first key of a badge id (HDManager.GetHDID key1). The numbers lie outside the system
    /// ids and apart from the other badge groups, so they meet no badge registered by a system id.
    /// </summary>
    public static class HDLayer
    {
        public const int GameCore = 3041;
        public const int Module_BaseInfo = 3042;
        public const int Manager_RoleDecoration = 3043;
        public const int Data_HeadFrame = 3044;
        public const int Data_Bubble = 3045;
    }
}
