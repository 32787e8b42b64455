/*
 * Decodes one cost row: id, a short-prefixed string array, then the gold, gold_bound and silver
 * ints.
 */
namespace HotUpdate.Play
{
	public partial class CostDB:IDB
	{

		public int id    {
			get;
			set;
		}
		public string[] item    {
			get;
			set;
		}
		public int gold    {
			get;
			set;
		}
		public int gold_bound    {
			get;
			set;
		}
		public int silver    {
			get;
			set;
		}


		public int Read(ByteBuf buf)
		{          
			id  = buf.ReadInt();
			// A count of zero or less leaves item null. The three ints follow the list, so the
			// count must be exact.
			short itemlength2 =  buf.ReadShort();
			if(itemlength2>0)
			{
				item = new string[itemlength2];
				for(int i = 0; i < itemlength2;i++)
				{

					item[i] = buf.ReadUTFString();
				}
			}
			gold  = buf.ReadInt();
			gold_bound  = buf.ReadInt();
			silver  = buf.ReadInt();
			return id;
		}
	}
}
