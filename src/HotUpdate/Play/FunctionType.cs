/*
 * Rune holds a system id while the others hold activity types, so each value compares only within
 * its own kind.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 功能：符文按系统编号（值同 SystemId）；限时活动按活动类型（值同 ActivelimitDB.type，ActivityUtils.OpenActivity 按它区分）
    /// </summary>
    public enum FunctionType
    {
        Rune = SystemId.RUNE,
        GODS_WAR = (int)ActivityEnum.GodsFight,
        STRONGHOLD = 12,
        HIGHARENA = (int)ActivityEnum.Arena3V3,
    }
}
