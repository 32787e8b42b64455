/*
 * Message codes for module 28. As in the 3v3 module, S2C 0 is a general ERR, and C2S codes run
 * from 0 to 4 while S2C codes run from 0 to 9.
 */
namespace HotUpdate.Play
{
    public static class ArenaCMD
    {
        public const int MOD_ID = 28;

        public const int S2C_ARENA_ERR = 0;
        public const int C2S_ARENA_GET = 0;
        public const int S2C_ARENA_GET_OK = 1;
        public const int C2S_ARENA_MATCH_REFRESH = 1;
        public const int S2C_ARENA_MATCH_REFRESH_ERR = 2;
        public const int S2C_ARENA_MATCH_REFRESH_SUC = 3;
        public const int C2S_ARENA_BUY_CHALLENGE_COUNT = 2;
        public const int S2C_ARENA_BUY_CHALLENGE_COUNT_ERR = 4;
        public const int S2C_ARENA_BUY_CHALLENGE_COUNT_OK = 5;
        /// <summary>
        /// Entering the dungeon has an ERR reply and a FINISHED code but no OK reply.
        /// </summary>
        public const int C2S_ARENA_DUNGEON_ENTER = 3;
        public const int S2C_ARENA_DUNGEON_ENTER_ERR = 6;
        public const int S2C_ARENA_FINISHED = 7;
        public const int C2S_ARENA_BATTLE_RECORD = 4;
        public const int S2C_ARENA_BATTLE_RECORD_OK = 8;
        public const int S2C_ARENA_FIGHT_TIME = 9;
    }
}
