/*
 * Names the spell requests: fetch, activate or upgrade, reset, cast, and interrupting a cast.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 技能模块的请求号，取自 SpellCMD
    /// </summary>
    public enum SkillClient
    {
        SkillGet = SpellCMD.C2S_SPELL_GET,
        SkillUp = SpellCMD.C2S_SPELL_ACTIVATE_OR_UPGRADE,
        SkillReset = SpellCMD.C2S_SPELL_RESET,
        CastSpell = SpellCMD.C2S_SPELL_CAST,
        SkillStop = SpellCMD.C2S_SPELL_CAST_INTERRUPT,
    }
}
