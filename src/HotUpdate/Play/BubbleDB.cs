/*
 * Decodes one bubble decoration row into the DecorationBaseDB fields plus a text colour string,
 * with type set to Bubble by the constructor.
 */
namespace HotUpdate.Play
{
	public partial class BubbleDB:DecorationBaseDB
    {

        public string textColor
        {
            get;
            set;
        }
        public DecorationType type
        {
            get;
            set;
        }


        public BubbleDB()
        {
            type = DecorationType.Bubble;
        }
        /// <summary>
        /// Assigns neither COST_item nor activeTypes, so the parsed cost_Item and activeType arrays
        /// stay null on a fresh row.
        /// </summary>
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
            textColor = buf.ReadUTFString();
            packageName = buf.ReadUTFString();
            return id;
        }
    }
}
