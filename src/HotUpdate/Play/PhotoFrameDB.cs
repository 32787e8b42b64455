/*
 * Decodes one photo frame row into the DecorationBaseDB fields, with type set to Photo by the
 * constructor.
 */
namespace HotUpdate.Play
{
    public partial class PhotoFrameDB:DecorationBaseDB
    {
        public DecorationType type
        {
            get;
            set;
        }

        /// <summary>
        /// Hides the base packageName. Read writes this property, so code holding a
        /// DecorationBaseDB reference sees the base one, which this Read never sets.
        /// </summary>
        public new string packageName
        {
            get;
            set;
        }

        public PhotoFrameDB()
        {
            type = DecorationType.Photo;
        }
        public override int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            maxLevel = buf.ReadInt();
            itemId = buf.ReadInt();
            attrIndex = buf.ReadInt();
            name = buf.ReadUTFString();
            quality = buf.ReadInt();
            icon = buf.ReadUTFString();
            effect = buf.ReadInt();
            addFramId = buf.ReadInt();
            packageName = buf.ReadUTFString();
            return id;
        }
    }
}
