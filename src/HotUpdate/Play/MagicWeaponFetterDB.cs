/*
 * Holds one fetter row. Read takes ints and strings first, then three counted maps in a fixed
 * order: item prizes (int values), currency prizes (BigInt values), and attributes (BigInt
 * values). The single passiveEffectId int sits between the second and third maps. Each map's count
 * is read only after the previous map's pairs are consumed. A misread count misaligns everything
 * after it.
 */
using HotUpdate.Play;
using System.Collections.Generic;
namespace HotUpdate.Play{
public class   MagicWeaponFetterDB: IDB
{
	/// <summary>
	/// 表ID
	/// </summary>
	public   int id { get; set; }
	/// <summary>
	/// 神兵ID
	/// </summary>
	public   int suitId { get; set; }
	/// <summary>
	/// 组类型
	/// </summary>
	public   int group { get; set; }
	/// <summary>
	/// 组内顺序
	/// </summary>
	public   int index { get; set; }
	/// <summary>
	/// 组标题
	/// </summary>
	public   string Name { get; set; }
	/// <summary>
	/// 激活类型
	/// </summary>
	public   int activeType { get; set; }
	/// <summary>
	/// 激活参数
	/// </summary>
	public   int activeParam { get; set; }
	/// <summary>
	/// 激活消耗道具
	/// </summary>
	public   string items { get; set; }
	/// <summary>
	/// 奖励Item
	/// </summary>
	public   Dictionary<int, int> PRIZE_ItemStruct { get; set; }
	/// <summary>
	/// 奖励货币
	/// </summary>
	public   Dictionary<int, BigInt> PRIZE_CurrencyStruct { get; set; }
	/// <summary>
	/// 被动技能
	/// </summary>
	public   int passiveEffectId { get; set; }
	/// <summary>
	/// 增加基础属性
	/// </summary>
	public   Dictionary<int, BigInt> ATTR_AttributeStruct { get; set; }
	public   int Read(ByteBuf buf)
	{
		    id = buf.ReadInt();
		    suitId = buf.ReadInt();
		    group = buf.ReadInt();
		    index = buf.ReadInt();
		    Name = buf.ReadUTFString();
		    activeType = buf.ReadInt();
		    activeParam = buf.ReadInt();
		    items = buf.ReadUTFString();
		    // A count of 2 reads two int key/value pairs. A count of zero or below leaves
		    // PRIZE_ItemStruct null.
		    short PRIZE_ItemStructRow = buf.ReadShort();
		    if (PRIZE_ItemStructRow > 0) 
		    {
		      PRIZE_ItemStruct = new Dictionary<int, int>();
		      for(int Row = 0; Row < PRIZE_ItemStructRow; Row++)
		      {
			PRIZE_ItemStruct.Add(buf.ReadInt(), buf.ReadInt());
		      }
		    }
		    // Zero or below leaves PRIZE_CurrencyStruct null.
		    short PRIZE_CurrencyStructRow = buf.ReadShort();
		    if (PRIZE_CurrencyStructRow > 0) 
		    {
		      PRIZE_CurrencyStruct = new Dictionary<int, BigInt>();
		      for(int Row1 = 0; Row1 < PRIZE_CurrencyStructRow; Row1++)
		      {
			// Each value is a BigInt built from a long followed by an int, read after the int key.
			// A repeated key makes Add throw.
			PRIZE_CurrencyStruct.Add(buf.ReadInt(), new BigInt(buf.ReadLong(), buf.ReadInt()));
		      }
		    }
		    // This int lies between the currency and attribute maps, so it must be read at this
		    // point.
		    passiveEffectId = buf.ReadInt();
		    // The attribute map uses the same key, long, int pattern as the currency map.
		    short ATTR_AttributeStructRow = buf.ReadShort();
		    if (ATTR_AttributeStructRow > 0) 
		    {
		      ATTR_AttributeStruct = new Dictionary<int, BigInt>();
		      for(int Row2 = 0; Row2 < ATTR_AttributeStructRow; Row2++)
		      {
			ATTR_AttributeStruct.Add(buf.ReadInt(), new BigInt(buf.ReadLong(), buf.ReadInt()));
		      }
		    }
		 // Returns the id read first.
		 return id;
	}


}
}
