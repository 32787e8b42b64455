/*
 * Holds one row with an id, a section string and an item map. Read decodes them from a ByteBuf and
 * returns id.
 */
using System.Collections.Generic;
namespace HotUpdate.Play
{
    public class TrainRoomRankPrizeDB : IDB
    {
        public int id { get; set; }
        public string section { get; set; }
        public Dictionary<int, int> PRIZE_ItemStruct { get; set; }

        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            section = buf.ReadUTFString();
            // The map is a short count and then int key and int value pairs. Unless the count is
            // positive, PRIZE_ItemStruct stays null.
            short length = buf.ReadShort();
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
