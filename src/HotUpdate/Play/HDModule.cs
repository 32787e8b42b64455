namespace HotUpdate.Play
{
    /// <summary>
    /// 红点编号：守护的培养和修炼页。
    /// The first key of a badge id (HDManager.GetHDID key1). A system's badge is keyed by its
    /// system id (SystemId), so the other ids lie above the system ids and apart from the other
    /// badge groups.
    /// </summary>
    public enum HDModule
    {
        GUARDIAN_MAIN_CULTIVATE = SystemId.SECT_GUARDIAM_EAT,
        GUARDIAN_MAIN_TRAIN = SystemId.SECT_GUARDIAM_TRAIN,
    }
}
