/*
 * Gives the rule-description ids shorter names.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 规则说明 id（RuleDescribeId 的另一套名字）
    /// </summary>
    public static class RuleType
    {
        public const int TrainDungeon = RuleDescribeId.TRAIN;
        public const int Talent = RuleDescribeId.TALENT;
        public const int HeroSkill = RuleDescribeId.SKILL_GROW;
        public const int Pet = RuleDescribeId.PET;
        public const int TreasureSystem = RuleDescribeId.TREASURE;
        /// <summary>
        /// Same value as TreasureSystem, so the two cannot both be case labels in one switch.
        /// </summary>
        public const int RuleTreasure = RuleDescribeId.TREASURE;
    }
}
