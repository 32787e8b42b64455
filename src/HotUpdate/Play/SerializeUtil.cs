/*
 * Converts objects to and from bytes with BinaryFormatter; a null object or null byte array gives
 * null back.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace HotUpdate.Play
{
    public class SerializeUtil
    {
        //序列化（Serialize）
        public static byte[] Serialize(System.Object value)
        {
            if (value != null)
            {
                using (MemoryStream rems = new MemoryStream())
                {
                    BinaryFormatter laBf = new BinaryFormatter();
                    laBf.Serialize(rems, value);
                    //将序列化的数据放在byte字节数组中
                    byte[] laByt = new byte[rems.Length];
                    // GetBuffer returns the stream's whole internal buffer, which can be longer
                    // than the data, so only Length bytes are copied.
                    System.Buffer.BlockCopy(rems.GetBuffer(), 0, laByt, 0, (int)rems.Length);
                    return laByt;
                }
            }
            return null;
        }

        //反序列化（Deserialize）
        public static T DeSerialize<T>(byte[] value) where T : class, new()
        {
            if (value == null) return default;
            MemoryStream ms = new MemoryStream(value);
            try
            {
                BinaryFormatter bf = new BinaryFormatter();//申明一个二进制格式化读取器
                // The cast throws InvalidCastException if the bytes hold a different type.
                var obj = (T)bf.Deserialize(ms); //将序列化的数据流传进去，反序列化成object
                return obj;
            }
            finally
            {
                ms?.Dispose();
            }
        }
    }
}
