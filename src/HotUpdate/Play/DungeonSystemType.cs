/*
 * Gives the climb and card dungeon map types an enum form.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 副本系统的数据键（地图类型）
    /// </summary>
    public enum DungeonSystemType
    {
        ClimbDungeon = DungeonMapType.Climb,
        Card = DungeonMapType.Card,
    }
}
