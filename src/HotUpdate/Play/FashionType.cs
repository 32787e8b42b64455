/*
 * Gives the eight fashion slot codes names, numbered from one with weapon first and shoes last.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 时装部位（时装表的 type）
    /// </summary>
    public enum FashionType
    {
        Weapon = 1,
        Helmet = 2,
        Armor = 3,
        Ornament = 4,
        Bracer = 5,
        Belt = 6,
        Trousers = 7,
        Shoes = 8,
    }
}
