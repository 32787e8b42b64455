/*
 * Decodes one gift row: six ints and a title string, then an item table of int pairs and a
 * currency table whose values are BigInt built from a long and an int. The two tables use
 * different value encodings, so their order in the buffer matters: swapping them would misread
 * every later byte.
 */
using System.Collections.Generic;
using LitJson;

namespace HotUpdate.Play
{
	/// <summary>
	/// 自由市场 - 社团界面，以及社团派发界面，通过序号获取
	/// 注意：json生成的代码，请勿修改
	/// 自动生成的代码，可根据需求手动修改
	/// </summary>
	public class FreeGiftDB : IDB
	{

        public int id { get; set;}
		public int count { get; set;}
		public int directCount { get; set;}
		public int adId { get; set;}
		public int group { get; set;}
		public int jump { get; set;}
		public string title { get; set;}
		public Dictionary<int, int> PRIZE_ItemStruct { get; set;}
		public Dictionary<int, BigInt> PRIZE_CurrencyStruct { get; set;}

		public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
			count = buf.ReadInt();
			directCount = buf.ReadInt();
			adId = buf.ReadInt();
			group = buf.ReadInt();
			jump = buf.ReadInt();
			title = buf.ReadUTFString();
			
			short PRIZE_ItemStructCount = buf.ReadShort();
			if (PRIZE_ItemStructCount > 0)
			{
			    PRIZE_ItemStruct = new Dictionary<int, int>();
				for (int i = 0; i < PRIZE_ItemStructCount; ++i) 
	            {
	                PRIZE_ItemStruct.Add(buf.ReadInt(), buf.ReadInt());
	            }
			}
			
			// Each currency entry consumes an int, a long and an int, against two ints per item
			// entry above; a count of zero or below leaves this null.
			short PRIZE_CurrencyStructCount = buf.ReadShort();
			if (PRIZE_CurrencyStructCount > 0)
			{
			    PRIZE_CurrencyStruct = new Dictionary<int, BigInt>();
				for (int i = 0; i < PRIZE_CurrencyStructCount; ++i) 
	            {
	                PRIZE_CurrencyStruct.Add(buf.ReadInt(), new BigInt(buf.ReadLong(), buf.ReadInt()));
	            }
			}
		    return this.id;
		}
	}
}
