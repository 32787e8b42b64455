namespace HotUpdate.Play
{
    /// <summary>
    /// 红点编号：女神祝福。
    /// The first key of a badge id (HDManager.GetHDID key1). The numbers lie outside the system
    /// ids and apart from the other badge groups, so they meet no badge registered by a system id.
    /// </summary>
    public enum HDTreeNodeDefine
    {
        GoddessBless = 3121,
    }
}
