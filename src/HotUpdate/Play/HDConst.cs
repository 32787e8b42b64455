/*
 * Enum form of the weapon spirit red dot ids, usable as switch labels.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 红点编号：背包里的武魂。武魂详情按武魂的系统编号（SystemId.WEAPON_SPIRIT）。
    /// </summary>
    public enum HDConst
    {
        HD_BagWeaponSpirit = 3201,
        HD_BagWeaponSpiritDetail = SystemId.WEAPON_SPIRIT,
    }
}
