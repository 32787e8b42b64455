namespace GameCore
{
    /// <summary>
    /// PackType values of the TriggerPackManager table that choose a trigger pack's popup: map
    /// packs, the beginner offer, the daily pack and the ad pack (types 2 and 4 are compared by
    /// number where they are used).
    /// </summary>
    public static class ShopConstEnum
    {
        public const int MapPack = 1;
        public const int BeginnerRewardNoticeA = 3;
        public const int AdsPack = 5;
        public const int DailyPack = 6;
    }
}
