/*
 * Gives the TaskTargetType goal ids the names the task code switches on. Every field copies
 * exactly one TaskTargetType constant, and as a const it is fixed at compile time and usable as a
 * case label. A new goal kind needs a line here pointing at its TaskTargetType entry before the
 * task code can name it. Where a name here differs from its TaskTargetType name, the
 * TaskTargetType name on the right decides what the value means.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// Task goal kinds under the names TaskModule uses; the numbers are TaskTargetType's.
    /// </summary>
    public static class MainTaskType
    {
        /// <summary>
        /// Fight takes ACTOR_INTO_BATTLE. The counted and appointed forms of going into battle have
        /// their own names further down.
        /// </summary>
        public const int Fight = TaskTargetType.ACTOR_INTO_BATTLE;
        /// <summary>
        /// DailoguePlot holds ACTOR_SWITCH_COUNT's number, so it matches goals of that kind.
        /// </summary>
        public const int DailoguePlot = TaskTargetType.ACTOR_SWITCH_COUNT;
        public const int EquipWear = TaskTargetType.EQUIP_WEAR_COUNT;
        public const int SkillRelease = TaskTargetType.SKILL_RELEASE;
        public const int TrainLevel = TaskTargetType.TRAIN_LEVEL;
        /// <summary>
        /// TrusteeshipSet matches the AUTO_MODEL goal kind.
        /// </summary>
        public const int TrusteeshipSet = TaskTargetType.AUTO_MODEL;
        public const int KillMonster = TaskTargetType.KILL_MONSTER;
        public const int TalentTotalLevel = TaskTargetType.TALENT_TOTAL_LEVEL;
        public const int MainDungeon = TaskTargetType.MAIN_DUNGEON;
        public const int PassDungeonCount = TaskTargetType.PASS_DUNGEON_COUNT;
        public const int PassDungeonLayer = TaskTargetType.PASS_DUNGEON_LAYER;
        public const int Call = TaskTargetType.CALL;
        public const int StrengthenCount = TaskTargetType.STRENGTHEN_COUNT;
        public const int DailyTaskFinishCount = TaskTargetType.DAILY_TASK_FINISH_COUNT;
        public const int IllustrationUpgradeCount = TaskTargetType.ILLUSTRATION_UPGRADE_COUNT;
        public const int NvwaBlessingCount = TaskTargetType.NVWA_BLESSING_COUNT;
        public const int GodBlessingCome = TaskTargetType.GOD_BLESSING_COME;
        public const int GodBlessingSkillRelease = TaskTargetType.GOD_BLESSING_SKILL_RELEASE;
        public const int CallHistoryTime = TaskTargetType.CALL_HISTORY_TIME;
        public const int PetIntoBattle = TaskTargetType.PET_INTO_BATTLE;
        public const int ActiveSkilTotalLevel = TaskTargetType.ACTIVE_SKILL_TOTAL_LEVEL;
        public const int MasterSkillTotalLevel = TaskTargetType.MASTER_SKILL_TOTAL_LEVEL;
        public const int Meditation = TaskTargetType.MEDITATION;
        public const int Cultivation = TaskTargetType.CULTIVATION;
        public const int Train = TaskTargetType.TRAIN;
        public const int ReachTargetPoint = TaskTargetType.REACH_TARGET_POINT;
        public const int LoginDayCount = TaskTargetType.LOGIN_DAY_COUNT;
        public const int RoleLevel = TaskTargetType.ROLE_LEVEL;
        public const int GodBlessingFight = TaskTargetType.GOD_BLESSING_FIGHT;
        public const int GodBlessingSkillAutoReleaseSet = TaskTargetType.GOD_BLESSING_SKILL_AUTO_RELEASE_SET;
        public const int GodBlessingSkillUpgradeCount = TaskTargetType.GOD_BLESSING_SKILL_UPGRADE_COUNT;
        public const int GodBlessingSkillDeityPracticeCount = TaskTargetType.GOD_BLESSING_SKILL_DEITY_PRACTICE_COUNT;
        /// <summary>
        /// PracticeTotleLevel takes PRACTICE_TOTLE_LEVEL as spelled in TaskTargetType.
        /// </summary>
        public const int PracticeTotleLevel = TaskTargetType.PRACTICE_TOTLE_LEVEL;
        public const int StepAwakeningBeadReachLevel = TaskTargetType.STEP_AWAKENING_BEAD_REACH_LEVEL;
        /// <summary>
        /// StepAwakening maps to REACH_STEP_AWAKENING, a separate kind from the bead level goal
        /// above it.
        /// </summary>
        public const int StepAwakening = TaskTargetType.REACH_STEP_AWAKENING;
        public const int GodBlessingSkillReleaseCount = TaskTargetType.GOD_BLESSING_SKILL_RELEASE_COUNT;
        /// <summary>
        /// Guild goals come in pairs, a daily finish kind and a running count kind, for lottery,
        /// sign-in, donate and drink.
        /// </summary>
        public const int GuildDailyLotteryFinish = TaskTargetType.GUILD_DAILY_LOTTERY_FINISH;
        public const int GuildLotteryCount = TaskTargetType.GUILD_LOTTERY_COUNT;
        public const int GuildDailySignInFinish = TaskTargetType.GUILD_DAILY_SIGN_IN_FINISH;
        public const int GuildSignInCount = TaskTargetType.GUILD_SIGN_IN_COUNT;
        public const int GuildDailyDonateFinish = TaskTargetType.GUILD_DAILY_DONATE_FINISH;
        public const int GuildDonateCount = TaskTargetType.GUILD_DONATE_COUNT;
        public const int GuildDailyDrinkFinish = TaskTargetType.GUILD_DAILY_DRINK_FINISH;
        public const int GuildDrinkCount = TaskTargetType.GUILD_DRINK_COUNT;
        public const int JoinGuild = TaskTargetType.JOIN_GUILD;
        public const int OneVsOneCount = TaskTargetType.ONE_VS_ONE_COUNT;
        public const int ShopBuyCount = TaskTargetType.SHOP_BUY_COUNT;
        public const int OpenNvWaBlessing = TaskTargetType.OPEN_NVWA_BLESSING;
        public const int ActorUpgradeCount = TaskTargetType.ACTOR_UPGRADE_COUNT;
        public const int AppointActorIntoBattle = TaskTargetType.APPOINT_ACTOR_INTO_BATTLE;
        public const int ActorIntoBattleCount = TaskTargetType.ACTOR_INTO_BATTLE_COUNT;
        /// <summary>
        /// MainDungeonReward is the MAIN_DUNGEON_REWARD kind, separate from MainDungeon above.
        /// </summary>
        public const int MainDungeonReward = TaskTargetType.MAIN_DUNGEON_REWARD;
        /// <summary>
        /// Names from here on carry a Main prefix that their TaskTargetType ids do not have.
        /// </summary>
        public const int MainHireActorCount = TaskTargetType.HIRE_ACTOR_COUNT;
        public const int MainHireGetPrizeCount = TaskTargetType.HIRE_GET_PRIZE_COUNT;
        public const int MainTreasureActiveCount = TaskTargetType.TREASURE_ACTIVE_COUNT;
        public const int MainTreasureTotalLevel = TaskTargetType.TREASURE_TOTAL_LEVEL;
        public const int MainVipLevel = TaskTargetType.VIP_LEVEL;
        public const int MainConquerCount = TaskTargetType.CONQUER_COUNT;
        public const int MainDoormatCount = TaskTargetType.DOORMAT_COUNT;
    }
}
