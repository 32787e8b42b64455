/*
 * Gives monster AI statuses other names; the pairs differ as written, for example BE_BORN is
 * PATROL and CHASE is ATTACK, so match on values, not on what the names suggest.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 怪物（及宠物、神护）AI 状态（MonsterAIStatus 的另一套名字）：出生/漫游时带视野，追击和被攻击（转向）时带目标，
    /// 警示倒计时后转向目标播放预警
    /// </summary>
    public static class StatusTypes
    {
        public const int IDLE = MonsterAIStatus.NONE;
        public const int BE_BORN = MonsterAIStatus.PATROL;
        public const int CHASE = MonsterAIStatus.ATTACK;
        public const int BE_ATKED = MonsterAIStatus.ROTATE;
        public const int COUNTDOWN = MonsterAIStatus.WARNING;
    }
}
