/*
 * Module 27 codes: C2S runs 0 to 2 and S2C runs 0 to 4. A request and its first reply share a
 * number, for example ENTER and ENTER_ERR are both 1. Only the sweep has both an ERR and an OK
 * code.
 */
namespace HotUpdate.Play
{
    public static class SilverDungeonCMD
    {
        public const int MOD_ID = 27;
        public const int C2S_SILVER_DUNGEON_GET = 0;
        public const int S2C_SILVER_DUNGEON_GET_OK = 0;
        public const int C2S_SILVER_DUNGEON_ENTER = 1;
        public const int S2C_SILVER_DUNGEON_ENTER_ERR = 1;
        public const int C2S_SILVER_DUNGEON_SWEEP = 2;
        public const int S2C_SILVER_DUNGEON_SWEEP_ERR = 2;
        public const int S2C_SILVER_DUNGEON_SWEEP_OK = 3;
        public const int S2C_SILVER_DUNGEON_END = 4;
    }
}
