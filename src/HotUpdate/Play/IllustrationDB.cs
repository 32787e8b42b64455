/*
 * Holds one row with ids, a name, a condition string, an int-to-int attribute map and a
 * description. Read fills them in order from a ByteBuf and returns id.
 */
using System.Collections.Generic;
namespace HotUpdate.Play
{
    public class IllustrationDB : IDB
    {
        public int id { get; set; }
        public int type { get; set; }
        public int group { get; set; }
        public int level { get; set; }
        public string name { get; set; }
        public string condition { get; set; }
        public Dictionary<int, int> ATTR_AttributeStruct1 { get; set; }
        public string describe { get; set; }

        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            type = buf.ReadInt();
            group = buf.ReadInt();
            level = buf.ReadInt();
            name = buf.ReadUTFString();
            condition = buf.ReadUTFString();
            // The map is a short count and then int key and int value pairs. With a count of 0 or
            // less the map stays null, and describe is read straight after the count.
            short length = buf.ReadShort();
            if (length > 0)
            {
                ATTR_AttributeStruct1 = new Dictionary<int, int>();
                for (int i = 0; i < length; i++)
                {
                    int key = buf.ReadInt();
                    int value = buf.ReadInt();
                    ATTR_AttributeStruct1.Add(key, value);
                }
            }

            describe = buf.ReadUTFString();
            return id;
        }

    }
}
