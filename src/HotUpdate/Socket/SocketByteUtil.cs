/*
 * Reads and writes protocol fields on a ByteBuf using base-128 varints: each byte carries 7 value
 * bits, lowest group first, and its top bit 0x80 means another byte follows. Byte arrays and UTF-8
 * strings are written as a varint length followed by the raw bytes, and bools as one byte.
 * CanReadInt32 lets a decoder check whether a whole varint has arrived without consuming it.
 */
using System;
using HotUpdate;

namespace HotUpdate.Socket
{
    public static class SocketByteUtil
    {
        private static System.Text.UTF8Encoding UTF8 { get; } = new System.Text.UTF8Encoding();
        
        //https://developers.google.com/protocol-buffers/docs/encoding
        public static int ReadInt32(this ByteBuf buf)
        {
            // Decodes at most five bytes, at shifts 0, 7, 14, 21 and 28; e.g. 0xAC 0x02 gives 0x2C
            // | (2 << 7) = 300. A fifth byte that still has 0x80 set throws.
            int result = 0;
            for (int shift = 0; shift < 32; shift += 7)
            {
                int b = buf.ReadByte();
                result |= (b & 0x7f) << shift;
                if ((b & 0x80) == 0)
                {
                    return result;
                }
            }

            throw new Exception("malformed varint32");
        }

        public static void WriteInt32(this ByteBuf buf, int val)
        {
            while (true)
            {
                // Writes the low 7 bits with 0x80 set until the rest fits in 7 bits; e.g. 300
                // writes 0xAC then 0x02. The unsigned shift lets negative values finish, after
                // five bytes.
                if ((val & ~0x7F) == 0)
                {
                    buf.WriteByte(ByteUtility.GetBytes(val,true)[0]);
                    return;
                }

                buf.WriteByte(ByteUtility.GetBytes((val & 0x7F) | 0x80, true)[0]);
                UnsignedRightMove(ref val, 7);
            }
        }
        
        /// <summary>
        /// Same encoding, written into an array starting at index; the caller must leave enough
        /// room, which GetInt32Bytes sizes correctly for 0 to 2^28 - 1.
        /// </summary>
        public static void WriteInt32(byte[] bytes, int val, int index = 0)
        {
            while (true)
            {
                if ((val & ~0x7F) == 0)
                {
                    bytes[index] = ByteUtility.GetBytes(val, true)[0];
                    return;
                }
                bytes[index] = ByteUtility.GetBytes((val & 0x7F) | 0x80, true)[0];

                index++;
                UnsignedRightMove(ref val, 7);
            }
        }

        public static long ReadInt64(this ByteBuf buf)
        {
            long result = 0;
            // Same scheme, using up to ten bytes for 64 bits; a tenth byte with 0x80 set throws.
            for (int shift = 0; shift < 64; shift += 7)
            {
                int b = buf.ReadByte();
                result |= ((long)(b & 0x7f) << shift);
                if ((b & 0x80) == 0)
                {
                    return result;
                }
            }

            throw new Exception("malformed varint64");
        }

        public static void WriteInt64(this ByteBuf buf, long val)
        {
            while (true)
            {
                if ((val & ~(long)(0x7F)) == 0)
                {
                    buf.WriteByte(ByteUtility.GetBytes((int)(val), true)[0]);
                    return;
                }

                // Only the low 7 bits are kept, so truncating to int first leaves them unchanged.
                buf.WriteByte(ByteUtility.GetBytes(((int)val & 0x7F) | 0x80, true)[0]);
                UnsignedRightMove(ref val, 7);
            }
        }
        
        public static byte[] ReadBytes(this ByteBuf buf)
        {
            // Length prefix first, then exactly that many bytes.
            int length = ReadInt32(buf);
            return buf.ReadBytes(length);
        }
        
        public static void WriteBytes(this ByteBuf buf, byte[] val)
        {
            WriteInt32(buf, val.Length);
            buf.WriteBytes(val);
        }

        public static string ReadString(this ByteBuf buf)
        {
            // The length counts UTF-8 bytes, as WriteString writes it, not characters.
            int length = ReadInt32(buf);
            
            return buf.ReadUTFString(length);
        }

        public static void WriteString(this ByteBuf buf, string str)
        {
            var bytes = UTF8.GetBytes(str);
            WriteBytes(buf, bytes);
        }

        public static bool ReadBool(this ByteBuf buf)
        {
            // Any non-zero byte reads as true; WriteBool only writes 0 or 1.
            return buf.ReadByte() != 0;
        }

        public static void WriteBool(this ByteBuf buf, bool val)
        {
            byte value = 0;
            if (val)
            {
                value = 1;
            }

            buf.WriteByte(value);
        }

        public static int ReadByte(this ByteBuf buf)
        {
            return buf.ReadByte();
        }

        public static void WriteByte(this ByteBuf buf, int value)
        {
            // Only the low 8 bits of value are written.
            buf.WriteByte((byte)value);
        }
        
        private static void UnsignedRightMove(ref int src, int moveNum)
        {
            // Shifting through uint clears the sign bit: -1 becomes 0x01FFFFFF after 7 bits
            // instead of staying -1, which lets the write loops finish.
            uint temp = (uint)src;
            temp >>= moveNum;
            src = (int)temp;
        }

        private static void UnsignedRightMove(ref long src, int moveNum)
        {
            ulong temp = (ulong)src;
            temp >>= moveNum;
            src = (long)temp;
        }

        public static int GetInt32Bytes(int val)
        {
            // Size is 1 for 0..127, 2 up to 16383 and 3 up to 2097151; anything else reports 4.
            if ((val & ~0x7F) == 0)
            {
                return 1;
            }

            if ((val & ~0x3FFF) == 0)
            {
                return 2;
            }

            if ((val & ~0x1FFFFF) == 0)
            {
                return 3;
            }

            return 4;
        }

        public static bool CanReadInt32(this ByteBuf buf)
        {
            int oldIndex = buf.ReadIndex;
            // Scans only for a byte without the 0x80 bit, and restores ReadIndex in both outcomes,
            // so nothing is consumed.
            while (buf.ReadableCount > 0)
            {
                int b = buf.ReadByte();
                if ((b & 0x80) == 0)
                {
                    buf.MoveReadIndex(oldIndex);
                    return true;
                }
            }

            buf.MoveReadIndex(oldIndex);
            return false;
        }
    }
}
