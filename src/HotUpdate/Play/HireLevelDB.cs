/*
 * Holds one level row with two ints and a treasure string. Read decodes the four values in order
 * and returns level.
 */
namespace HotUpdate.Play
{
    public class HireLevelDB : IDB
    {
        public int level { get; set; }
        public int exp { get; set; }
        public int expCost { get; set; }
        public string treasure { get; set; }

        public int Read(ByteBuf buf)
        {
            level = buf.ReadInt();
            exp = buf.ReadInt();
            expCost = buf.ReadInt();
            treasure = buf.ReadUTFString();
            return level;
        }

    }
}
