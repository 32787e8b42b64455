/*
 * Holds one weighted entry made of a type, a weight and a string list. Read decodes them from a
 * ByteBuf and returns type.
 */
namespace HotUpdate.Play
{
    public class WinePoolDB : IDB
    {
        public int type { get; set; }
        public int weight { get; set; }
        public string[] value { get; set; }

        public int Read(ByteBuf buf)
        {
            type = buf.ReadInt();
            weight = buf.ReadInt();
            // value is a short count followed by that many strings. With a count of 0 or less it
            // stays null rather than an empty array.
            short length = buf.ReadShort();
            if (length > 0)
            {
                value = new string[length];
                for (int i = 0; i < length; i++)
                {
                    value[i] = buf.ReadUTFString();
                }
            }

            return type;
        }

    }
}
