namespace HotUpdate.Play
{
    /// <summary>
    /// Lines of the role summary (RoleBaseInfo.sysId): the main city and the dungeon records.
    /// </summary>
    public enum InfoType
    {
        MainCity = 1,       // 主城
        GoldStone = 2,      // 金币材料本
        EquipmentStone = 3, // 装备材料本
        DiamondStone = 4,   // 钻石材料本
        Tower = 5,          // 塔
        Boss = 6,           // 首领
        HolyCave = 7,       // 圣洞
        WoodRing = 8,       // 木灵
        FireRing = 9,       // 火灵
        WaterRing = 10,     // 水灵
        SoilRing = 11,      // 土灵
        GoldRing = 12,      // 金灵
        WeiKeRing = 13,     // 维克
    }
}
