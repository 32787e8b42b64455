/*
 * Holds hire codes under module id 58, with C2S codes 0 to 6 and S2C codes 0 to 12 numbered apart.
 */
namespace HotUpdate.Play
{
    public static class HireCMD
    {
        public const int MOD_ID = 58;
        /// <summary>
        /// Info get has only an OK reply, S2C 0. After it, each request n replies with S2C 2n−1 for
        /// ERR and 2n for OK, so upgrade (3) gives 5 and 6.
        /// </summary>
        public const int C2S_HIRE_INFO_GET = 0;
        public const int S2C_HIRE_INFO_GET_OK = 0;
        public const int C2S_HIRE_SET = 1;
        public const int S2C_HIRE_SET_ERR = 1;
        public const int S2C_HIRE_SET_OK = 2;
        public const int C2S_HIRE_CANCEL = 2;
        public const int S2C_HIRE_CANCEL_ERR = 3;
        public const int S2C_HIRE_CANCEL_OK = 4;
        public const int C2S_HIRE_UPGRADE = 3;
        public const int S2C_HIRE_UPGRADE_ERR = 5;
        public const int S2C_HIRE_UPGRADE_OK = 6;
        public const int C2S_HIRE_PRIZE_GET = 4;
        public const int S2C_HIRE_PRIZE_GET_ERR = 7;
        public const int S2C_HIRE_PRIZE_GET_OK = 8;
        /// <summary>
        /// The S2C names put GET before ALL and the C2S name does not; the pair for this request is
        /// 9 and 10.
        /// </summary>
        public const int C2S_HIRE_PRIZE_ALL_GET = 5;
        public const int S2C_HIRE_PRIZE_GET_ALL_ERR = 9;
        public const int S2C_HIRE_PRIZE_GET_ALL_OK = 10;
        public const int C2S_HIRE_TREASURE_OPEN = 6;
        public const int S2C_HIRE_TREASURE_OPEN_ERR = 11;
        public const int S2C_HIRE_TREASURE_OPEN_OK = 12;
    }
}
