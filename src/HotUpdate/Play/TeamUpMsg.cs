/*
 * Groups the team-up ids in two nested enums: TeamUp holds the replies, and EnumTeamUp holds both
 * the requests and the error codes an error reply carries. Most requests pair with an _ERR and an
 * _OK reply of the same stem, while DUNGEON_ENTER and CHATCHANNEL_INVIT have only an error reply
 * here.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 组队副本（模块 96）的协议号和错误码；协议号取自 TeamUpCMD
    /// </summary>
    public static class TeamUpMsg
    {
        /// <summary>
        /// 服务器回复
        /// </summary>
        public enum TeamUp
        {
            /// <summary>
            /// A general error reply next to the request-specific ones; GET has no error reply of
            /// its own.
            /// </summary>
            ERR = TeamUpCMD.S2C_TEAM_UP_ERR,
            GET_OK = TeamUpCMD.S2C_TEAM_UP_GET_OK,
            MEMBER_RECOMMEND_LIST_ERR = TeamUpCMD.S2C_TEAM_UP_MEMBER_RECOMMEND_LIST_ERR,
            MEMBER_RECOMMEND_LIST_OK = TeamUpCMD.S2C_TEAM_UP_MEMBER_RECOMMEND_LIST_OK,
            DUNGEON_ENTER_ERR = TeamUpCMD.S2C_TEAM_UP_DUNGEON_ENTER_ERR,
            /// <summary>
            /// The dungeon settlement reply; DUNGEON_ENTER itself has only an error reply.
            /// </summary>
            DUNGEON_SETTLE = TeamUpCMD.S2C_TEAM_UP_DUNGEON_SETTLE,
            CHATCHANNEL_INVIT_ERR = TeamUpCMD.S2C_TEAM_UP_CHAT_CHANNEL_INVITE_ERR,
            LEADER_CHOOSE_LAYER_ERR = TeamUpCMD.S2C_TEAM_UP_LEADER_CHOOSE_LAYER_ERR,
            LEADER_CHOOSE_LAYER_OK = TeamUpCMD.S2C_TEAM_UP_LEADER_CHOOSE_LAYER_OK,
            TEAM_LIST_ERR = TeamUpCMD.S2C_TEAM_UP_TEAM_LIST_ERR,
            TEAM_LIST_OK = TeamUpCMD.S2C_TEAM_UP_TEAM_LIST_OK,
            AUTO_FIGHT_SET_ERR = TeamUpCMD.S2C_TEAM_UP_AUTO_FIGHT_SET_ERR,
            AUTO_FIGHT_SET_OK = TeamUpCMD.S2C_TEAM_UP_AUTO_FIGHT_SET_OK,
            DUNGEON_SWEEP_ERR = TeamUpCMD.S2C_TEAM_UP_DUNGEON_SWEEP_ERR,
            DUNGEON_SWEEP_OK = TeamUpCMD.S2C_TEAM_UP_DUNGEON_SWEEP_OK,
        }

        /// <summary>
        /// 客户端请求，以及各错误回复带的错误码（错误码从 1 起，互不相同）
        /// </summary>
        public enum EnumTeamUp
        {
            GET = TeamUpCMD.C2S_TEAM_UP_GET,
            MEMBER_RECOMMEND_LIST_GET = TeamUpCMD.C2S_TEAM_UP_MEMBER_RECOMMEND_LIST,
            DUNGEON_ENTER = TeamUpCMD.C2S_TEAM_UP_DUNGEON_ENTER,
            CHATCHANNEL_INVIT = TeamUpCMD.C2S_TEAM_UP_CHAT_CHANNEL_INVITE,
            LEADER_CHOOSE_LAYER = TeamUpCMD.C2S_TEAM_UP_LEADER_CHOOSE_LAYER,
            TEAM_LIST = TeamUpCMD.C2S_TEAM_UP_TEAM_LIST,
            AUTO_FIGHT_SET = TeamUpCMD.C2S_TEAM_UP_AUTO_FIGHT_SET,
            DUNGEON_SWEEP = TeamUpCMD.C2S_TEAM_UP_DUNGEON_SWEEP,

            /// <summary>
            /// Error codes are fixed numbers in the same enum as the request ids, so a value's kind
            /// comes from where it is read, not from the enum; the numbers must stay as the replies
            /// send them.
            /// </summary>
            NO_SCENE = 1,
            MATCH_ROBOT = 2,
            IRREGULAR = 3,
            LEVEL_INSUFFICIENT = 4,
            IN_SCENE = 5,
            TASK_NO_COMPLETE = 6,
            VIT_INSUFFICIENT = 7,
            HISTORY_SCENIC = 8,
            HISTORY_SCENIC_FORBIDEN = 9,
            LAST_LAYER_UNPASS = 10,
            ENTER_FORBIDEN_LIMIT = 11,
            ESCORT_ING = 12,
            NO_TARGET_SCENE = 13,
            ARENA_1V1_MATCH_ING = 14,
            IN_TEAM_OTHERS = 15,
            ITEM_NO_ENOUGH = 16,
            ARENA_3V3_TEAM_MATCH_ING = 17,
            NOT_GROUP = 18,
            REACH_LIMIT = 19,
            MATCH_ING = 20,
            CHANGE_SCENE = 21,
            NOT_IN_TEAM = 22,
            NOT_CAPTAIN = 23,
            SCENE_ILLEGAL = 24,
            CONDITION_INSUFFICIENT = 25,
            NO_OPEN = 26,
            INVALID_PHASE = 27,
            FIGHT_ING = 28,
        }
    }
}
