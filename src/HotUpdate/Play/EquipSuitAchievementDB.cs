/*
 * Decodes one suit achievement row: ints and strings in declaration order, then a single attribute
 * table of int keys mapped to BigInt values built from a long and an int. The row id is returned
 * once the table is consumed.
 */
using System.Collections.Generic;
using LitJson;

namespace HotUpdate.Play
{
	/// <summary>
	/// 装备套装成就表
	/// 注意：json生成的代码，请勿修改
	/// 自动生成的代码，可根据需求手动修改
	/// </summary>
	public class EquipSuitAchievementDB : IDB
	{

        public int id { get; set;}
		/// <summary>
		/// 套装类型
		/// </summary>
		public int suitType { get; set;}
		/// <summary>
		/// 品质套装组
		/// </summary>
		public int group { get; set;}
		public string name { get; set;}
		public int quality { get; set;}
		public string icon { get; set;}
		public int equipCount { get; set;}
		public string childs { get; set;}
		/// <summary>
		/// 属性加成
		/// </summary>
		public Dictionary<int, BigInt> ATTR_AttributeStruct { get; set;}

		public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
			suitType = buf.ReadInt();
			group = buf.ReadInt();
			name = buf.ReadUTFString();
			quality = buf.ReadInt();
			icon = buf.ReadUTFString();
			equipCount = buf.ReadInt();
			childs = buf.ReadUTFString();
			
			// A count of zero or below leaves ATTR_AttributeStruct null, so callers must treat
			// null as an empty table.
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
