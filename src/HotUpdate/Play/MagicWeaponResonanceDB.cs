/*
 * Holds one resonance row. Read takes nine ints, then a counted map of attribute keys to BigInt
 * values.
 */
using HotUpdate.Play;
using System.Collections.Generic;
namespace HotUpdate.Play{
public class   MagicWeaponResonanceDB: IDB
{
	/// <summary>
	/// ID
	/// </summary>
	public   int id { get; set; }
	/// <summary>
	/// 神兵ID
	/// </summary>
	public   int magicWeaponId { get; set; }
	/// <summary>
	/// 品质
	/// </summary>
	public   int quality { get; set; }
	/// <summary>
	/// 等级
	/// </summary>
	public   int level { get; set; }
	/// <summary>
	/// 消耗ItemID
	/// </summary>
	public   int costItemId { get; set; }
	/// <summary>
	/// 消耗数量
	/// </summary>
	public   int costCount { get; set; }
	/// <summary>
	/// 合成获得的神兵道具ID
	/// </summary>
	public   int composeItemId { get; set; }
	/// <summary>
	/// 合成获得的神兵卡片数量
	/// </summary>
	public   int composeItemCount { get; set; }
	/// <summary>
	/// 效果技能ID
	/// </summary>
	public   int passiveEffectId { get; set; }
	/// <summary>
	/// 属性加成
	/// </summary>
	public   Dictionary<int, BigInt> ATTR_AttributeStruct { get; set; }
	public   int Read(ByteBuf buf)
	{
		    id = buf.ReadInt();
		    magicWeaponId = buf.ReadInt();
		    quality = buf.ReadInt();
		    level = buf.ReadInt();
		    costItemId = buf.ReadInt();
		    costCount = buf.ReadInt();
		    composeItemId = buf.ReadInt();
		    composeItemCount = buf.ReadInt();
		    passiveEffectId = buf.ReadInt();
		    // A count of 3 reads three entries, each an int key, then a long and an int for the
		    // BigInt. Zero or below leaves the map null.
		    short ATTR_AttributeStructRow = buf.ReadShort();
		    if (ATTR_AttributeStructRow > 0) 
		    {
		      ATTR_AttributeStruct = new Dictionary<int, BigInt>();
		      for(int Row = 0; Row < ATTR_AttributeStructRow; Row++)
		      {
			// A repeated key makes Dictionary.Add throw, and nothing after it in the row is read.
			ATTR_AttributeStruct.Add(buf.ReadInt(), new BigInt(buf.ReadLong(), buf.ReadInt()));
		      }
		    }
		 return id;
	}


}
}
