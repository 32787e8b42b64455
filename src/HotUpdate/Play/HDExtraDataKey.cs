namespace HotUpdate.Play
{
    /// <summary>
    /// 红点编号：五行副本的阶段奖励。
    /// The first key of a badge id (HDManager.GetHDID key1). The numbers lie outside the system
    /// ids and apart from the other badge groups, so they meet no badge registered by a system id.
    /// </summary>
    public static class HDExtraDataKey
    {
        public const int Key_Wuxing_Prize = 3171;
    }
}
