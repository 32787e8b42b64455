namespace HotUpdate.Play
{
    /// <summary>
    /// 图鉴各页签的功能 id（SystemId 的另一套名字）
    /// </summary>
    public enum SystemOpenIdTable
    {
        /// <summary>
        /// 伙伴（角色）图鉴
        /// </summary>
        HuoBan_Illustration = SystemId.ACTOR_ILLUSTRATION,
        /// <summary>
        /// 武备（装备）图鉴
        /// </summary>
        WuBei_Illustration = SystemId.EQUIP_ILLUSTRATION,
        /// <summary>
        /// 协伴（宠物）图鉴
        /// </summary>
        XieBan_Illustration = SystemId.PET_ILLUSTRATION,
        /// <summary>
        /// 法宝图鉴
        /// </summary>
        FaBao_Illustration = SystemId.MAGIC_WEAPON_ILLUSTRATION,
    }
}
