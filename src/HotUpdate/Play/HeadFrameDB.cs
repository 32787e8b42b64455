/*
 * Decodes one head frame row, tagged Head by the constructor, and assigns COST_item and
 * activeTypes through their parsing setters.
 */
namespace HotUpdate.Play
{
	public partial class HeadFrameDB:DecorationBaseDB
	{
		public DecorationType type    {
			get;
			set;
		}
		public int isFree    {
			get;
			set;
		}

		public HeadFrameDB()
		{
			type = DecorationType.Head;
		}
        public override int Read(ByteBuf buf)
		{          
			id  = buf.ReadInt();
			// These setters parse during Read, so malformed text throws here.
			COST_item  = buf.ReadUTFString();
			activeTypes  = buf.ReadUTFString();
			name  = buf.ReadUTFString();
			quality  = buf.ReadInt();
			icon  = buf.ReadUTFString();
			effect  = buf.ReadInt();
			addFramId  = buf.ReadInt();
			isFree  = buf.ReadInt();
			return id;
		}
    }
}
