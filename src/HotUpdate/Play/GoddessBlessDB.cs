/*
 * Decodes one blessing level row: five ints, then an attribute table whose entries are an int key
 * and a BigInt built from a long and an int. The table stays null when its count is zero or below,
 * and a repeated key makes Add throw.
 */
using System.Collections.Generic;
using LitJson;

namespace HotUpdate.Play
{
	/// <summary>
	/// 女神保佑
	/// 注意：json生成的代码，请勿修改
	/// 自动生成的代码，可根据需求手动修改
	/// </summary>
	public class GoddessBlessDB : IDB
	{

        public int id { get; set;}
		/// <summary>
		/// 女神类型
		/// </summary>
		public int type { get; set;}
		public int level { get; set;}
		public int needExp { get; set;}
		public int adId { get; set;}
		public Dictionary<int, BigInt> ATTR_AttributeStruct { get; set;}

		public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
			type = buf.ReadInt();
			level = buf.ReadInt();
			needExp = buf.ReadInt();
			adId = buf.ReadInt();
			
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
