/*
 * Reads one rank award row from a ByteBuf in stored order and returns id as its key. The ranks
 * value stays an unparsed string.
 */
using UnityEngine;

namespace HotUpdate.Play
{
    public class RingRankAwardDB : IDB
    {
        /// <summary>
        /// 副本等级 
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// 排名范围 
        /// </summary>
        public string ranks { get; set; }

        /// <summary>
        /// 随机道具类型 
        /// </summary>
        public int PRIZE_ring_item { get; set; }

        /// <summary>
        /// 道具广告ID 
        /// </summary>
        public string[] PRIZE_item { get; set; }

        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            ranks = buf.ReadUTFString();
            PRIZE_ring_item = buf.ReadInt();
            // The item list is a 16-bit length followed by that many strings. A length of zero or
            // less leaves PRIZE_item null instead of an empty array.
            var PRIZE_itemLength = buf.ReadShort();
            if(PRIZE_itemLength > 0)
            {
                PRIZE_item = new string[PRIZE_itemLength];
                for(int i0 = 0;i0 < PRIZE_itemLength; ++i0)
                {
                        PRIZE_item[i0] = buf.ReadUTFString();
            }
            }
            return this.id;
        }
    }
}
