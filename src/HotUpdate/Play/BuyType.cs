/*
 * Purchase kinds as int constants 0 to 9 rather than an enum. Values are plain ints, so any int is
 * accepted where they are used.
 */
namespace HotUpdate.Play
{
    public static class BuyType
    {
        public const int CHARGE = 0;
        public const int MONTH_CARD = 1;
        public const int SEASON_PERMIT = 2;
        public const int DIRECT_GIFT = 3;
        public const int PERMIT = 4;
        public const int SHOP_BUY = 5;
        public const int CHARGE_FIRST = 6;
        public const int STORAGE = 7;
        public const int ASSIST = 8;
        public const int DAILYRECHARGE = 9;
    }
}
