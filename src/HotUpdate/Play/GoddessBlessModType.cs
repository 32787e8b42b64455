namespace HotUpdate.Play
{
    /// <summary>
    /// 女神祝福的协议模块编号（取 200 以上，不和各模块直接写的编号重合）
    /// </summary>
    public enum GoddessBlessModType
    {
        Goddess = 202,
    }
}
