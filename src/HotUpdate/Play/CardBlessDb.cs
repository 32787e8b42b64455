/*
 * Deserializes one blessing row from a ByteBuf into plain properties and returns id as the row
 * key. Fields must be read in exactly the stored order, because each read advances the buffer.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    public class CardBlessDB : IDB
    {
        /// <summary>
        /// 编号 
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// 祝福描述 
        /// </summary>
        public string description { get; set; }

        /// <summary>
        /// 祝福图标 
        /// </summary>
        public string blessIcon { get; set; }

        /// <summary>
        /// 品质 
        /// </summary>
        public int quality { get; set; }

        /// <summary>
        /// 类型(1-击败增益，2-被击败增益） 
        /// </summary>
        public int blesstype { get; set; }

        /// <summary>
        /// 属性加成 
        /// </summary>
        public Dictionary<int, BigInt> ATTR_AttributeStruct { get; set; }

        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            description = buf.ReadUTFString();
            blessIcon = buf.ReadUTFString();
            quality = buf.ReadInt();
            blesstype = buf.ReadInt();
            // The attribute map is stored as a 16-bit count followed by that many int key and
            // BigInt value pairs. A count of zero or less leaves ATTR_AttributeStruct null rather
            // than empty, so readers must check for null.
            var ATTR_AttributeStructCount = buf.ReadShort();
            if(ATTR_AttributeStructCount > 0)
            {
                ATTR_AttributeStruct = new Dictionary<int, BigInt>();
                for(int i0 = 0;i0 < ATTR_AttributeStructCount; ++i0)
                {
                    ATTR_AttributeStruct.Add(buf.ReadInt(), new BigInt(buf.ReadLong(), buf.ReadInt()));
                }
            }
            return this.id;
        }
    }
}
