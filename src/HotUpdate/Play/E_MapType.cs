namespace HotUpdate.Play
{
    /// <summary>
    /// 头顶显示名字的 PVP 地图类型（地图表 type，即 SceneModule.MapType）；没有对应 MapType 的取值不与 MapType 的重合
    /// </summary>
    public enum E_MapType
    {
        KingWar = 40,
        RoleBattle = 41,
        /// <summary>
        /// 3V3 竞技场（巅峰竞技场）
        /// </summary>
        Arena3V3 = MapType.HIGHARENA,
        RiverClash = 43,
    }
}
