/*
 * Holds one row with an id, a level and a counted map of int attribute pairs, filled by Read in
 * that order.
 */
using HotUpdate.Play;
using System.Collections.Generic;
namespace HotUpdate.Play{
public class   IntensifyLevelsDB: IDB
{
	/// <summary>
	/// 物品Id
	/// </summary>
	public   int id { get; set; }
	/// <summary>
	/// 强化等级
	/// </summary>
	public   int level { get; set; }
	/// <summary>
	/// 属性提升
	/// </summary>
	public   Dictionary<int, int> ATTR_AttributeStruct1 { get; set; }
	public   int Read(ByteBuf buf)
	{
		    id = buf.ReadInt();
		    level = buf.ReadInt();
		    // Zero or a negative count leaves the map null. Each pair is read as key then value,
		    // and a duplicate key makes Add throw.
		    short ATTR_AttributeStruct1Row = buf.ReadShort();
		    if (ATTR_AttributeStruct1Row > 0) 
		    {
		      ATTR_AttributeStruct1 = new Dictionary<int, int>();
		      for(int Row = 0; Row < ATTR_AttributeStruct1Row; Row++)
		      {
			ATTR_AttributeStruct1.Add(buf.ReadInt(), buf.ReadInt());
		      }
		    }
		 return id;
	}


}
}
