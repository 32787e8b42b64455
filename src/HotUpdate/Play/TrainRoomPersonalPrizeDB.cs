/*
 * Holds one level row with a BigInt hurt value and two reward maps, one with int values and one
 * with BigInt values. Read decodes them from a ByteBuf and returns level.
 */
using System.Collections.Generic;
namespace HotUpdate.Play
{
    public class TrainRoomPersonalPrizeDB : IDB
    {
        public int level { get; set; }
        public BigInt hurt { get; set; }
        public Dictionary<int, int> PRIZE_ItemStruct { get; set; }
        public Dictionary<int, BigInt> PRIZE_CurrencyStruct { get; set; }

        public int Read(ByteBuf buf)
        {
            level = buf.ReadInt();
            // Each BigInt is read as a long and then an int, in that order, because C# evaluates
            // constructor arguments left to right.
            hurt = new BigInt(buf.ReadLong(), buf.ReadInt());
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

            // The second map also starts with a short count, but each entry takes an int key, a
            // long and an int. A count of 0 or less leaves PRIZE_CurrencyStruct null, and a
            // repeated key makes Dictionary.Add throw.
            length = buf.ReadShort();
            if (length > 0)
            {
                PRIZE_CurrencyStruct = new Dictionary<int, BigInt>();
                for (int i = 0; i < length; i++)
                {
                    int key = buf.ReadInt();
                    BigInt value = new BigInt(buf.ReadLong(), buf.ReadInt());
                    PRIZE_CurrencyStruct.Add(key, value);
                }
            }

            return level;
        }
    }
}
