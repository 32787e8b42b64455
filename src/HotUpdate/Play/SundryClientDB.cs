/*
 * Reads a general settings row of an id, a string, an int and a float, in that order, and returns
 * the id as the row key. The constants are the ids of the VIP bonus rows, so callers can look
 * those rows up by name.
 */
namespace HotUpdate.Play
{
    public class SundryClientDB : IDB
    {
        /// <summary>
        /// VIP 加成说明文字所在的行（strintValue 为语言键，参数为次数）：五行副本金木水火土的次数，
        /// 挂机广告和快速挂机的次数
        /// </summary>
        public const int VIPAdditionMetal = 101;
        public const int VIPAdditionWood = 102;
        public const int VIPAdditionWater = 103;
        public const int VIPAdditionFire = 104;
        public const int VIPAdditionEarth = 105;
        public const int VIPAdditionHangUpAdv = 106;
        public const int VIPAdditionHangUpQuick = 107;

        public int id { get; set; }
        public string strintValue { get; set; }
        public int intValue { get; set; }
        public float floatValue { get; set; }

        /// <summary>
        /// The field order is fixed: id, strintValue, intValue, floatValue.
        /// </summary>
        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            strintValue = buf.ReadUTFString();
            intValue = buf.ReadInt();
            floatValue = buf.ReadFloat();
            return id;
        }
    }
}
