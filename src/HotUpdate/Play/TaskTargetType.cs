/*
 * Int goal kinds for tasks, each value pinned explicitly. Most names are upper-case, but 59 to 61
 * use mixed case and carry trailing Chinese notes. Renumbering a constant changes which goal every
 * existing number maps to, while renaming one leaves the values as they are.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// Task goal kinds run 0 to 66, then 68; 67 is not used.
    /// </summary>
    public static class TaskTargetType
    {
        /// <summary>
        /// ACTOR_INTO_BATTLE is 0, the value an unset int holds, so 0 cannot mark a missing goal
        /// kind.
        /// </summary>
        public const int ACTOR_INTO_BATTLE = 0;
        public const int ACTOR_SWITCH_COUNT = 1;
        public const int EQUIP_WEAR_COUNT = 2;
        public const int SKILL_RELEASE = 3;
        public const int TRAIN_LEVEL = 4;
        public const int AUTO_MODEL = 5;
        public const int KILL_MONSTER = 6;
        public const int TALENT_TOTAL_LEVEL = 7;
        public const int MAIN_DUNGEON = 8;
        public const int PASS_DUNGEON_COUNT = 9;
        public const int PASS_DUNGEON_LAYER = 10;
        public const int CALL = 11;
        public const int STRENGTHEN_COUNT = 12;
        public const int DAILY_TASK_FINISH_COUNT = 13;
        public const int ILLUSTRATION_UPGRADE_COUNT = 14;
        public const int NVWA_BLESSING_COUNT = 15;
        public const int GOD_BLESSING_COME = 16;
        public const int GOD_BLESSING_SKILL_RELEASE = 17;
        public const int CALL_HISTORY_TIME = 18;
        public const int PET_INTO_BATTLE = 19;
        public const int ACTIVE_SKILL_TOTAL_LEVEL = 20;
        public const int MASTER_SKILL_TOTAL_LEVEL = 21;
        public const int MEDITATION = 22;
        public const int CULTIVATION = 23;
        public const int TRAIN = 24;
        public const int REACH_TARGET_POINT = 25;
        /// <summary>
        /// LOGIN_DAY_COUNT is 26, the same value TaskDailyType.LoginDay carries, so the two compare
        /// equal once the enum is cast to int.
        /// </summary>
        public const int LOGIN_DAY_COUNT = 26;
        public const int ROLE_LEVEL = 27;
        public const int GOD_BLESSING_FIGHT = 28;
        public const int GOD_BLESSING_SKILL_AUTO_RELEASE_SET = 29;
        public const int GOD_BLESSING_SKILL_UPGRADE_COUNT = 30;
        public const int GOD_BLESSING_SKILL_DEITY_PRACTICE_COUNT = 31;
        public const int PRACTICE_TOTLE_LEVEL = 32;
        public const int STEP_AWAKENING_BEAD_REACH_LEVEL = 33;
        public const int REACH_STEP_AWAKENING = 34;
        /// <summary>
        /// GOD_BLESSING_SKILL_RELEASE_COUNT (35) differs from GOD_BLESSING_SKILL_RELEASE (17) only
        /// by its suffix; picking the wrong one still compiles but names a different goal.
        /// </summary>
        public const int GOD_BLESSING_SKILL_RELEASE_COUNT = 35;
        /// <summary>
        /// Guild goals 36 to 43 come in pairs: a DAILY_..._FINISH on the even value and a ..._COUNT
        /// on the odd value after it, for example sign-in at 38 and 39.
        /// </summary>
        public const int GUILD_DAILY_LOTTERY_FINISH = 36;
        public const int GUILD_LOTTERY_COUNT = 37;
        public const int GUILD_DAILY_SIGN_IN_FINISH = 38;
        public const int GUILD_SIGN_IN_COUNT = 39;
        public const int GUILD_DAILY_DONATE_FINISH = 40;
        public const int GUILD_DONATE_COUNT = 41;
        public const int GUILD_DAILY_DRINK_FINISH = 42;
        public const int GUILD_DRINK_COUNT = 43;
        public const int JOIN_GUILD = 44;
        public const int ONE_VS_ONE_COUNT = 45;
        public const int SHOP_BUY_COUNT = 46;
        public const int OPEN_NVWA_BLESSING = 47;
        public const int ACTOR_UPGRADE_COUNT = 48;
        public const int APPOINT_ACTOR_INTO_BATTLE = 49;
        public const int ACTOR_INTO_BATTLE_COUNT = 50;
        public const int MAIN_DUNGEON_REWARD = 51;
        public const int HIRE_ACTOR_COUNT = 52;
        public const int HIRE_GET_PRIZE_COUNT = 53;
        public const int TREASURE_ACTIVE_COUNT = 54;
        public const int TREASURE_TOTAL_LEVEL = 55;
        public const int VIP_LEVEL = 56;
        public const int CONQUER_COUNT = 57;
        public const int DOORMAT_COUNT = 58;
        /// <summary>
        /// 59 to 62: the goals of dungeon tasks (copy tasks) that the dungeon views check.
        /// </summary>
        public const int RequiredSilver = 59;               // 收集银币
        public const int GetCardDungeonEnermyHerd = 60;     // 卡牌山击败一波敌人
        public const int GetCardDungeonGrophyMonster = 61;  // 卡牌山击败守关怪物
        /// <summary>
        /// STAGE_GO is upper-case like the goals after it, though the comment above groups it with
        /// 59 to 61.
        /// </summary>
        public const int STAGE_GO = 62;                     // 前往下一阶段
        public const int ENTER_SAVAGELAND = 63;
        public const int OPEN_SAVAGELAND_POST = 64;
        public const int OPEN_SAVAGELAND_CHAPTER = 65;
        public const int OPEN_SAVAGELAND_CAMPFIRE = 66;
        /// <summary>
        /// 68 is the highest value, so after it the next free value is 69, while 67 below it is
        /// also free.
        /// </summary>
        public const int SAVAGELAND_KILL_BOSS = 68;
    }
}
