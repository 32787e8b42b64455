/*
 * Decodes one attribute-cost row: four int columns, then a short count and that many int-to-BigInt
 * entries.
 */
using System.Collections.Generic;

namespace HotUpdate.Play
{
	public partial class AttrCostDB:IDB
	{

		public int id    {
			get;
			set;
		}
		public int attrIndex    {
			get;
			set;
		}
		public int level    {
			get;
			set;
		}
		public int costCount    {
			get;
			set;
		}
		public Dictionary<int,BigInt> ATTR_AttributeStruct    {
			get;
			set;
		}


		public int Read(ByteBuf buf)
		{          
			id  = buf.ReadInt();
			attrIndex  = buf.ReadInt();
			level  = buf.ReadInt();
			costCount  = buf.ReadInt();
			// A count of zero or less leaves the dictionary null. For each entry the key int is
			// read first, then the long and the int for BigInt. A repeated key makes Add throw.
			short ATTR_AttributeStructlength2 =  buf.ReadShort();
			if(ATTR_AttributeStructlength2>0)
			{
				ATTR_AttributeStruct = new Dictionary<int,BigInt>();
				for(int i = 0; i < ATTR_AttributeStructlength2;i++)
				{
					ATTR_AttributeStruct.Add(buf.ReadInt(),new BigInt(buf.ReadLong(),buf.ReadInt()));
				}
			}
			return id;
		}
	}
}
