/*
 * Dungeon card categories in groups: 0 is kong, element types 1 to 5, ranges 6 to 8, Other at 9,
 * weapons 10 to 13, and archer and magic at 14 and 15.
 */
namespace HotUpdate.Play
{
    public enum CardDungeonType
    {
        //金木水火土
        kong = 0,
        Gold = 1,
        Wood = 2,
        Soil = 3,
        Water = 4,
        Fire = 5,
        //近中远
        Nearly = 6,
        Middle = 7,
        Far = 8,
        Other = 9,
        // 刀枪剑戟
        Stick = 10,
        Knife = 11,
        Gun = 12,
        Wu=13,
        // 弓箭 法术
        Archer = 14,
        Magic = 15,
    }
}
