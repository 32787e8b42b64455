/*
 * Holds one pet skill row, linked to a pet by petID and to a spell by spellID, and filled by Read
 * in column order.
 */
namespace HotUpdate.Play
{
    public class PetSkillDB : IDB
    {
        #region 自动生成

        public int id { get; set; }
        public string name { get; set; }
        public int petID { get; set; }
        public int type { get; set; }
        public int level { get; set; }
        public int spellID { get; set; }
        public int passiveEffect { get; set; }
        public string describeParam { get; set; }
        public string upSkillDesc { get; set; }
        public string showHalfSkillName { get; set; }
        /// <summary>
        /// Fields are read in the order declared above, and id is returned as the row key.
        /// </summary>
        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            name = buf.ReadUTFString();
            petID = buf.ReadInt();
            type = buf.ReadInt();
            level = buf.ReadInt();
            spellID = buf.ReadInt();
            passiveEffect = buf.ReadInt();
            describeParam = buf.ReadUTFString();
            upSkillDesc = buf.ReadUTFString();
            showHalfSkillName = buf.ReadUTFString();
            return id;
        }
        #endregion
    }
}
