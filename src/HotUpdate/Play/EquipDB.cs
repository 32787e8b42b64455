/*
 * Decodes one equipment row from a byte buffer: fourteen scalar fields read in declaration order,
 * then six attribute tables, each led by a short entry count. Every table entry is an int key
 * followed by a long and an int that together build a BigInt. Read consumes the buffer strictly in
 * sequence, so the writer's field order and types must match exactly; one mismatch shifts every
 * later read.
 */
using System.Collections.Generic;
using LitJson;

namespace HotUpdate.Play
{
	/// <summary>
	/// 装备表
	/// 注意：json生成的代码，请勿修改
	/// 自动生成的代码，可根据需求手动修改
	/// </summary>
	public class EquipDB : IDB
	{

        public int id { get; set;}
		public string name { get; set;}
		/// <summary>
		/// 种族
		/// </summary>
		public int race { get; set;}
		public int equipType { get; set;}
		public int quality { get; set;}
		/// <summary>
		/// 阶限等级,每达到阶限等级强化到达上限后可进阶
		/// </summary>
		public string jieLevel { get; set;}
		public string icon { get; set;}
		/// <summary>
		/// 大图
		/// </summary>
		public string BigIcon { get; set;}
		public int maxLevel { get; set;}
		public int targetId { get; set;}
		public int maxStrengthen { get; set;}
		public int beizhu { get; set;}
		/// <summary>
		/// 进阶消耗 金币，装备资源值
		/// </summary>
		public string upgradeCost { get; set;}
		/// <summary>
		/// 消耗
		/// </summary>
		public string strengthCost { get; set;}
		/// <summary>
		/// 初始成长属性
		/// </summary>
		public Dictionary<int, BigInt> GROWTH_INIT_AttributeStruct { get; set;}
		/// <summary>
		/// 初始战斗属性
		/// </summary>
		public Dictionary<int, BigInt> FIGHT_INIT_AttributeStruct { get; set;}
		/// <summary>
		/// Stays null unless the buffer gave this table a count above zero, so readers must
		/// null-check it; the same holds for the other five tables.
		/// </summary>
		public Dictionary<int, BigInt> GROWTH_AttributeStruct { get; set;}
		public Dictionary<int, BigInt> FIGHT_AttributeStruct { get; set;}
		/// <summary>
		/// 装备强化属性成长值 可用数组不用这
		/// </summary>
		public Dictionary<int, BigInt> STRENGTH_GROWTH_AttributeStruct { get; set;}
		/// <summary>
		/// 强化战斗力
		/// </summary>
		public Dictionary<int, BigInt> STRENGTH_FIGHT_AttributeStruct { get; set;}

		/// <summary>
		/// Returns the id read first, but only after the whole row has been consumed, leaving the
		/// buffer just past the last table's entries.
		/// </summary>
		public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
			name = buf.ReadUTFString();
			race = buf.ReadInt();
			equipType = buf.ReadInt();
			quality = buf.ReadInt();
			jieLevel = buf.ReadUTFString();
			icon = buf.ReadUTFString();
			BigIcon = buf.ReadUTFString();
			maxLevel = buf.ReadInt();
			targetId = buf.ReadInt();
			maxStrengthen = buf.ReadInt();
			beizhu = buf.ReadInt();
			upgradeCost = buf.ReadUTFString();
			strengthCost = buf.ReadUTFString();
			
			// A count of zero or below skips allocation and reads no entries, leaving the property
			// null rather than empty; being a short, the count caps a table at 32767 entries.
			short GROWTH_INIT_AttributeStructCount = buf.ReadShort();
			if (GROWTH_INIT_AttributeStructCount > 0)
			{
			    GROWTH_INIT_AttributeStruct = new Dictionary<int, BigInt>();
				for (int i = 0; i < GROWTH_INIT_AttributeStructCount; ++i) 
	            {
	                // C# evaluates arguments left to right, so each entry reads key, then long,
	                // then int. Dictionary.Add throws ArgumentException on a repeated key,
	                // aborting the read partway; for example, count 2 with keys 5 and 5 fails on
	                // the second Add.
	                GROWTH_INIT_AttributeStruct.Add(buf.ReadInt(), new BigInt(buf.ReadLong(), buf.ReadInt()));
	            }
			}
			
			// Read right after the previous table's last entry, so the first table's count must
			// match its real entries or this count comes from the wrong bytes.
			short FIGHT_INIT_AttributeStructCount = buf.ReadShort();
			if (FIGHT_INIT_AttributeStructCount > 0)
			{
			    FIGHT_INIT_AttributeStruct = new Dictionary<int, BigInt>();
				for (int i = 0; i < FIGHT_INIT_AttributeStructCount; ++i) 
	            {
	                FIGHT_INIT_AttributeStruct.Add(buf.ReadInt(), new BigInt(buf.ReadLong(), buf.ReadInt()));
	            }
			}
			
			short GROWTH_AttributeStructCount = buf.ReadShort();
			if (GROWTH_AttributeStructCount > 0)
			{
			    GROWTH_AttributeStruct = new Dictionary<int, BigInt>();
				for (int i = 0; i < GROWTH_AttributeStructCount; ++i) 
	            {
	                GROWTH_AttributeStruct.Add(buf.ReadInt(), new BigInt(buf.ReadLong(), buf.ReadInt()));
	            }
			}
			
			short FIGHT_AttributeStructCount = buf.ReadShort();
			if (FIGHT_AttributeStructCount > 0)
			{
			    FIGHT_AttributeStruct = new Dictionary<int, BigInt>();
				for (int i = 0; i < FIGHT_AttributeStructCount; ++i) 
	            {
	                FIGHT_AttributeStruct.Add(buf.ReadInt(), new BigInt(buf.ReadLong(), buf.ReadInt()));
	            }
			}
			
			short STRENGTH_GROWTH_AttributeStructCount = buf.ReadShort();
			if (STRENGTH_GROWTH_AttributeStructCount > 0)
			{
			    STRENGTH_GROWTH_AttributeStruct = new Dictionary<int, BigInt>();
				for (int i = 0; i < STRENGTH_GROWTH_AttributeStructCount; ++i) 
	            {
	                STRENGTH_GROWTH_AttributeStruct.Add(buf.ReadInt(), new BigInt(buf.ReadLong(), buf.ReadInt()));
	            }
			}
			
			short STRENGTH_FIGHT_AttributeStructCount = buf.ReadShort();
			if (STRENGTH_FIGHT_AttributeStructCount > 0)
			{
			    STRENGTH_FIGHT_AttributeStruct = new Dictionary<int, BigInt>();
				for (int i = 0; i < STRENGTH_FIGHT_AttributeStructCount; ++i) 
	            {
	                STRENGTH_FIGHT_AttributeStruct.Add(buf.ReadInt(), new BigInt(buf.ReadLong(), buf.ReadInt()));
	            }
			}
		    return this.id;
		}
	}
}
