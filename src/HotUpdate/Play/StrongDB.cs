/*
 * Reads an id, a name and a system id in that order and returns the id as the row key.
 */
namespace HotUpdate.Play
{
    public class StrongDB : IDB
    {
        public int id { get; set; }
        public string name { get; set; }
        public int systemId { get; set; }

        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            name = buf.ReadUTFString();
            systemId = buf.ReadInt();

            return id;
        }
    }
}
