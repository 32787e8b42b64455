/*
 * Holds one row of a rank table, made of an id, a name, a count and eight integer settings. Read
 * fills them from a ByteBuf and returns id.
 */
namespace HotUpdate.Play
{
    public class GangpositionDB : IDB
    {
        public int id { get; set; }
        public string name { get; set; }
        public int count { get; set; }
        public int appoint { get; set; }
        public int join { get; set; }
        public int kick { get; set; }
        public int edit_announcement { get; set; }
        public int edit_declaration { get; set; }
        public int broadcast { get; set; }
        public int building { get; set; }

        /// <summary>
        /// Each value is read straight after the one before, so the order of these lines is the
        /// byte layout. Moving or dropping a line shifts every later field.
        /// </summary>
        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            name = buf.ReadUTFString();
            count = buf.ReadInt();
            appoint = buf.ReadInt();
            join = buf.ReadInt();
            kick = buf.ReadInt();
            edit_announcement = buf.ReadInt();
            edit_declaration = buf.ReadInt();
            broadcast = buf.ReadInt();
            building = buf.ReadInt();
            return id;
        }
    }
}
