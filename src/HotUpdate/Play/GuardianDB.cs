/*
 * Decodes one guardian level row, mixing scalar reads with two counted int-to-int tables: an item
 * prize table and an attribute table, with expAdd, maxExp and attrId read between them. maxExp is
 * the only long field in the row.
 */
using System.Collections.Generic;
using LitJson;

namespace HotUpdate.Play
{
	/// <summary>
	/// 守护神配置表
	/// 注意：json生成的代码，请勿修改
	/// 自动生成的代码，可根据需求手动修改
	/// </summary>
	public class GuardianDB : IDB
	{

        public int id { get; set;}
		public int type { get; set;}
		public int level { get; set;}
		public string levelName { get; set;}
		/// <summary>
		/// 五行
		/// </summary>
		public int wuxing { get; set;}
		/// <summary>
		/// 战纹
		/// </summary>
		public string ioi { get; set;}
		/// <summary>
		/// 消耗道具
		/// </summary>
		public string COST_item { get; set;}
		public Dictionary<int, int> PRIZE_ItemStruct { get; set;}
		public Dictionary<int, BigInt> PRIZE_CurrencyStruct { get; set;}
		/// <summary>
		/// 产出经验
		/// </summary>
		public int expAdd { get; set;}
		/// <summary>
		/// 最大容器经验
		/// </summary>
		public long maxExp { get; set;}
		/// <summary>
		/// 属性ID
		/// </summary>
		public int attrId { get; set;}
		/// <summary>
		/// 属性列表
		/// </summary>
		public Dictionary<int, int> ATTR_AttributeStruct1 { get; set;}
		public int model { get; set;}
		public float uiScale { get; set;}
		/// <summary>
		/// 图标
		/// </summary>
		public string SIcon { get; set;}

		public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
			type = buf.ReadInt();
			level = buf.ReadInt();
			levelName = buf.ReadUTFString();
			wuxing = buf.ReadInt();
			ioi = buf.ReadUTFString();
			COST_item = buf.ReadUTFString();
			
			short PRIZE_ItemStructCount = buf.ReadShort();
			if (PRIZE_ItemStructCount > 0)
			{
			    PRIZE_ItemStruct = new Dictionary<int, int>();
				for (int i = 0; i < PRIZE_ItemStructCount; ++i) 
	            {
	                PRIZE_ItemStruct.Add(buf.ReadInt(), buf.ReadInt());
	            }
			}
			expAdd = buf.ReadInt();
			// Uses ReadLong, unlike its neighbours, so the writer must emit a long here or every
			// following field shifts.
			maxExp = buf.ReadLong();
			attrId = buf.ReadInt();
			
			short ATTR_AttributeStruct1Count = buf.ReadShort();
			if (ATTR_AttributeStruct1Count > 0)
			{
			    ATTR_AttributeStruct1 = new Dictionary<int, int>();
				for (int i = 0; i < ATTR_AttributeStruct1Count; ++i) 
	            {
	                // Each attribute entry is an int key and an int value here, not the BigInt
	                // form used by some other tables.
	                ATTR_AttributeStruct1.Add(buf.ReadInt(), buf.ReadInt());
	            }
			}
			// These three trailing fields are read only after the attribute table, so a bad
			// attribute count misplaces them.
			model = buf.ReadInt();
			uiScale = buf.ReadFloat();
			SIcon = buf.ReadUTFString();
		    return this.id;
		}
	}

}
