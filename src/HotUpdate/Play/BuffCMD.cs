/*
 * Module 12 declares only S2C buff notices, numbered 0 to 2, with no request codes.
 */
namespace HotUpdate.Play
{
    public static class BuffCMD
    {
        public const int MOD_ID = 12;

        public const int S2C_BUFF_ADDED = 0;
        public const int S2C_BUFF_REMOVED = 1;
        public const int S2C_BUFF_TIME_CHANGED = 2;

    }
}
