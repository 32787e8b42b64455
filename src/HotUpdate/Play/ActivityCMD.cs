/*
 * Message codes for module 18. Only three server push codes are declared, numbered 0 to 2.
 */
namespace HotUpdate.Play
{
    public static class ActivityCMD
    {
        public const int MOD_ID = 18;

        public const int S2C_LIMIT_ACTIVITY_STATUS_PUSH = 0;
        public const int S2C_LIMIT_ACTIVITY_SIGN_UP_STATUS_PUSH = 1;
        public const int S2C_LIMIT_ACTIVITY_NOTICE_PUSH = 2;
    }
}
