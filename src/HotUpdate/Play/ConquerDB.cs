/*
 * Decodes one ConquerDB row: eight int or string columns, then a short-prefixed list of PrizeID
 * strings.
 */
namespace HotUpdate.Play
{
	public partial class ConquerDB:IDB
	{

		public int id    {
			get;
			set;
		}
		public int refreshCountValueType    {
			get;
			set;
		}
		public int refreshCostCount    {
			get;
			set;
		}
		public int maxEnergy    {
			get;
			set;
		}
		public int buyCountValueType    {
			get;
			set;
		}
		public string buyCostCount    {
			get;
			set;
		}
		public int prizePer    {
			get;
			set;
		}
		public string courtierCounts    {
			get;
			set;
		}
		public string[] PrizeID    {
			get;
			set;
		}


		public int Read(ByteBuf buf)
		{          
			id  = buf.ReadInt();
			refreshCountValueType  = buf.ReadInt();
			refreshCostCount  = buf.ReadInt();
			maxEnergy  = buf.ReadInt();
			buyCountValueType  = buf.ReadInt();
			buyCostCount  = buf.ReadUTFString();
			prizePer  = buf.ReadInt();
			courtierCounts  = buf.ReadUTFString();
			// A count of zero or less leaves PrizeID null rather than empty. Otherwise the array
			// holds exactly that many strings; for example, a count of 3 reads three strings.
			short PrizeIDlength2 =  buf.ReadShort();
			if(PrizeIDlength2>0)
			{
				PrizeID = new string[PrizeIDlength2];
				for(int i = 0; i < PrizeIDlength2;i++)
				{

					PrizeID[i] = buf.ReadUTFString();
				}
			}
			return id;
		}
	}
}
