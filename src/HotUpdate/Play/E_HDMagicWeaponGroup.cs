/*
 * Info shares its value with InfoSingle, and Fetter with FetterSingle, so a single item's dot and
 * its tab's dot fall under the same first key, and neither pair can appear as separate switch
 * cases.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 法宝红点编号的第一个键：法宝界面三个页签的系统编号（MagicWeaponMainWindow 按页签的系统编号挂红点）；
    /// 单个法宝、单组羁绊的红点挂在所在页签下
    /// </summary>
    public enum E_HDMagicWeaponGroup
    {
        Info = SystemId.MAGIC_WEAPON_BAG,
        InfoSingle = SystemId.MAGIC_WEAPON_BAG,
        Presentation = SystemId.MAGIC_WEAPON_ILLUSTRATION,
        Fetter = SystemId.MAGIC_WEAPON_FETTER,
        FetterSingle = SystemId.MAGIC_WEAPON_FETTER,
    }
}
