/*
 * Holds one privilege row with a name, two icons and shop references, filled by Read and keyed by
 * id.
 */
namespace HotUpdate.Play
{
    public class PrivilegeDB : IDB
    {
        #region 自动生成
        public int id { get; set; }
        public int shopName { get; set; }
        public string name { get; set; }
        public string icon { get; set; }
        public string iconGray { get; set; }
        public int shopID { get; set; }
        /// <summary>
        /// shopName is read as an int, not as text. The reads follow the declared order, which must
        /// match the data.
        /// </summary>
        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            shopName = buf.ReadInt();
            name = buf.ReadUTFString();
            icon = buf.ReadUTFString();
            iconGray = buf.ReadUTFString();
            shopID = buf.ReadInt();
            return id;
        }
        #endregion
    }
}
