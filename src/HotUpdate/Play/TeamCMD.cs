/*
 * Message ids for the team module, whose module number is 9, plus two small data shapes used
 * alongside them. Requests (C2S) and server messages (S2C) are numbered in separate sequences, C2S
 * from 0 to 29 and S2C from 0 to 49, so the same integer means different things depending on
 * direction: 0 is both C2S_TEAM_CREATE and S2C_TEAM_ERR. Most requests are followed in the list by
 * their _ERR and _OK replies, while ids such as MEMBER_ONLINE or LEADER_CALL_BROADCAST have no
 * request of their own. Every value is a const, so it is copied into callers when they compile,
 * and changing one means rebuilding those callers.
 */
using UnityEngine;
using LitJson;

namespace HotUpdate.Play
{
/// <summary>
/// Settings for the one-tap team invite: whether matching is on, plus the two lower bounds minlevel
/// and minzhanli.
/// </summary>
public struct TeamSet //玩家一键邀请小队设置
{
    public bool enableMatch;
    public int minlevel;
    public int minzhanli;
}

/// <summary>
/// Records which entry a recruited player joined through; None (0) is the value an unset field
/// holds.
/// </summary>
public enum TeamRecruitJoinType
{
    None = 0,
    TeamEntrance = 1, //通过小队入口加入的
    ChatEntrance = 2, //通过聊天栏加入的
}

/// <summary>
/// Ids are grouped by feature, with the request first and its reply ids after it: C2S_TEAM_APPLY =
/// 1 pairs with S2C_TEAM_APPLY_ERR = 11.
/// </summary>
public static class TeamCMD
{
    public const int MOD_ID = 9;
    public const int S2C_TEAM_ERR = 0;
    public const int S2C_TEAM_ENTERED = 1;
    public const int S2C_TEAM_LEFT = 2;
    public const int S2C_TEAM_CHANGED = 3;
    public const int S2C_TEAM_MEMBER_ADDED = 4;
    public const int S2C_TEAM_MEMBER_REMOVED = 5;
    public const int S2C_TEAM_MEMBER_ONLINE = 6;
    public const int S2C_TEAM_MEMBER_OFFLINE = 7;
    public const int S2C_TEAM_LEADER_CHANGED = 8;
    public const int S2C_TEAM_SCENE_CHANGED = 9;
    public const int C2S_TEAM_CREATE = 0;
    public const int S2C_TEAM_CREATE_ERR = 10;
    public const int C2S_TEAM_APPLY = 1;
    public const int S2C_TEAM_APPLY_ERR = 11;
    public const int S2C_TEAM_APPLY = 12;
    public const int C2S_TEAM_APPLY_REPLY = 2;
    public const int S2C_TEAM_APPLY_REPLY_ERR = 13;
    public const int C2S_TEAM_INVITE = 3;
    public const int S2C_TEAM_INVITE_ERR = 14;
    public const int S2C_TEAM_INVITE_OK = 15;
    public const int S2C_TEAM_INVITE = 16;
    public const int C2S_TEAM_INVITE_REPLY = 4;
    public const int S2C_TEAM_INVITE_REPLY_ERR = 17;
    public const int C2S_TEAM_MATCH = 5;
    public const int S2C_TEAM_MATCH_ERR = 18;
    public const int S2C_TEAM_MATCH_OK = 19;
    public const int C2S_TEAM_MATCH_CANCEL = 6;
    public const int C2S_TEAM_LEAVE = 7;
    public const int C2S_TEAM_REMOVE_MEMBER = 8;
    public const int C2S_TEAM_LEADER_SWITCH_TO = 9;
    public const int C2S_TEAM_LEADER_APPLY_FOR = 10;
    public const int S2C_TEAM_LEADER_APPLY_FOR = 20;
    /// <summary>
    /// C2S_TEAM_CHANGE_SCENE has no reply id of its own; S2C_TEAM_SCENE_CHANGED (9) is the only
    /// scene-change id in this list.
    /// </summary>
    public const int C2S_TEAM_CHANGE_SCENE = 11;
    public const int C2S_TEAM_READY = 12;
    public const int S2C_TEAM_READY_ERR = 21;
    public const int S2C_TEAM_READY_OK = 22;
    public const int C2S_TEAM_READY_CANCEL = 13;
    public const int S2C_TEAM_READY_CANCELED = 23;
    public const int C2S_TEAM_GET_ALL_APPLICANTS = 14;
    public const int S2C_TEAM_GET_ALL_APPLICANTS_OK = 24;
    public const int C2S_TEAM_GET_SCENE_STATS = 15;
    public const int S2C_TEAM_GET_SCENE_STATS_OK = 25;
    public const int C2S_TEAM_SETTING_GET = 16;
    public const int S2C_TEAM_SETTING_GET_OK = 26;
    public const int C2S_TEAM_SETTING_SET = 17;
    public const int C2S_TEAM_RECRUIT = 18;
    public const int S2C_TEAM_RECRUIT_ERR = 27;
    public const int S2C_TEAM_RECRUIT = 28;
    public const int C2S_TEAM_QUERY = 19;
    public const int S2C_TEAM_QUERY_ERR = 29;
    public const int S2C_TEAM_QUERY_OK = 30;
    public const int C2S_TEAM_MEMBER_SCENE_GET = 20;
    public const int S2C_TEAM_MEMBER_SCENE_GET_OK = 31;
    public const int C2S_TEAM_LEADER_POSITION_GET = 21;
    public const int S2C_TEAM_LEADER_POSITION_GET_ERR = 32;
    public const int S2C_TEAM__LEADER_POSITION_GET_OK = 33;
    public const int C2S_TEAM_TELEPORT_TO_LEADER_POSITION = 22;
    public const int S2C_TEAM_TELEPORT_TO_LEADER_POSITION_ERR = 34;
    public const int S2C_TEAM_TELEPORT_TO_LEADER_POSITION_OK = 35;
    public const int C2S_TEAM_LEADER_CALL = 23;
    public const int S2C_TEAM_LEADER_CALL_BROADCAST = 36;
    public const int S2C_TEAM_MEMBER_SKIN_CHANGED = 37;
    public const int C2S_TEAM_FOLLOW_LEADER = 24;
    public const int S2C_TEAM_FOLLOW_LEADER_ERR = 38;
    public const int S2C_TEAM_FOLLOW_LEADER_BROADCAST = 39;
    public const int S2C_TEAM_LEADER_SCENE_ENTER = 40;
    /// <summary>
    /// Quick matching has three server ids, and 42 (OK) and 43 (SUC) are distinct, so a handler
    /// must treat them as separate messages.
    /// </summary>
    public const int C2S_TEAM_MATCH_QUICK = 25;
    public const int S2C_TEAM_MATCH_QUICK_ERR = 41;
    public const int S2C_TEAM_MATCH_QUICK_OK = 42;
    public const int S2C_TEAM_MATCH_QUICK_SUC = 43;
    public const int C2S_TEAM_MATCH_QUICK_CANCEL = 26;
    public const int S2C_TEAM_MATCH_QUICK_CANCEL_BROADCAST = 44;
    public const int C2S_TEAM_FREE_HELP_SET = 27;
    public const int S2C_TEAM_FREE_HELP_SET_ERR = 45;
    public const int S2C_TEAM_FREE_HELP_SET_OK = 46;
    public const int C2S_TEAM_PRIVATE_SET = 28;
    public const int S2C_TEAM_PRIVATE_SET_ERR = 47;
    public const int S2C_TEAM_PRIVATE_SET_OK = 48;
    public const int C2S_TEAM_INFO = 29;
    public const int S2C_TEAM_INFO_OK = 49;
}
}
