namespace HotUpdate.Play
{
    /// <summary>
    /// 历练类型（CultivateData.CurCultivateType）
    /// </summary>
    public enum EMCultivateType
    {
        /// <summary> 没有进行中的历练 </summary>
        None = 0,
    }
}
