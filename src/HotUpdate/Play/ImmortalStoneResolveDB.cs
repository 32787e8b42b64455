/*
 * Holds one row of resolve data. Read takes six ints, then two counted maps of int key to int
 * value from a ByteBuf, in that order. Each map is preceded by a short count. The second map's
 * count can only be read after every pair of the first map has been consumed.
 */
using HotUpdate.Play;
using System.Collections.Generic;
namespace HotUpdate.Play{
public class   ImmortalStoneResolveDB: IDB
{
	public   int id { get; set; }
	/// <summary>
	/// 阶数
	/// </summary>
	public   int jieLevel { get; set; }
	/// <summary>
	/// 品质
	/// </summary>
	public   int quality { get; set; }
	/// <summary>
	/// 强化等级
	/// </summary>
	public   int qhLevel { get; set; }
	/// <summary>
	/// 分解经验
	/// </summary>
	public   int exp { get; set; }
	/// <summary>
	/// 仙石数量
	/// </summary>
	public   int stoneCount { get; set; }

	public  Dictionary<int, int> PRIZE_CurrencyStruct1 {get;set;}

	public  Dictionary<int, int> PRIZE_ItemStruct {get;set;}
	public   int Read(ByteBuf buf)
	{
		    id = buf.ReadInt();
		    jieLevel = buf.ReadInt();
		    quality = buf.ReadInt();
		    qhLevel = buf.ReadInt();
		    exp = buf.ReadInt();
		    stoneCount = buf.ReadInt();
		    // A count of 3 reads three key/value int pairs. A count of 0 or below reads nothing
		    // and leaves the map null rather than empty.
		    short PRIZE_CurrencyStructRow = buf.ReadShort();
		    if (PRIZE_CurrencyStructRow > 0) 
		    {
		      PRIZE_CurrencyStruct1 = new Dictionary<int, int>();
		      for(int PRIZE_CurrencyStruct1Row = 0; PRIZE_CurrencyStruct1Row < PRIZE_CurrencyStructRow; PRIZE_CurrencyStruct1Row++)
		      {
			// The key is read before the value. A repeated key makes Dictionary.Add throw, which
			// stops the rest of the row.
			PRIZE_CurrencyStruct1.Add(buf.ReadInt(), buf.ReadInt());
		      }
		    }
		    // This count must be read only after the first map's pairs are consumed.
		    short PRIZE_ItemStructRow = buf.ReadShort();
		    if (PRIZE_ItemStructRow > 0) 
		    {
		      PRIZE_ItemStruct = new Dictionary<int, int>();
		      for(int PRIZE_ItemStructRow1 = 0; PRIZE_ItemStructRow1 < PRIZE_ItemStructRow; PRIZE_ItemStructRow1++)
		      {
			PRIZE_ItemStruct.Add(buf.ReadInt(), buf.ReadInt());
		      }
		    }
		 return id;
	}


}
}
