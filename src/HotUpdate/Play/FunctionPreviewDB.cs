/*
 * Decodes one function preview row: scalar fields, a currency table of BigInt values, an item
 * table of int pairs, and then two more scalars read after the tables. Because picSmall and
 * PreviewParam follow the tables, a wrong count in either table misplaces them too.
 */
using System.Collections.Generic;
using LitJson;

namespace HotUpdate.Play
{
	/// <summary>
	/// 功能预告配置表
	/// 注意：json生成的代码，请勿修改
	/// 自动生成的代码，可根据需求手动修改
	/// </summary>
	public class FunctionPreviewDB : IDB
	{

        public int id { get; set;}
		/// <summary>
		/// 功能名字
		/// </summary>
		public string name { get; set;}
		public int systemId { get; set;}
		public int order { get; set;}
		public string desc { get; set;}
		/// <summary>
		/// 战力飘动
		/// </summary>
		public string icon { get; set;}
		/// <summary>
		/// 大图资源
		/// </summary>
		public string picBig { get; set;}
		public Dictionary<int, BigInt> PRIZE_CurrencyStruct { get; set;}
		public Dictionary<int, int> PRIZE_ItemStruct { get; set;}
		/// <summary>
		/// 战力飘动
		/// </summary>
		public string picSmall { get; set;}
		/// <summary>
		/// 展示机器人
		/// </summary>
		public int PreviewParam { get; set;}

		public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
			name = buf.ReadUTFString();
			systemId = buf.ReadInt();
			order = buf.ReadInt();
			desc = buf.ReadUTFString();
			icon = buf.ReadUTFString();
			picBig = buf.ReadUTFString();
			
			// Entries are an int key, then a long and an int for the BigInt; a count of zero or
			// below leaves the property null.
			short PRIZE_CurrencyStructCount = buf.ReadShort();
			if (PRIZE_CurrencyStructCount > 0)
			{
			    PRIZE_CurrencyStruct = new Dictionary<int, BigInt>();
				for (int i = 0; i < PRIZE_CurrencyStructCount; ++i) 
	            {
	                PRIZE_CurrencyStruct.Add(buf.ReadInt(), new BigInt(buf.ReadLong(), buf.ReadInt()));
	            }
			}
			
			short PRIZE_ItemStructCount = buf.ReadShort();
			if (PRIZE_ItemStructCount > 0)
			{
			    PRIZE_ItemStruct = new Dictionary<int, int>();
				for (int i = 0; i < PRIZE_ItemStructCount; ++i) 
	            {
	                PRIZE_ItemStruct.Add(buf.ReadInt(), buf.ReadInt());
	            }
			}
			// Read only after both tables are fully consumed, so where it sits in the buffer
			// depends on both table counts.
			picSmall = buf.ReadUTFString();
			PreviewParam = buf.ReadInt();
		    return this.id;
		}
	}
}
