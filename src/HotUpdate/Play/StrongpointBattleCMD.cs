/*
 * Module 100 codes: C2S requests run 0 to 16 and S2C messages run 0 to 37, each group without
 * gaps. S2C 0 is a module-wide ERR placed before any request, so each reply sits one value higher
 * than it would if GET and its reply shared 0. Most requests take an ERR code and then an OK code
 * at consecutive S2C values. The S2C codes between them that follow no request shift all later
 * replies.
 */
namespace HotUpdate.Play
{
    public static class StrongpointBattleCMD
    {
        public const int MOD_ID = 100;
        public const int S2C_STRONGPOINT_BATTLE_ERR = 0;
        /// <summary>
        /// GET is C2S 0, but its replies are S2C 1 and 2 because S2C 0 is already the module-wide
        /// ERR.
        /// </summary>
        public const int C2S_STRONGPOINT_BATTLE_GET = 0;
        public const int S2C_STRONGPOINT_BATTLE_GET_ERR = 1;
        public const int S2C_STRONGPOINT_BATTLE_GET_OK = 2;
        /// <summary>
        /// SIGN_UP_COUNT has only an OK reply, S2C 3. From here until FIGHT_RESULT, ERR codes are
        /// even and OK codes are odd, for example WALK at 8 and 9.
        /// </summary>
        public const int C2S_STRONGPOINT_BATTLE_SIGN_UP_COUNT = 1;
        public const int S2C_STRONGPOINT_BATTLE_SIGN_UP_COUNT_OK = 3;
        public const int C2S_STRONGPOINT_BATTLE_SIGN_UP = 2;
        public const int S2C_STRONGPOINT_BATTLE_SIGN_UP_ERR = 4;
        public const int S2C_STRONGPOINT_BATTLE_SIGN_UP_OK = 5;
        public const int C2S_STRONGPOINT_BATTLE_TEAM_MEMBER_CHANGE = 3;
        public const int S2C_STRONGPOINT_BATTLE_TEAM_MEMBER_CHANGE_ERR = 6;
        public const int S2C_STRONGPOINT_BATTLE_TEAM_MEMBER_CHANGE_OK = 7;
        public const int C2S_STRONGPOINT_BATTLE_WALK = 4;
        public const int S2C_STRONGPOINT_BATTLE_WALK_ERR = 8;
        public const int S2C_STRONGPOINT_BATTLE_WALK_OK = 9;
        public const int C2S_STRONGPOINT_BATTLE_TEAM_BACK = 5;
        public const int S2C_STRONGPOINT_BATTLE_TEAM_BACK_ERR = 10;
        public const int S2C_STRONGPOINT_BATTLE_TEAM_BACK_OK = 11;
        public const int C2S_STRONGPOINT_BATTLE_FIGHT = 6;
        public const int S2C_STRONGPOINT_BATTLE_FIGHT_ERR = 12;
        public const int S2C_STRONGPOINT_BATTLE_FIGHT_OK = 13;
        public const int C2S_STRONGPOINT_BATTLE_RESIST = 7;
        public const int S2C_STRONGPOINT_BATTLE_RESIST_ERR = 14;
        public const int S2C_STRONGPOINT_BATTLE_RESIST_OK = 15;
        public const int C2S_STRONGPOINT_BATTLE_STRIKE_ATTACK = 8;
        public const int S2C_STRONGPOINT_BATTLE_STRIKE_ATTACK_ERR = 16;
        public const int S2C_STRONGPOINT_BATTLE_STRIKE_ATTACK_OK = 17;
        public const int C2S_STRONGPOINT_BATTLE_REVIVE = 9;
        public const int S2C_STRONGPOINT_BATTLE_REVIVE_ERR = 18;
        public const int S2C_STRONGPOINT_BATTLE_REVIVE_OK = 19;
        /// <summary>
        /// S2C 20 and 21 follow no request, so GUILD_RANK's replies start at 22, still with the ERR
        /// code even and the OK code odd.
        /// </summary>
        public const int S2C_STRONGPOINT_BATTLE_FIGHT_RESULT = 20;
        public const int S2C_STRONGPOINT_BATTLE_ACTOR_HP_CHANGE = 21;
        public const int C2S_STRONGPOINT_BATTLE_GUILD_RANK = 10;
        public const int S2C_STRONGPOINT_BATTLE_GUILD_RANK_ERR = 22;
        public const int S2C_STRONGPOINT_BATTLE_GUILD_RANK_OK = 23;
        /// <summary>
        /// S2C 24 lacks BATTLE in its name and follows no request; it moves the later ERR codes to
        /// odd values, for example HERO_INFO_ERR at 25.
        /// </summary>
        public const int S2C_STRONGPOINT_TEAM_POWER_OK = 24;
        public const int C2S_STRONGPOINT_BATTLE_HERO_INFO = 11;
        public const int S2C_STRONGPOINT_BATTLE_HERO_INFO_ERR = 25;
        public const int S2C_STRONGPOINT_BATTLE_HERO_INFO_OK = 26;
        /// <summary>
        /// ENERGY_RECOVER (C2S 12) has only an ERR reply, 27; S2C 28 follows no request, so
        /// GUILD_INFO's pair is 29 and 30.
        /// </summary>
        public const int C2S_STRONGPOINT_BATTLE_ENERGY_RECOVER = 12;
        public const int S2C_STRONGPOINT_BATTLE_ENERGY_RECOVER_ERR = 27;
        public const int S2C_STRONGPOINT_BATTLE_OCCUPY_UPDATE = 28;
        public const int C2S_STRONGPOINT_BATTLE_GUILD_INFO = 13;
        public const int S2C_STRONGPOINT_BATTLE_GUILD_INFO_ERR = 29;
        public const int S2C_STRONGPOINT_BATTLE_GUILD_INFO_OK = 30;
        public const int C2S_STRONGPOINT_BATTLE_ACTOR_POWER = 14;
        public const int S2C_STRONGPOINT_BATTLE_ACTOR_POWER_ERR = 31;
        public const int S2C_STRONGPOINT_BATTLE_ACTOR_POWER_OK = 32;
        public const int C2S_STRONGPOINT_BATTLE_POINT_TEAM_MAX_POWER = 15;
        public const int S2C_STRONGPOINT_BATTLE_POINT_TEAM_MAX_POWER_ERR = 33;
        public const int S2C_STRONGPOINT_BATTLE_POINT_TEAM_MAX_POWER_OK = 34;
        public const int C2S_STRONGPOINT_BATTLE_HERO_BASE_INFO = 16;
        public const int S2C_STRONGPOINT_BATTLE_HERO_BASE_INFO_ERR = 35;
        public const int S2C_STRONGPOINT_BATTLE_HERO_BASE_INFO_OK = 36;
        /// <summary>
        /// S2C 37 is the last value and follows no request, so a new request would take C2S 17 and
        /// a new S2C code would take 38.
        /// </summary>
        public const int S2C_STRONGPOINT_BATTLE_HERO_LEVEL_GUILD = 37;
    }
}
