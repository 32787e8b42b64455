/*
 * Enum of MVP categories: 0 for unknown, then attack, damage taken and healing as 1 to 3.
 */
namespace HotUpdate.Play
{
    public enum MVPType
    {
        Unknow = 0,
        Attack = 1,
        TakeDamage = 2,
        Heal = 3,
    }
}
