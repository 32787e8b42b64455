/*
 * Holds one guild level row: numeric limits and costs, four int-to-int reward maps, a map from
 * attribute to BigInt value, and a pool string. Read fills these from a ByteBuf in a fixed order
 * and returns level. GetContributionPrize then picks one of the three CONT maps by index. Any map
 * whose count in the data is not positive stays null.
 */
using System.Collections.Generic;
namespace HotUpdate.Play
{
    public class GuildlevelDB : IDB
    {
        public int level { get; set; }
        public string buildingName { get; set; }
        public int capacity { get; set; }
        public int max_money { get; set; }
        public int levelUpGuildMoney { get; set; }
        public int levelUpGuildResource { get; set; }
        public int salary { get; set; }
        public int xinfaLevelLimit { get; set; }
        public int shopLevelLimit { get; set; }
        public int guildDungeonLayerLimit { get; set; }
        public int ioi { get; set; }
        public Dictionary<int, int> SIGN_IN_PRIZE_CurrencyStruct1 { get; set; }
        public Dictionary<int, int> CONT1_PRIZE_CurrencyStruct1 { get; set; }
        public Dictionary<int, int> CONT2_PRIZE_CurrencyStruct1 { get; set; }
        public Dictionary<int, int> CONT3_PRIZE_CurrencyStruct1 { get; set; }
        public Dictionary<int, BigInt> ATTR_AttributeStruct { get; set; }
        public string qualityPool { get; set; }

        /// <summary>
        /// Maps index 0, 1 and 2 to CONT1, CONT2 and CONT3; for example, index 1 returns
        /// CONT2_PRIZE_CurrencyStruct1. Any other index, such as 3 or -1, returns null. A valid
        /// index can also return null when that map had no entries in the data.
        /// </summary>
        public Dictionary<int, int> GetContributionPrize(int index)
        {
            switch (index)
            {
                case 0:
                    return CONT1_PRIZE_CurrencyStruct1;
                case 1:
                    return CONT2_PRIZE_CurrencyStruct1;
                case 2:
                    return CONT3_PRIZE_CurrencyStruct1;
                default:
                    return null;
            }
        }
        /// <summary>
        /// Each value is read right after the previous one, so the order of these lines is the byte
        /// layout. Inserting or removing a read shifts every later value, including all five maps.
        /// </summary>
        public int Read(ByteBuf buf)
        {
            level = buf.ReadInt();
            buildingName = buf.ReadUTFString();
            capacity = buf.ReadInt();
            max_money = buf.ReadInt();
            levelUpGuildMoney = buf.ReadInt();
            levelUpGuildResource = buf.ReadInt();
            xinfaLevelLimit = buf.ReadInt();
            shopLevelLimit = buf.ReadInt();
            guildDungeonLayerLimit = buf.ReadInt();
            ioi = buf.ReadInt();
            // Five maps follow, each written as a short count and then that many entries. The
            // single length variable is reused for each count.
            short length = buf.ReadShort();
            if (length > 0)
            {
                SIGN_IN_PRIZE_CurrencyStruct1 = new Dictionary<int, int>();
                for (int i = 0; i < length; i++)
                {
                    int key = buf.ReadInt();
                    int value = buf.ReadInt();
                    SIGN_IN_PRIZE_CurrencyStruct1.Add(key, value);
                }
            }

            length = buf.ReadShort();
            if (length > 0)
            {
                CONT1_PRIZE_CurrencyStruct1 = new Dictionary<int, int>();
                for (int i = 0; i < length; i++)
                {
                    int key = buf.ReadInt();
                    int value = buf.ReadInt();
                    CONT1_PRIZE_CurrencyStruct1.Add(key, value);
                }
            }

            length = buf.ReadShort();
            if (length > 0)
            {
                CONT2_PRIZE_CurrencyStruct1 = new Dictionary<int, int>();
                for (int i = 0; i < length; i++)
                {
                    int key = buf.ReadInt();
                    int value = buf.ReadInt();
                    CONT2_PRIZE_CurrencyStruct1.Add(key, value);
                }
            }

            length = buf.ReadShort();
            if (length > 0)
            {
                CONT3_PRIZE_CurrencyStruct1 = new Dictionary<int, int>();
                for (int i = 0; i < length; i++)
                {
                    int key = buf.ReadInt();
                    int value = buf.ReadInt();
                    CONT3_PRIZE_CurrencyStruct1.Add(key, value);
                }
            }

            length = buf.ReadShort();
            if (length > 0)
            {
                ATTR_AttributeStruct = new Dictionary<int, BigInt>();
                for (int i = 0; i < length; i++)
                {
                    int key = buf.ReadInt();
                    // The BigInt is built from a long and then an int. C# evaluates constructor
                    // arguments left to right, so ReadLong runs before ReadInt and the two come
                    // off the buffer in that order.
                    BigInt value = new BigInt(buf.ReadLong(), buf.ReadInt());
                    // A repeated attribute key makes Dictionary.Add throw and ends the read.
                    ATTR_AttributeStruct.Add(key, value);
                }
            }

            // qualityPool is read only after all five maps, so a wrong count in any one map makes
            // this string misread.
            qualityPool = buf.ReadUTFString();
            return level;
        }

    }
}
