/*
 * Decodes one equipment breakdown row: four ints, then two int-to-int tables, each led by a short
 * count, whose entries are an int key and an int value. Either table is left null when its count
 * is zero or below.
 */
using System.Collections.Generic;
using LitJson;

namespace HotUpdate.Play
{
	/// <summary>
	/// 装备分解表
	/// 注意：json生成的代码，请勿修改
	/// 自动生成的代码，可根据需求手动修改
	/// </summary>
	public class EquipResolveDB : IDB
	{

        public int id { get; set;}
		public int jieLevel { get; set;}
		public int quality { get; set;}
		public int exp { get; set;}
		public Dictionary<int, int> PRIZE_CurrencyStruct1 { get; set;}
		public Dictionary<int, int> PRIZE_ItemStruct { get; set;}

		public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
			jieLevel = buf.ReadInt();
			quality = buf.ReadInt();
			exp = buf.ReadInt();
			
			short PRIZE_CurrencyStruct1Count = buf.ReadShort();
			if (PRIZE_CurrencyStruct1Count > 0)
			{
			    PRIZE_CurrencyStruct1 = new Dictionary<int, int>();
				for (int i = 0; i < PRIZE_CurrencyStruct1Count; ++i) 
	            {
	                // Key is read before value because arguments evaluate left to right; a
	                // repeated key makes Add throw.
	                PRIZE_CurrencyStruct1.Add(buf.ReadInt(), buf.ReadInt());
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
		    return this.id;
		}
	}
}
