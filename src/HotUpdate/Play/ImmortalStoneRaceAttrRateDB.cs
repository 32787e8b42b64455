/*
 * Holds one attrRate float for a race and meridianType pair. Read decodes the four values in order
 * from a ByteBuf and returns id.
 */
namespace HotUpdate.Play
{
    public class ImmortalStoneRaceAttrRateDB : IDB
    {
        public int id { get; set; }
        public int race { get; set; }
        public int meridianType { get; set; }
        public float attrRate { get; set; }

        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            race = buf.ReadInt();
            meridianType = buf.ReadInt();
            attrRate = buf.ReadFloat();
            return id;
        }

    }
}
