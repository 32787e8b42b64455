/*
 * Decodes one row made of an int id, three raw strings and a trailing int quickId, and returns id;
 * none of the strings are parsed here.
 */
namespace HotUpdate.Play
{
	public partial class ChuanYinDB:IDB
	{

		public int id    {
			get;
			set;
		}
		public string COST_item    {
			get;
			set;
		}
		public string rollAsset    {
			get;
			set;
		}
		public string chatBubble    {
			get;
			set;
		}
		public int quickId    {
			get;
			set;
		}


		public int Read(ByteBuf buf)
		{          
			id  = buf.ReadInt();
			COST_item  = buf.ReadUTFString();
			rollAsset  = buf.ReadUTFString();
			chatBubble  = buf.ReadUTFString();
			quickId  = buf.ReadInt();
			return id;
		}
	}
}
