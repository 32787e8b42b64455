namespace HotUpdate.Play
{
    /// <summary>
    /// 红点编号：背包。
    /// The first key of a badge id (HDManager.GetHDID key1). The numbers lie outside the system
    /// ids and apart from the other badge groups, so they meet no badge registered by a system id.
    /// </summary>
    public static class HDNodeID
    {
        public const int SystemBag_1 = 3151;
    }
}
