/*
 * Message codes for module 73: info (OK 0), level upgrade (ERR 1, OK 2), and dungeon enter, which
 * has ERR 3 and an END code 4 but no OK.
 */
namespace HotUpdate.Play
{
    public static class AwakenCMD
    {
        public const int MOD_ID = 73;

        public const int C2S_AWAKEN_INFO_GET = 0;
        public const int S2C_AWAKEN_INFO_GET_OK = 0;
        public const int C2S_AWAKEN_LEVEL_UPGRADE = 1;
        public const int S2C_AWAKEN_LEVEL_UPGRADE_ERR = 1;
        public const int S2C_AWAKEN_LEVEL_UPGRADE_OK = 2;
        public const int C2S_AWAKEN_DUNGEON_ENTER = 2;
        public const int S2C_AWAKEN_DUNGEON_ENTER_ERR = 3;
        public const int S2C_AWAKEN_DUNGEON_END = 4;
    }
}
