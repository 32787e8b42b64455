namespace HotUpdate.Play
{
    /// <summary>
    /// 红点编号：竞技场的免费次数。
    /// The first key of a badge id (HDManager.GetHDID key1). A system's badge is keyed by its
    /// system id (SystemId), so the other ids lie above the system ids and apart from the other
    /// badge groups.
    /// </summary>
    public static class HDView
    {
        public const int Healthy_Free = 3111;
    }
}
