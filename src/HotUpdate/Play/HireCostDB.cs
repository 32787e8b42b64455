/*
 * Holds a level and a count. Read decodes both from a ByteBuf and returns level.
 */
namespace HotUpdate.Play
{
    public class HireCostDB : IDB
    {
        public int level { get; set; }
        public int count { get; set; }

        public int Read(ByteBuf buf)
        {
            level = buf.ReadInt();
            count = buf.ReadInt();
            return level;
        }

    }
}
