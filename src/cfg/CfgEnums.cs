/*
 * Defines config enums for fish categories, condition kinds, drop modes and car-washing steps.
 * Every member carries an explicit number, so values stay fixed whatever the order; only
 * ConditionType and EventWashingOperation define 0, as None.
 */
namespace cfg
{
    /// <summary>
    /// Starts at 1, so a default-initialised value of 0 matches no member.
    /// </summary>
    public enum CategoriesType
    {
        Miscellaneous = 1,
        AfricanFish = 2,
        AsianFish = 3,
        Bass = 4,
        BillFishes = 5,
        Boxfish = 6,
        Carp = 7,
        Catfish = 8,
        Gadiformes = 9,
        Gar = 10,
        Grouper = 11,
        Jack = 12,
        Drum = 13,
        Eel = 14,
        Filefish = 15,
        Flatfish = 16,
        Needlefish = 17,
        Osteoglossiformes = 18,
        Snapper = 19,
        Ray = 20,
        Tuna = 21,
        Shark = 22,
        Salmon = 23,
        Trout = 24,
        Pike = 25,
        Wrasse = 26,
        Porgy = 27,
        Sunfish = 28,
        Squid = 29,
        Perch = 30,
        Sturgeon = 31,
        Seabream = 32,
    }

    /// <summary>
    /// Numbered densely from 0 to 48 with no gaps.
    /// </summary>
    public enum ConditionType
    {
        None = 0,
        GetFishID = 1,
        ConstructionCount = 2,
        ConsumeEnergy = 3,
        GetBoosFish = 4,
        DoRobbery = 5,
        ShareGame = 6,
        DailyTaskCompleted = 7,
        GetFishCount = 8,
        AccountLevel = 9,
        MasteryLevel = 10,
        DoHeist = 11,
        DoBomb = 12,
        CompleteGuide = 13,
        BuyPack = 14,
        WheelTicketLessThan = 15,
        CasinoTokenLessThan = 16,
        MapUnlocked = 17,
        OutOfEnergy = 18,
        LoginDays = 19,
        OpenFishBoxCount = 20,
        CollectFishCardCount = 21,
        ConusumeTicketCount = 22,
        ConsumePokerChipCount = 23,
        ConsumeDiamondCount = 24,
        CompleteChallengeCount = 25,
        UpgradeRodTimes = 26,
        GetBiggerThanHugeFishCount = 27,
        RoleCreateTime = 28,
        GetFishWeight = 29,
        PerfectStrikeCount = 30,
        CashFromFishing = 31,
        CashFromBomb = 32,
        CashFromHeist = 33,
        MaxCashFromFishing = 34,
        MaxCashFromBomb = 35,
        MaxCashFromHeist = 36,
        AllRodLevel = 37,
        AllFishCardLevel = 38,
        RoleCreateTimeLessThan = 39,
        BuildingComplete = 40,
        AccountLevelAfterNoEnergy = 41,
        Complete1v1Count = 42,
        VipLevel = 43,
        PriceLevel = 44,
        FishAquariumExplore = 45,
        BuyPackageCount = 46,
        AdWatchCount = 47,
        ClickFlyFishCount = 48,
    }

    /// <summary>
    /// Probability is 1 and Weight is 2; the enum only names the mode.
    /// </summary>
    public enum DropType
    {
        Probability = 1,
        Weight = 2,
    }

    public enum EventWashingOperation
    {
        None = 0,
        Foaming = 1,
        Washing = 2,
        Installing = 3,
        Removing = 4,
        Cleaning = 5,
        Barnacle = 6,
        Painting = 7,
        /// <summary>
        /// Review jumps to 99, leaving 8 to 98 unnamed.
        /// </summary>
        Review = 99,
    }
}
