/*
 * Holds one online-time gift row. Read fills the scalar fields and then two count-prefixed prize
 * maps, and returns id as the key.
 */
using System.Collections.Generic;

namespace HotUpdate.Play
{
    public class OnlineGiftDB : IDB
    {
        public int id { get; set; }
        /// <summary>
        /// 1 在线主界面 2 属性右侧
        /// </summary>
        public int group { get; set; }
        /// <summary>
        /// 1 跳转
        /// </summary>
        public int jump { get; set; }
        /// <summary>
        /// 标题
        /// </summary>
        public string title { get; set; }
        /// <summary>
        /// 在线时间
        /// </summary>
        public int onlineTime { get; set; }
        public Dictionary<int, int> PRIZE_ItemStruct { get; set; }
        public Dictionary<int, BigInt> PRIZE_CurrencyStruct { get; set; }
        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            group = buf.ReadInt();
            jump = buf.ReadInt();
            title = buf.ReadUTFString();
            onlineTime = buf.ReadInt();
            // A count of zero or less leaves the map null rather than empty. In each Add the key
            // is read before the value, because C# evaluates arguments left to right. A repeated
            // key makes Add throw.
            var count = buf.ReadShort();
            if(count > 0)
            {
                PRIZE_ItemStruct = new Dictionary<int, int>();
                for(int i = 0;i < count;i++)
                {
                    
                    PRIZE_ItemStruct.Add(buf.ReadInt(), buf.ReadInt());
                }
            }
            count = buf.ReadShort();
            if(count > 0)
            {
                PRIZE_CurrencyStruct = new Dictionary<int, BigInt>();
                for(int i = 0;i < count;i++)
                {
                    
                    // Each currency entry is an int key followed by a long and an int, which are
                    // read in that order to build the BigInt.
                    PRIZE_CurrencyStruct.Add(buf.ReadInt(), new BigInt(buf.ReadLong(), buf.ReadInt()));
                }
            }
            return id;
        }

    }
}
