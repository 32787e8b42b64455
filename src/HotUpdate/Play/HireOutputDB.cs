/*
 * Pairs a quality with an energy value. Read decodes both from a ByteBuf and returns quality.
 */
namespace HotUpdate.Play
{
    public class HireOutputDB : IDB
    {
        public int quality { get; set; }
        public int energy { get; set; }

        public int Read(ByteBuf buf)
        {
            quality = buf.ReadInt();
            energy = buf.ReadInt();
            return quality;
        }

    }
}
