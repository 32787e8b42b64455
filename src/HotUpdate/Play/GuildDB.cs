/*
 * Holds one row of guild settings, mostly ints plus three strings. Read fills them from a ByteBuf
 * in declared order and returns id.
 */
namespace HotUpdate.Play
{
    public class GuildDB : IDB
    {
        public int id { get; set; }
        public int impeachable1 { get; set; }
        public int impeachable2 { get; set; }
        public int impeachDelay { get; set; }
        public int rollCount { get; set; }
        public string contributeValue { get; set; }
        public int CREATE_COST_gold_bound { get; set; }
        public int dailyDrink { get; set; }
        public int drinkRandomCount { get; set; }
        public string qualityEffect { get; set; }
        public string nameLimit { get; set; }
        public int enterCD { get; set; }

        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            impeachable1 = buf.ReadInt();
            impeachable2 = buf.ReadInt();
            impeachDelay = buf.ReadInt();
            rollCount = buf.ReadInt();
            // contributeValue, qualityEffect and nameLimit stay as raw strings. Nothing in this
            // class splits or checks them, so callers must parse them.
            contributeValue = buf.ReadUTFString();
            CREATE_COST_gold_bound = buf.ReadInt();
            dailyDrink = buf.ReadInt();
            drinkRandomCount = buf.ReadInt();
            qualityEffect = buf.ReadUTFString();
            nameLimit = buf.ReadUTFString();
            enterCD = buf.ReadInt();
            return id;
        }

    }
}
