/*
 * Holds one pet type row of id, name and icon, read in that order with id as the key.
 */
namespace HotUpdate.Play
{
    public class PetTypeDB : IDB
    {
        public int id { get; set; }

        public string name { get; set; }

        public string petIcon { get; set; }

        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            name = buf.ReadUTFString();
            petIcon = buf.ReadUTFString();
            return id;
        }
    }
}
