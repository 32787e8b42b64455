/*
 * Reads one row of an id and two strings from a ByteBuf in a fixed order and returns the id.
 */
namespace HotUpdate.Play
{
    public class GangtotemDB : IDB
    {
        public int id { get; set; }
        public string icon { get; set; }
        public string flag { get; set; }

        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            icon = buf.ReadUTFString();
            flag = buf.ReadUTFString();
            return id;
        }
    }
}
