/*
 * Holds one body-quenching row. Read fills the scalar and string fields, then a count-prefixed
 * attribute map, and returns id as the key.
 */
using System.Collections.Generic;

namespace HotUpdate.Play
{
    public class QuenchedBodyDB: IDB 
    {
        public int id { get; set; }

        public int race { get; set; }

        public string name { get; set; }

        public int type { get; set; }

        public string totalStar { get; set; }

        public string COST_item { get; set; }

        public Dictionary<int, int> ATTR_AttributeStruct1 { get; set; }

        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            race = buf.ReadInt();
            name = buf.ReadUTFString();
            type = buf.ReadInt();
            totalStar = buf.ReadUTFString();
            COST_item = buf.ReadUTFString();
            // A count of zero or less leaves ATTR_AttributeStruct1 null. Each pair is read key
            // first, and a duplicate key makes Add throw.
            short count = buf.ReadShort();
            if(count > 0)
            {
                ATTR_AttributeStruct1 = new Dictionary<int, int>();
                for(int i = 0;i < count;i++)
                {
                    
                    ATTR_AttributeStruct1.Add(buf.ReadInt(), buf.ReadInt());
                }
            }
            return id;
        }
    }
}
