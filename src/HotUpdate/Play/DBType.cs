namespace HotUpdate.Play
{
    /// <summary>
    /// 按表定的解析缓存条数（LoadDB 的 size）
    /// </summary>
    public enum DBType
    {
        GoddessBless = 10,
        FunctionPreview = 10,
    }
}
