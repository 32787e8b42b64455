/*
 * Message ids for the team-up dungeon module, whose module number is 96. A single S2C_TEAM_UP_ERR
 * = 0 comes before the sequences; requests then run from 0 to 7 and server ids from 1 to 14, and
 * each request is followed by its _ERR and _OK ids.
 */
using UnityEngine;
using LitJson;

namespace HotUpdate.Play
{
public static class TeamUpCMD
{
    public const int MOD_ID = 96;
    public const int S2C_TEAM_UP_ERR = 0;
    public const int C2S_TEAM_UP_GET = 0;
    public const int S2C_TEAM_UP_GET_OK = 1;
    public const int C2S_TEAM_UP_MEMBER_RECOMMEND_LIST = 1;
    public const int S2C_TEAM_UP_MEMBER_RECOMMEND_LIST_ERR = 2;
    public const int S2C_TEAM_UP_MEMBER_RECOMMEND_LIST_OK = 3;
    public const int C2S_TEAM_UP_DUNGEON_ENTER = 2;
    public const int S2C_TEAM_UP_DUNGEON_ENTER_ERR = 4;
    /// <summary>
    /// S2C_TEAM_UP_DUNGEON_SETTLE (5) has no matching request id, and C2S_TEAM_UP_DUNGEON_ENTER has
    /// only an error reply.
    /// </summary>
    public const int S2C_TEAM_UP_DUNGEON_SETTLE = 5;
    public const int C2S_TEAM_UP_CHAT_CHANNEL_INVITE = 3;
    public const int S2C_TEAM_UP_CHAT_CHANNEL_INVITE_ERR = 6;
    public const int C2S_TEAM_UP_LEADER_CHOOSE_LAYER = 4;
    public const int S2C_TEAM_UP_LEADER_CHOOSE_LAYER_ERR = 7;
    public const int S2C_TEAM_UP_LEADER_CHOOSE_LAYER_OK = 8;
    public const int C2S_TEAM_UP_TEAM_LIST = 5;
    public const int S2C_TEAM_UP_TEAM_LIST_ERR = 9;
    public const int S2C_TEAM_UP_TEAM_LIST_OK = 10;
    public const int C2S_TEAM_UP_AUTO_FIGHT_SET = 6;
    public const int S2C_TEAM_UP_AUTO_FIGHT_SET_ERR = 11;
    public const int S2C_TEAM_UP_AUTO_FIGHT_SET_OK = 12;
    public const int C2S_TEAM_UP_DUNGEON_SWEEP = 7;
    public const int S2C_TEAM_UP_DUNGEON_SWEEP_ERR = 13;
    public const int S2C_TEAM_UP_DUNGEON_SWEEP_OK = 14;
}
}
