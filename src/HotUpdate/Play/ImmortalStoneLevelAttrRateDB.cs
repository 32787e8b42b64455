/*
 * Holds one row with needLevel, quality, level and a float attrRate, plus chance and cost strings
 * and a string list COST_item. Read decodes these from a ByteBuf and returns id.
 */
namespace HotUpdate.Play
{
    public class ImmortalStoneLevelAttrRateDB : IDB
    {
        public int id { get; set; }
        public int needLevel { get; set; }
        public int quality { get; set; }
        public int level { get; set; }
        public float attrRate { get; set; }
        public string chance { get; set; }
        public string LUCKY_COST_item { get; set; }
        public int rollback { get; set; }
        public int notice { get; set; }
        public int stoneCount { get; set; }
        public string[] COST_item { get; set; }

        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            needLevel = buf.ReadInt();
            quality = buf.ReadInt();
            level = buf.ReadInt();
            attrRate = buf.ReadFloat();
            chance = buf.ReadUTFString();
            LUCKY_COST_item = buf.ReadUTFString();
            rollback = buf.ReadInt();
            notice = buf.ReadInt();
            stoneCount = buf.ReadInt();
            // COST_item is a short count followed by that many strings; for example, a count of 2
            // fills indexes 0 and 1. A count of 0 or less leaves the array null, so callers must
            // check for null before indexing.
            short length = buf.ReadShort();
            if (length > 0)
            {
                COST_item = new string[length];
                for (int i = 0; i < length; i++)
                {
                    COST_item[i] = buf.ReadUTFString();
                }
            }

            return id;
        }

    }
}
