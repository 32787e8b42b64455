/*
 * Reads one skill description record from a ByteBuf in a fixed field order: names, icons, text and
 * layout numbers. It returns the id as the record key.
 */
namespace HotUpdate.Play {
    public class SkillDescribeDB : IDB {
        public int id { get; set; }
        public string name { get; set; }
        public string icon { get; set; }
        public string icon2 { get; set; }
        public string describe { get; set; }
        public int bestLevel { get; set; }
        public int isUlt { get; set; }
        public string upParmDes { get; set; }
        public int isActive { get; set; }
        public string showArea { get; set; }
        public int column { get; set; }
        public int yPos { get; set; }
        public int isElement { get; set; }
        public string video { get; set; }

        /// <summary>
        /// Each ReadInt or ReadUTFString advances the buffer, so reordering or dropping a line
        /// misaligns every later field in this record.
        /// </summary>
        public int Read(ByteBuf buf) {
            id = buf.ReadInt();
            name = buf.ReadUTFString();
            icon = buf.ReadUTFString();
            icon2 = buf.ReadUTFString();
            describe = buf.ReadUTFString();
            bestLevel = buf.ReadInt();
            isUlt = buf.ReadInt();
            upParmDes = buf.ReadUTFString();
            isActive = buf.ReadInt();
            showArea = buf.ReadUTFString();
            column = buf.ReadInt();
            yPos = buf.ReadInt();
            isElement = buf.ReadInt();
            video = buf.ReadUTFString();

            return id;
        }
    }
}
