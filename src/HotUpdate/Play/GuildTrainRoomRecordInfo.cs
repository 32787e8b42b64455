/*
 * One day's guild practice record: the attached player profile, the damage and the stage level. A
 * new record starts at zero damage and level 1 until SetPracticeHurtRecord fills it.
 */
namespace HotUpdate.Play
{
    using Proto;

    public class GuildTrainRoomRecordInfo
    {
        public int Day { get; set; }

        public HeroId heroId { get; set; }

        public string name { get; set; }

        public int race { get; set; }

        public int Level { get; set; }

        public int frameID { get; set; }

        public int headPhotoID { get; set; }

        public int wearTitle { get; set; }

        public int vipLevel { get; set; }

        public int mainDungeonLayer { get; set; }

        public int mainDungeonWave { get; set; }
        public int TitleId { get; set; }
        public BigInt Hurt { get; set; }

        public GuildTrainRoomRecordInfo(int day)
        {
            Day = day;
            Hurt = new BigInt(0);
            Level = 1;
        }
    }
}
