/*
 * Message codes for module 33. S2C value 0 is a general ERR for the module, so every S2C reply
 * here sits one higher than in modules that start with GET_OK at 0. C2S codes run from 0 to 9 and
 * S2C codes from 0 to 21. Broadcasts, the finished message and scene info have no paired request.
 */
namespace HotUpdate.Play
{
    public static class Arena3v3CMD {
        public const int MOD_ID = 33;

        /// <summary>
        /// The general error shares value 0 with C2S_ARENA_3V3_GET, but the two travel in opposite
        /// directions.
        /// </summary>
        public const int S2C_ARENA_3V3_ERR = 0;
        public const int C2S_ARENA_3V3_GET = 0;
        public const int S2C_ARENA_3V3_GET_OK = 1;
        public const int C2S_ARENA_3V3_PRIZE_FIGHT_GET = 1;
        public const int S2C_ARENA_3V3_PRIZE_FIGHT_GET_ERR = 2;
        public const int S2C_ARENA_3V3_PRIZE_FIGHT_GET_OK = 3;
        public const int C2S_ARENA_3V3_PRIZE_SECTION_GET = 2;
        public const int S2C_ARENA_3V3_PRIZE_SECTION_GET_ERR = 4;
        public const int S2C_ARENA_3V3_PRIZE_SECTION_GET_OK = 5;
        public const int C2S_ARENA_3V3_MATCH = 3;
        public const int S2C_ARENA_3V3_MATCH_ERR = 6;
        public const int S2C_ARENA_3V3_MATCH_OK = 7;
        public const int C2S_ARENA_3V3_MATCH_CANCEL = 4;
        public const int S2C_ARENA_3V3_MATCH_CANCEL_ERR = 8;
        public const int S2C_ARENA_3V3_MATCH_CANCEL_OK = 9;
        public const int S2C_ARENA_3V3_MATCH_SUC_BROADCAST = 10;
        public const int S2C_ARENA_3V3_FINISHED = 11;
        public const int C2S_ARENA_3V3_SEASON_TIME_GET = 5;
        public const int S2C_ARENA_3V3_SEASON_TIME_GET_OK = 12;
        public const int S2C_ARENA_3V3_SEASON_END_BROADCAST = 13;
        public const int S2C_ARENA_3V3_SECTION_PROMOTED_BROADCAST = 14;
        public const int C2S_ARENA_3V3_RANK_INFO_GET = 6;
        public const int S2C_ARENA_3V3_RANK_INFO_GET_OK = 15;
        public const int C2S_ARENA_3V3_LAST_RANK_INFO_GET = 7;
        public const int S2C_ARENA_3V3_LAST_RANK_INFO_GET_OK = 16;
        public const int S2C_ARENA_3V3_SCENE_INFO = 17;
        public const int S2C_ARENA_3V3_KILLED_BROADCAST = 18;
        public const int C2S_ARENA_3V3_VS_INFO_GET = 8;
        public const int S2C_ARENA_3V3_VS_INFO_ERR = 19;
        public const int S2C_ARENA_3V3_VS_INFO_OK = 20;
        /// <summary>
        /// The recommend, season-time and rank requests have only an OK reply. A handler for them
        /// has no per-request ERR to catch.
        /// </summary>
        public const int C2S_ARENA_3V3_RECOMMEND_GET = 9;
        public const int S2C_ARENA_3V3_RECOMMEND_GET_OK = 21;
    }
}
