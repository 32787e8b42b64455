namespace HotUpdate.Play
{
    /// <summary>
    /// 装备类型（装备表的 type）；装备格 1、2 是戒指，3 头盔，4 衣服，5 项链
    /// </summary>
    public enum EquipType
    {
        Weapon = 1,
        Ring = 2,
        Necklace = 5,
        Helmet = 3,
        Armor = 4,
    }
}
