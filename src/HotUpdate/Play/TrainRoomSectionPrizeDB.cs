/*
 * Holds one level row with a BigInt hurt value, an item map and monster display values: a model
 * number, a size and an icon. Read decodes them in order and returns level.
 */
using System.Collections.Generic;
namespace HotUpdate.Play
{
    public class TrainRoomSectionPrizeDB : IDB
    {
        public int level { get; set; }
        public BigInt hurt { get; set; }
        public Dictionary<int, int> PRIZE_ItemStruct { get; set; }
        public int monster_model { get; set; }
        public float model_size { get; set; }
        public string monster_icon { get; set; }

        public int Read(ByteBuf buf)
        {
            level = buf.ReadInt();
            hurt = new BigInt(buf.ReadLong(), buf.ReadInt());
            // A count of 0 or less leaves PRIZE_ItemStruct null and goes straight on to
            // monster_model. A repeated key makes Dictionary.Add throw.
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

            monster_model = buf.ReadInt();
            model_size = buf.ReadFloat();
            monster_icon = buf.ReadUTFString();
            return level;
        }
    }
}
