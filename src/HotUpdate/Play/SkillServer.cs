/*
 * Names spell replies and pushes; casting has its own error id, SkillErr is the only other error,
 * and the point, cooldown, anger and upgrade-broadcast ids have no matching request in
 * SkillClient.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 技能模块的回复号，取自 SpellCMD
    /// </summary>
    public enum SkillServer
    {
        SkillErr = SpellCMD.S2C_SPELL_ERR,
        SkillGetOk = SpellCMD.S2C_SPELL_GET_OK,
        SkillPointChange = SpellCMD.S2C_SPELL_POINT_CHANGED,
        SkillUpOK = SpellCMD.S2C_SPELL_ACTIVATE_OR_UPGRADE_OK,
        SkillResetOK = SpellCMD.S2C_SPELL_RESET_OK,
        CastSpellErr = SpellCMD.S2C_SPELL_CAST_ERR,
        CastSpellOK = SpellCMD.S2C_SPELL_CAST_OK,
        CastSpellInterrupt = SpellCMD.S2C_SPELL_CAST_INTERRUPTED,
        SkillCDRefreshed = SpellCMD.S2C_SPELL_CD_REFRESHED,
        SkillAngryChanged = SpellCMD.S2C_ANGRY_CHANGED,
        SkillUpgradeBroadcast = SpellCMD.S2C_SPELL_UPGRADE_BROADCAST,
    }
}
