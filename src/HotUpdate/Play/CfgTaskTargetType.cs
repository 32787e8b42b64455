/*
 * Gives task target table rows a type code: monster kills share the task target type's code, and
 * dungeon and activity goals use a separate block.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 任务目标类型（任务目标表的 type）。击杀怪物同 TaskTargetType.KILL_MONSTER；
    /// 其余各类副本目标取在 TaskTargetType（0 到 68）之外，从 100 起
    /// </summary>
    public enum CfgTaskTargetType
    {
        KillMonsters = TaskTargetType.KILL_MONSTER,

        DayTypeDungeon = 100,
        RankBattle = 101,
        LimitCopy = 102,
        ActivityCopy = 103,
        advanturousPlot = 104,
        DailyCopy = 105,
        TalentCopy = 106,
        EntrustCopy = 107,
        SerialCopy = 108,
        MultiTeamCopy = 109,
        PetActivityCopy = 110,
        PetCampDungeon = 111, // 暴动巢穴
        RayCopy = 112,
        HomeTreasureSeal = 113,
        HomeTreasureTask = 114,
        KillBossExp = 115,
        KillMonsterExp = 116,
        OutToGetMoney = 117,
        HuntingPet = 118,
        StarTower = 119,
        WorldBoss = 120,
        PublicEvent = 121,
        DevilHand = 122,
        MagicRealm = 123,
        /// <summary>
        /// The values run from 100 to 124 with no gaps, so the next new type would take 125.
        /// </summary>
        RiddleCopy = 124,
    }
}
