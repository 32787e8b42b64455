/*
 * Collects the ids of four dungeon modules, one region per module. Each region holds the module's
 * MOD_ID, its request ids, its reply ids and small error codes. Because request and reply ids are
 * separate number spaces, an equal number in the two lists means different messages, so a value
 * only has meaning together with its module and direction. As const fields, all values work as
 * switch case labels.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// Module and message ids of the dungeon modules under the names the dungeon requesters and
    /// responsers use. The ids come from the CMD tables (DungeonCMD, ClimbDungeonCMD,
    /// DiamondDungeonCMD, PokerDungeonCMD); requests and replies are numbered separately.
    /// Error codes follow the dungeon layout the pet dungeon reads: 101 level, 102 times,
    /// 103 cost, 104 max challenges, 105 bag full, 106 no right.
    /// </summary>
    public static class PALCARD_SOCKET
    {
        #region 主线副本
        /// <summary>
        /// Module id that scopes the main dungeon ids below.
        /// </summary>
        public const int DUNGEON_MOD = DungeonCMD.MOD_ID;

        public const int DUNGEON_INDIVIDUAL_ENTER = DungeonCMD.C2S_DUNGEON_INDIVIDUAL_ENTER;
        public const int DUNGEON_LEAVE = DungeonCMD.C2S_LEAVE_DUNGEON;
        public const int DUNGEON_TRIGGER_TOUCH = DungeonCMD.C2S_TRIGGER_TOUCH;
        public const int DUNGEON_NEXT = DungeonCMD.C2S_MAIN_DUNGEON_NEXT;
        public const int DUNGEON_CONTINUE = DungeonCMD.C2S_MAIN_DUNGEON_CONTINUE;
        public const int DUNGEON_DAILY_PRIZE_GET = DungeonCMD.C2S_MAIN_DUNGEON_DAILY_PRIZE_GET;
        public const int DUNGEON_GET = DungeonCMD.C2S_MAIN_DUNGEON_LAST_INFO_GET;
        public const int DUNGEON_PRIZE_INFO_GET = DungeonCMD.C2S_MAIN_DUNGEON_PRIZE_INFO_GET;
        public const int DUNGEON_PRIZE_GET = DungeonCMD.C2S_MAIN_DUNGEON_PRIZE_GET;
        /// <summary>
        /// DUNGEON_FASTKILL_GET sends the SEAKILL request, and DUNGEON_FASTKILL_GET_OK is its
        /// reply.
        /// </summary>
        public const int DUNGEON_FASTKILL_GET = DungeonCMD.C2S_MAIN_DUNGEON_SEAKILL;

        public const int DUNGEON_NEXT_ERR = DungeonCMD.S2C_MAIN_DUNGEON_NEXT_ERR;
        public const int DUNGEON_CONTINUE_ERR = DungeonCMD.S2C_MAIN_DUNGEON_CONTINUE_ERR;
        public const int DUNGEON_DAILY_PRIZE_GET_ERR = DungeonCMD.S2C_MAIN_DUNGEON_DAILY_PRIZE_GET_ERR;
        public const int DUNGEON_DAILY_PRIZE_GET_OK = DungeonCMD.S2C_MAIN_DUNGEON_DAILY_PRIZE_GET_OK;
        public const int DUNGEON_GET_OK = DungeonCMD.S2C_MAIN_DUNGEON_LAST_INFO_GET_OK;
        public const int DUNGEON_FASTKILL_GET_OK = DungeonCMD.S2C_MAIN_DUNGEON_SEAKILL_OK;

        /// <summary>
        /// Error types of the main dungeon enter reply: 1 marks MAP and 2 marks INDIVIDUAL. The
        /// next, continue and daily prize replies reuse 2 for INDIVIDUAL.
        /// </summary>
        public const int DUNGEON_INDIVIDUAL_ENTER_ERRTYPE_MAP = 1;
        public const int DUNGEON_INDIVIDUAL_ENTER_ERRTYPE_INDIVIDUAL = 2;
        public const int DUNGEON_NEXT_ERRTYPE_INDIVIDUAL = 2;
        public const int DUNGEON_CONTINUE_ERRTYPE_INDIVIDUAL = 2;
        public const int DUNGEON_DAILY_PRIZE_GET_INDIVIDUAL = 2;
        #endregion

        #region 失落幻境
        public const int TRIAL_MOD = ClimbDungeonCMD.MOD_ID;

        public const int TRIAL_GET = ClimbDungeonCMD.C2S_CLIMB_DUNGEON_GET;
        public const int TRIAL_ENTER = ClimbDungeonCMD.C2S_CLIMB_DUNGEON_ENTER;
        // ClimbDungeonCMD has no sweep request; it takes the next request number.
        public const int TRIAL_SWEEP = 2;

        public const int TRIAL_GET_OK = ClimbDungeonCMD.S2C_CLIMB_DUNGEON_GET_OK;
        public const int TRIAL_ENTER_ERR = ClimbDungeonCMD.S2C_CLIMB_DUNGEON_ENTER_ERR;
        public const int TRIAL_END = ClimbDungeonCMD.S2C_CLIMB_DUNGEON_END;

        /// <summary>
        /// Trial errors follow the shared 101 to 104 layout, have no 105 or 106, and add 107 to 109
        /// for the team checks (no GS, banned job, banned property).
        /// </summary>
        public const int TRIAL_ERR_LVL = 101;
        public const int TRIAL_ERR_TIMES = 102;
        public const int TRIAL_ERR_MONEY = 103;
        public const int TRIAL_ERR_ERR = 104;
        public const int TRIAL_ERR_TEAM_HAS_NO_GS = 107;
        public const int TRIAL_ERR_TEAM_HAVE_BAN_JOB = 108;
        public const int TRIAL_ERR_TEAM_HAVE_BAN_PROPERTY = 109;
        #endregion

        #region 钻石副本
        public const int DIAMOND_DUNGEON_MOD = DiamondDungeonCMD.MOD_ID;

        public const int DIAMOND_DUNGOEN_GET = DiamondDungeonCMD.C2S_DIAMOND_DUNGEON_GET;
        public const int DIAMOND_DUNGOEN_ENTER = DiamondDungeonCMD.C2S_DIAMOND_DUNGEON_ENTER;
        public const int DIAMOND_DUNGOEN_SWEEP = DiamondDungeonCMD.C2S_DIAMOND_DUNGEON_SWEEP;

        public const int DIAMOND_DUNGOEN_GET_OK = DiamondDungeonCMD.S2C_DIAMOND_DUNGEON_GET_OK;
        public const int DIAMOND_DUNGOEN_GET_ERR = DiamondDungeonCMD.S2C_DIAMOND_DUNGEON_ENTER_ERR;
        public const int DIAMOND_DUNGOEN_SWEEP_ERR = DiamondDungeonCMD.S2C_DIAMOND_DUNGEON_SWEEP_ERR;
        public const int DIAMOND_DUNGOEN_SWEEP_OK = DiamondDungeonCMD.S2C_DIAMOND_DUNGEON_SWEEP_OK;
        public const int DIAMOND_DUNGOEN_END = DiamondDungeonCMD.S2C_DIAMOND_DUNGEON_END;

        /// <summary>
        /// Diamond errors use the full 101 to 106 layout.
        /// </summary>
        public const int DIAMOND_DUNGEON_ERRTYPE_LVL = 101;
        public const int DIAMOND_DUNGEON_ERRTYPE_TIMES = 102;
        public const int DIAMOND_DUNGEON_ERRTYPE_MONEY = 103;
        public const int DIAMOND_DUNGEON_ERRTYPE_ERR = 104;
        public const int DIAMOND_DUNGEON_ERRTYPE_BAG_FULL = 105;
        public const int DIAMOND_DUNGEON_ERRTYPE_AUTH = 106;
        #endregion

        #region 卡牌山
        /// <summary>
        /// The card mountain region lists reply ids only.
        /// </summary>
        public const int CARD_DUNGEON_MOD = PokerDungeonCMD.MOD_ID;

        public const int CARD_DUNGEON_GET_OK = PokerDungeonCMD.S2C_POKER_DUNGEON_GET_OK;
        public const int CARD_DUNGEON_ENTER_ERR = PokerDungeonCMD.S2C_POKER_DUNGEON_ENTER_ERR;
        public const int CARD_DUNGEON_SWEEP_ERR = PokerDungeonCMD.S2C_POKER_DUNGEON_SWEEP_ERR;
        public const int CARD_DUNGEON_SWEEP_OK = PokerDungeonCMD.S2C_POKER_DUNGEON_SWEEP_OK;
        public const int CARD_DUNGEON_REFRESH_BLESS_ERR = PokerDungeonCMD.S2C_POKER_DUNGEON_REFRESH_BLESS_ERR;
        public const int CARD_DUNGEON_REFRESH_BLESS_OK = PokerDungeonCMD.S2C_POKER_DUNGEON_REFRESH_BLESS_OK;
        public const int CARD_DUNGEON_CHOOSE_BLESS_ERR = PokerDungeonCMD.S2C_POKER_DUNGEON_CHOOSE_BLESS_ERR;
        public const int CARD_DUNGEON_CHOOSE_BLESS_OK = PokerDungeonCMD.S2C_POKER_DUNGEON_CHOOSE_BLESS_OK;

        /// <summary>
        /// Card enter errors use 101, 102, 105 and 106 of the layout; 103 and 104 have no card
        /// name.
        /// </summary>
        public const int CARD_DUNGEON_ERRTYPE_LVL = 101;
        public const int CARD_DUNGEON_ERRTYPE_TIMES = 102;
        public const int CARD_DUNGEON_ERRTYPE_BAG_FULL = 105;
        public const int CARD_DUNGEON_ERRTYPE_AUTH = 106;

        /// <summary>
        /// Refresh and choose bless errors each number from 1, so a code of 1 means no times in a
        /// refresh reply but not won in a choose reply. Read the code together with its reply id.
        /// </summary>
        public const int CARD_DUNGEON_REFRESH_ERR_CODE_NO_TIMES = 1;
        public const int CARD_DUNGEON_REFRESH_ERR_CODE_NOT_WIN = 2;
        public const int CARD_DUNGEON_REFRESH_ERR_CODE_NOT_IN_DUNGEON = 3;
        public const int CARD_DUNGEON_REFRESH_ERR_CODE_MONEY_NOT_ENOUGH = 4;

        public const int CARD_DUNGEON_CHOOSE_BLESS_ERR_CODE_NOT_WIN = 1;
        public const int CARD_DUNGEON_CHOOSE_BLESS_ERR_CODE_GOT_BLESS = 2;
        public const int CARD_DUNGEON_CHOOSE_BLESS_ERR_CODE_NOT_IN_DUNGEON = 3;
        public const int CARD_DUNGEON_CHOOSE_BLESS_ERR_CODE_PARAM_ERR = 4;
        #endregion
    }
}
