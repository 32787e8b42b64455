/*
 * Reads a row made of an index followed by a short-prefixed list of strings, and returns the index
 * as the row key. When the count is zero or less, attr stays null instead of becoming an empty
 * array.
 */
namespace HotUpdate.Play
{
    public class StoneAttrRankDB : IDB
    {
        public int index { get; set; }
        public string[] attr { get; set; }

        public int Read(ByteBuf buf)
        {
            index = buf.ReadInt();
            short attrCount = buf.ReadShort();
            if (attrCount > 0)
            {
                attr = new string[attrCount];
                for (int i = 0; i < attrCount; i++)
                {
                    attr[i] = buf.ReadUTFString();
                }
            }

            return index;
        }
    }
}
