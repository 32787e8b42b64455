/*
 * Holds one prize row. Read takes an id and two strings, then a currency map and an item map, each
 * preceded by a short count.
 */
using HotUpdate.Play;
using System.Collections.Generic;
namespace HotUpdate.Play{
public class   PrizeDB: IDB
{
	public   int id { get; set; }
	public   string name { get; set; }
	/// <summary>
	/// 客户端显示
	/// </summary>
	public   string clientShow { get; set; }
	/// <summary>
	/// 货币
	/// </summary>
	public   Dictionary<int, int> CurrencyStruct1 { get; set; }
	/// <summary>
	/// 物品
	/// </summary>
	public   Dictionary<int, int> ItemStruct { get; set; }
	public   int Read(ByteBuf buf)
	{
		    id = buf.ReadInt();
		    name = buf.ReadUTFString();
		    clientShow = buf.ReadUTFString();
		    // A count of 0 or below leaves CurrencyStruct1 null. On a reused instance, it keeps
		    // any map from an earlier Read.
		    short CurrencyStructRow = buf.ReadShort();
		    if (CurrencyStructRow > 0) 
		    {
		      CurrencyStruct1 = new Dictionary<int, int>();
		      for(int CurrencyStruct1Row = 0; CurrencyStruct1Row < CurrencyStructRow; CurrencyStruct1Row++)
		      {
			// Pairs are read as key then value, and a repeated key makes Add throw.
			CurrencyStruct1.Add(buf.ReadInt(), buf.ReadInt());
		      }
		    }
		    // This count follows the last currency pair.
		    short ItemStructRow = buf.ReadShort();
		    if (ItemStructRow > 0) 
		    {
		      ItemStruct = new Dictionary<int, int>();
		      for(int ItemStructRow1 = 0; ItemStructRow1 < ItemStructRow; ItemStructRow1++)
		      {
			ItemStruct.Add(buf.ReadInt(), buf.ReadInt());
		      }
		    }
		 return id;
	}


}
}
