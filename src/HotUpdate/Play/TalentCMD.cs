/*
 * Module 50 codes: C2S runs 0 to 2 and S2C runs 0 to 5. After the shared 0 for GET, upgrade and
 * reset each take an ERR code and then an OK code, and S2C 5 follows no request.
 */
namespace HotUpdate.Play
{
    public static class TalentCMD
    {
        public const int MOD_ID = 50;
        public const int C2S_TALENT_GET_ALL = 0;
        public const int S2C_TALENT_GET_ALL_OK = 0;
        public const int C2S_TALENT_UPGRADE = 1;
        public const int S2C_TALENT_UPGRADE_ERR = 1;
        public const int S2C_TALENT_UPGRADE_OK = 2;
        public const int C2S_TALENT_RESET = 2;
        public const int S2C_TALENT_RESET_ERR = 3;
        public const int S2C_TALENT_RESET_OK = 4;
        public const int S2C_TALENT_POINT_CHANGE_BROADCAST = 5;
    }
}
