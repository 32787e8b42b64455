/*
 * Holds one row with an id, a section string and two int-to-int reward maps. Read decodes all of
 * them from a ByteBuf and returns id.
 */
using System.Collections.Generic;
namespace HotUpdate.Play
{
    public class GuildRankPrizeDB : IDB
    {
        public int id { get; set; }
        public string section { get; set; }
        public Dictionary<int, int> PRIZE_CurrencyStruct1 { get; set; }
        public Dictionary<int, int> PRIZE_ItemStruct { get; set; }

        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            section = buf.ReadUTFString();
            // Each map is stored as a short count followed by that many int key and int value
            // pairs. A count of 0 or less reads nothing and leaves the map null, so callers must
            // check for null.
            short length = buf.ReadShort();
            if (length > 0)
            {
                PRIZE_CurrencyStruct1 = new Dictionary<int, int>();
                for (int i = 0; i < length; i++)
                {
                    int key = buf.ReadInt();
                    int value = buf.ReadInt();
                    // Dictionary.Add throws ArgumentException on a repeated key, so data with a
                    // duplicate key ends the read part way through.
                    PRIZE_CurrencyStruct1.Add(key, value);
                }
            }

            length = buf.ReadShort();
            if (length > 0)
            {
                PRIZE_ItemStruct = new Dictionary<int, int>();
                for (int i = 0; i < length; i++)
                {
                    int key = buf.ReadInt();
                    int value = buf.ReadInt();
                    PRIZE_ItemStruct.Add(key, value);
                }
            }

            return id;
        }

    }
}
