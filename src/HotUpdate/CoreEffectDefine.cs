/// 核心特效ID定义
/// </summary>
namespace HotUpdate
{
    /// <summary>
    /// Fixed integer ids for core effects, shared as constants.
    /// </summary>
    public static class CoreEffectDefine
    {
        public const int EFFECT_UNIT_SKILL_HEAD = 3000001;  //技能头顶特效
    }
}
