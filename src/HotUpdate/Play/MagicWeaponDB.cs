using HotUpdate.Play;
using System.Collections.Generic;
namespace HotUpdate.Play{
/// <summary>
/// Magic weapon base row, keyed by id.
/// </summary>
public class   MagicWeaponDB: IDB
{
	/// <summary>
	/// 神兵 BaseID
	/// </summary>
	public   int id { get; set; }
	/// <summary>
	/// 符兵合击ID
	/// </summary>
	public   int suitId { get; set; }
	/// <summary>
	/// 品质 Quality
	/// </summary>
	public   int quality { get; set; }
	/// <summary>
	/// 展示builder名称 Name
	/// </summary>
	public   string name1 { get; set; }
	/// <summary>
	/// 神兵名称 SpritName
	/// </summary>
	public   string name { get; set; }
	/// <summary>
	/// 此神兵道具ID MagicWeaponItemID
	/// </summary>
	public   int magicWeaponItemID { get; set; }
	/// <summary>
	/// 激活神兵消耗道具 costItemId
	/// </summary>
	public   int costItemId { get; set; }
	/// <summary>
	/// 激活神兵消耗个数 costCount
	/// </summary>
	public   int costCount { get; set; }
	/// <summary>
	/// 神兵特技 Skill
	/// </summary>
	public   int passiveEffectId { get; set; }
	/// <summary>
	/// 附加属性 Attr
	/// </summary>
	public   Dictionary<int, BigInt> ATTR_AttributeStruct { get; set; }
	public   int Read(ByteBuf buf)
	{
		    id = buf.ReadInt();
		    suitId = buf.ReadInt();
		    quality = buf.ReadInt();
		    name1 = buf.ReadUTFString();
		    name = buf.ReadUTFString();
		    magicWeaponItemID = buf.ReadInt();
		    costItemId = buf.ReadInt();
		    costCount = buf.ReadInt();
		    passiveEffectId = buf.ReadInt();
		    // Each attribute value is a BigInt built from a long then an int. Both are read per
		    // pair, so one pair is 12 bytes after the int key.
		    short ATTR_AttributeStructRow = buf.ReadShort();
		    if (ATTR_AttributeStructRow > 0) 
		    {
		      ATTR_AttributeStruct = new Dictionary<int, BigInt>();
		      for(int Row = 0; Row < ATTR_AttributeStructRow; Row++)
		      {
			// C# evaluates arguments left to right, so key, long and int are read in that order. A
			// duplicate key throws.
			ATTR_AttributeStruct.Add(buf.ReadInt(), new BigInt(buf.ReadLong(), buf.ReadInt()));
		      }
		    }
		 return id;
	}


}
}
