/*
 * Message codes for module 72: a request to get info with one OK reply, and a watch-over request
 * with ERR 1 and OK 2.
 */
namespace HotUpdate.Play
{
    public static class AdvertisementCMD
    {
        public const int MOD_ID = 72;

        public const int C2S_ADVERTISEMENT_INFO_GET = 0;
        public const int S2C_ADVERTISEMENT_INFO_GET_OK = 0;
        public const int C2S_ADVERTISEMENT_WATCH_OVER = 1;
        public const int S2C_ADVERTISEMENT_WATCH_OVER_ERR = 1;
        public const int S2C_ADVERTISEMENT_WATCH_OVER_OK = 2;
    }
}
