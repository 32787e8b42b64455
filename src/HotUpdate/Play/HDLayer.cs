namespace HotUpdate.Play
{
    /// <summary>
    /// 红点编号：角色装扮（头像框、气泡）的层级。
    /// The first key of a badge id (HDManager.GetHDID key1). A system's badge is keyed by its
    /// system id (SystemId), so the other ids lie above the system ids and apart from the other
    /// badge groups.
    /// </summary>
    public static class HDLayer
    {
        public const int GameCore = SystemId.PLAYER_MAIN;
        public const int Module_BaseInfo = SystemId.BASE_MAIN;
        public const int Manager_RoleDecoration = SystemId.PHOTO_MAIN;
        public const int Data_HeadFrame = SystemId.HEAD_MAIN;
        public const int Data_Bubble = SystemId.BUBBLE_MAIN;
    }
}
