namespace HotUpdate.Play
{
    /// <summary>
    /// 红点编号：五行副本的阶段奖励。
    /// The first key of a badge id (HDManager.GetHDID key1). A system's badge is keyed by its
    /// system id (SystemId), so the other ids lie above the system ids and apart from the other
    /// badge groups.
    /// </summary>
    public static class HDExtraDataKey
    {
        public const int Key_Wuxing_Prize = SystemId.WUXING_MOUNTAIN;
    }
}
