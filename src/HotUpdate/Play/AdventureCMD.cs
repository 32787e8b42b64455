/*
 * Message codes for module 84: two requests, and S2C replies 0 to 3. DUNGEON_END is sent with no
 * matching request.
 */
namespace HotUpdate.Play
{
    public static class AdventureCMD
    {
        public const int MOD_ID = 84;

        public const int C2S_ADVENTURE_GET = 0;
        public const int S2C_ADVENTURE_GET_OK = 0;
        public const int C2S_ADVENTURE_START = 1;
        public const int S2C_ADVENTURE_START_ERR = 1;
        public const int S2C_ADVENTURE_START_OK = 2;
        public const int S2C_ADVENTURE_DUNGEON_END = 3;
    }
}
