/*
 * Lets the character overview key its dungeon rows by enum while each value stays a map type, so a
 * cast to int reaches the dungeon data.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 角色总览里各副本行对应的副本（值是副本数据的键，即地图类型）
    /// </summary>
    public enum DungeonTypeEnum
    {
        MATERIAL_GOLD = DungeonMapType.XiYou,       // 金币
        MATERIAL_JEWEL = DungeonMapType.NanYou,     // 钻石
        MATERIAL_HOLY_CAVE = DungeonMapType.Rune,   // 符印
        MATERIAL_EQUIP = DungeonMapType.XiKe,       // 法术（技能书）
        MORRIS_TOWER = DungeonMapType.Climb,        // 爬塔
        WEIKE_RING = DungeonMapType.GodForce,       // 戒指
        MATERIAL_BOSS = DungeonMapType.OthersBoss,
    }
}
