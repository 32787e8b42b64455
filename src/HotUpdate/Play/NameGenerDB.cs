/*
 * Holds one row of surname text plus male and female given-name text, keyed by id.
 */
namespace HotUpdate.Play
{
    public class NameGenerDB : IDB
    {
        /// <summary>
        /// 名字ID
        /// </summary>
        public int id { get; set; }
        /// <summary>
        /// 姓
        /// </summary>
        public string x { get; set; }
        /// <summary>
        /// 名(男)
        /// </summary>
        public string male { get; set; }
        /// <summary>
        /// 名(女)
        /// </summary>
        public string female { get; set; }
        
        /// <summary>
        /// Reads id and then the three strings in that order, and returns id as the key. The order
        /// has to match the stored layout.
        /// </summary>
        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            x = buf.ReadUTFString();
            male = buf.ReadUTFString();
            female = buf.ReadUTFString();
            return id;
        }
    }
}
