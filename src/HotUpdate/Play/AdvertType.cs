/*
 * Advert placements as an enum with explicit consecutive values 0 to 18. A new member appended as
 * 19 leaves the existing values unchanged.
 */
namespace HotUpdate.Play
{
    public enum AdvertType
    {
        FreeGif = 0,
        Cultivate = 1,
        NvSheng = 2,
        GoldBound = 3,
        DiamondDungeon = 4,
        SilverDungeon = 5,
        SpellDungeon = 6,
        NecklaceDungeon = 7,
        RuneDungeon = 8,
        WuxingDungeon = 9,
        Call = 10,
        Shop = 11,
        Arena = 12,
        Meditation = 13,
        Mysterious = 14,
        PetDungeon = 15,
        GuildPractice = 16,
        OfflineReward = 17,
        DailyTask = 18,
    }
}
