namespace HotUpdate.Play
{
    /// <summary>
    /// 红点编号：冥想。
    /// The first key of a badge id (HDManager.GetHDID key1). A system's badge is keyed by its
    /// system id (SystemId), so the other ids lie above the system ids and apart from the other
    /// badge groups.
    /// </summary>
    public static class HDModuleId
    {
        public const int Meditation = SystemId.MEDITATION;
    }
}
