/*
 * Holds one sublimation row. Read takes four ints, then a counted COST_item string array, then a
 * counted map of int keys to BigInt values.
 */
using HotUpdate.Play;
using System.Collections.Generic;
namespace HotUpdate.Play{
public class   MagicWeaponSublimationDB: IDB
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
	/// 消耗道具
	/// </summary>
	public   string[] COST_item { get; set; }
	/// <summary>
	///  附加属性
	/// </summary>
	public   Dictionary<int, BigInt> ATTR_AttributeStruct { get; set; }
	public   int Read(ByteBuf buf)
	{
		    id = buf.ReadInt();
		    magicWeaponId = buf.ReadInt();
		    quality = buf.ReadInt();
		    level = buf.ReadInt();
		    // A count of 2 produces a two-element array. Zero or below leaves COST_item null.
		    short COST_itemRows = buf.ReadShort();
		    if (COST_itemRows > 0) 
		    {
		      COST_item = new string[COST_itemRows];
		      for(int Row = 0; Row < COST_itemRows; Row++)
		      {
			 COST_item[Row] = buf.ReadUTFString();
		      }
		    }
		    short ATTR_AttributeStructRow = buf.ReadShort();
		    if (ATTR_AttributeStructRow > 0) 
		    {
		      ATTR_AttributeStruct = new Dictionary<int, BigInt>();
		      for(int Row1 = 0; Row1 < ATTR_AttributeStructRow; Row1++)
		      {
			// The key is read first, then a long and an int for the BigInt. A repeated key throws
			// from Add.
			ATTR_AttributeStruct.Add(buf.ReadInt(), new BigInt(buf.ReadLong(), buf.ReadInt()));
		      }
		    }
		 return id;
	}


}
}
