namespace HotUpdate.Play
{
    /// <summary>
    /// 红点编号的第一个键：功能的系统编号（SystemId）
    /// </summary>
    public enum AuxFunType
    {
        /// <summary>
        /// 巅峰竞技场
        /// </summary>
        AdvancedArena = SystemId.HIGHARENA,
    }
}
