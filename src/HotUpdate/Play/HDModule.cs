namespace HotUpdate.Play
{
    /// <summary>
    /// 红点编号：守护的培养和修炼页。
    /// The first key of a badge id (HDManager.GetHDID key1). The numbers lie outside the system
    /// ids and apart from the other badge groups, so they meet no badge registered by a system id.
    /// </summary>
    public enum HDModule
    {
        GUARDIAN_MAIN_CULTIVATE = 3101,
        GUARDIAN_MAIN_TRAIN = 3102,
    }
}
