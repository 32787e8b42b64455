/*
 * Decodes one relic level row: ids and strings, a cost table of int pairs, a successRate int
 * placed between the two tables, and an attribute table of BigInt values. Because successRate sits
 * between the tables, the cost table's count decides where it is read from.
 */
using System.Collections.Generic;
using LitJson;

namespace HotUpdate.Play
{
	/// <summary>
	/// 神魔圣物
	/// 注意：json生成的代码，请勿修改
	/// 自动生成的代码，可根据需求手动修改
	/// </summary>
	public class GodProtectRelicDB : IDB
	{

        public int id { get; set;}
		public int petID { get; set;}
		public int position { get; set;}
		public int level { get; set;}
		public string name { get; set;}
		public string icon { get; set;}
		public Dictionary<int, int> COST_ItemStruct { get; set;}
		public int successRate { get; set;}
		public Dictionary<int, BigInt> ATTR_AttributeStruct { get; set;}

		public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
			petID = buf.ReadInt();
			position = buf.ReadInt();
			level = buf.ReadInt();
			name = buf.ReadUTFString();
			icon = buf.ReadUTFString();
			
			short COST_ItemStructCount = buf.ReadShort();
			if (COST_ItemStructCount > 0)
			{
			    COST_ItemStruct = new Dictionary<int, int>();
				for (int i = 0; i < COST_ItemStructCount; ++i) 
	            {
	                COST_ItemStruct.Add(buf.ReadInt(), buf.ReadInt());
	            }
			}
			// Read right after the cost entries, so with a cost count of 0 it immediately follows
			// that count's short.
			successRate = buf.ReadInt();
			
			short ATTR_AttributeStructCount = buf.ReadShort();
			if (ATTR_AttributeStructCount > 0)
			{
			    ATTR_AttributeStruct = new Dictionary<int, BigInt>();
				for (int i = 0; i < ATTR_AttributeStructCount; ++i) 
	            {
	                ATTR_AttributeStruct.Add(buf.ReadInt(), new BigInt(buf.ReadLong(), buf.ReadInt()));
	            }
			}
		    return this.id;
		}
	}
}
