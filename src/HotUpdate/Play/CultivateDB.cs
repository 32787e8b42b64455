/*
 * Decodes one CultivateDB row: scalar columns, a short-prefixed int-to-int dictionary, then more
 * scalars ending with addition.
 */
using System.Collections.Generic;

namespace HotUpdate.Play
{
	public partial class CultivateDB:IDB
	{

		public int id    {
			get;
			set;
		}
		public int type    {
			get;
			set;
		}
		public int level    {
			get;
			set;
		}
		public int time    {
			get;
			set;
		}
		public int adId    {
			get;
			set;
		}
		public int subTime    {
			get;
			set;
		}
		public string COST_item    {
			get;
			set;
		}
		public Dictionary<int,int> COST_DIRECT_CurrencyStruct1    {
			get;
			set;
		}
		public string condition    {
			get;
			set;
		}
		public int passiveEffectId    {
			get;
			set;
		}
		public int describe    {
			get;
			set;
		}
		public string describeParam    {
			get;
			set;
		}
		public int addition {
			get;
			set;			
		}


		public int Read(ByteBuf buf)
		{          
			id  = buf.ReadInt();
			type  = buf.ReadInt();
			level  = buf.ReadInt();
			time  = buf.ReadInt();
			adId  = buf.ReadInt();
			subTime  = buf.ReadInt();
			COST_item  = buf.ReadUTFString();
			// When the count is zero or less, COST_DIRECT_CurrencyStruct1 stays null on a fresh
			// row; otherwise that many key/value int pairs follow.
			short COST_DIRECT_CurrencyStruct1length2 =  buf.ReadShort();
			if(COST_DIRECT_CurrencyStruct1length2>0)
			{
				COST_DIRECT_CurrencyStruct1 = new Dictionary<int,int>();
				for(int i = 0; i < COST_DIRECT_CurrencyStruct1length2;i++)
				{
					// C# evaluates arguments left to right, so the key int is read before the
					// value. A duplicate key makes Dictionary.Add throw ArgumentException and
					// aborts the row.
					COST_DIRECT_CurrencyStruct1.Add(buf.ReadInt(),buf.ReadInt());
				}
			}
			condition  = buf.ReadUTFString();
			passiveEffectId  = buf.ReadInt();
			describe  = buf.ReadInt();
			describeParam  = buf.ReadUTFString();
			addition = buf.ReadInt();
			return id;
		}
	}
}
