/*
 * One row of level data holding scalar ids, a cost string and an attribute map from int keys to
 * BigInt values, all read from a ByteBuf.
 */
using System.Collections.Generic;
using HotUpdate.Play;
using UnityEngine;

namespace HotUpdate.Play
{
    public class AwakenLevelDB : IDB
    {
        public int id
        {
            get;
            set;
        }

        public int stage
        {
            get;
            set;
        }

        public int type
        {
            get;
            set;
        }

        public int level
        {
            get;
            set;
        }

        public string COST_item
        {
            get;
            set;
        }

        public Dictionary<int, BigInt> ATTR_AttributeStruct
        {
            get;
            set;
        }


        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            stage = buf.ReadInt();
            type = buf.ReadInt();
            level = buf.ReadInt();
            COST_item = buf.ReadUTFString();

            //ATTR_AttributeStruct key-value
            short ATTR_AttributeStructCount = buf.ReadShort();
            // Each entry reads an int key, then a long and an int given to the BigInt constructor.
            // Arguments evaluate left to right, so that is the order the buffer is consumed. A
            // count of zero or below leaves the map null, and a repeated key throws from
            // Dictionary.Add.
            if (ATTR_AttributeStructCount > 0)
            {
                ATTR_AttributeStruct = new Dictionary<int, BigInt>();
                for (int i = 0; i < ATTR_AttributeStructCount; i++)
                {
                    ATTR_AttributeStruct.Add(buf.ReadInt(), new BigInt(buf.ReadLong(), buf.ReadInt()));
                }
            }

            return id;
        }
    }
}
