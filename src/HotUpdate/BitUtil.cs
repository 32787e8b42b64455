/*
 * Expands bytes into per-bit boolean flags and tests single bits of byte or int values, treating
 * bit 0 as the least significant bit in every method.
 */
namespace HotUpdate
{
    public static class BitUtil
    {
        /// <summary>
        /// 将byte数组按二进制展开压入一个bool数组后返回
        /// </summary>
        public static bool[] GetByteStatus(byte[] values)
        {
            // Eight flags per input byte; an empty input gives an empty result. Bit i of byte k
            // lands at index k*8 + i, so for the input {0x05} the result starts true, false, true.
            bool[] boolStatus = new bool[values.Length*8];

            // 遍历每个字节
            int idx = 0;
            foreach (byte value in values)
            {
                // 遍历每个bit
                for (int i = 0; i < 8; i++)
                {
                    // 右移i位并与1做与运算，如果结果大于0表示该位为1
                    if ((value >> i & 1) != 0)
                    {
                        boolStatus[idx * 8 + i] = true;
                    }
                    else
                    {
                        boolStatus[idx * 8 + i] = false;
                    }
                }

                idx++;
            }

            return boolStatus;
        }

        /// <summary>
        /// 将byte值按二进制展开压入一个bool数组后返回
        /// </summary>
        public static bool[] GetByteStatus(byte value)
        {
            // For value 6 (binary 110) the result is false, true, true, then five false entries.
            bool[] boolStatus = new bool[8];

            // 遍历每个bit
            for (byte i = 0; i < 8; i++)
            {
                // 右移i位并与1做与运算，如果结果大于0表示该位为1
                if ((value >> i & 1) != 0)
                {
                    boolStatus[i] = true;
                }
                else
                {
                    boolStatus[i] = false;
                }
            }

            return boolStatus;
        }
        
        /// <summary>
        /// 判断一个字节值值在二进制指定位的状态
        /// </summary>
        public static bool GetByteStatus(byte value, byte index)
        {
            // index is not range-checked. The byte is promoted to int before shifting, so for
            // index 8 to 31 the shifted value is zero and the result is false.
            return (value >> index & 1) != 0;
        }
        
        /// <summary>
        /// 判断一个int值值在二进制指定位的状态
        /// </summary>
        public static bool GetIntStatus(int value, int index)
        {
            // Tests the mask 1 << index. Index 31 tests the sign bit, and because C# masks int
            // shift counts to five bits, index 32 tests bit 0 again.
            return (value & (1 << index)) != 0;
        }
    }
}
