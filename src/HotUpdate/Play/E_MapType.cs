namespace HotUpdate.Play
{
    /// <summary>
    /// 头顶显示名字的 PVP 地图类型（地图表 type，即 SceneModule.MapType）；取值不与 MapType 的重合
    /// </summary>
    public enum E_MapType
    {
        KingWar = 40,
        RoleBattle = 41,
        Arena3V3 = 42,
        RiverClash = 43,
    }
}
