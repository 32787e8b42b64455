/*
 * Holds one row keyed by meridianType. Read takes the type, a float cost rate, and then a counted
 * map of int attribute pairs.
 */
using HotUpdate.Play;
using System.Collections.Generic;
namespace HotUpdate.Play{
public class   ImmortalStoneTypeBaseRateDB: IDB
{
	public   int meridianType { get; set; }
	/// <summary>
	/// 银币消耗系数
	/// </summary>
	public   float silverCostRate { get; set; }

	public  Dictionary<int, int> ATTR_AttributeStruct1 {get;set;}
	public   int Read(ByteBuf buf)
	{
		    meridianType = buf.ReadInt();
		    silverCostRate = buf.ReadFloat();
		    // A count of 2 reads two key/value pairs. A count of zero or below leaves
		    // ATTR_AttributeStruct1 null.
		    short ATTR_AttributeStructRow = buf.ReadShort();
		    if (ATTR_AttributeStructRow > 0) 
		    {
		      ATTR_AttributeStruct1 = new Dictionary<int, int>();
		      for(int ATTR_AttributeStruct1Row = 0; ATTR_AttributeStruct1Row < ATTR_AttributeStructRow; ATTR_AttributeStruct1Row++)
		      {
			ATTR_AttributeStruct1.Add(buf.ReadInt(), buf.ReadInt());
		      }
		    }
		 // Returns meridianType instead of an id.
		 return meridianType;
	}


}
}
