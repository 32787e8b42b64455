/*
 * Holds one row of level data. Read takes fixed ints, a float and strings, then a counted list of
 * COST_item strings.
 */
using HotUpdate.Play;
namespace HotUpdate.Play{
public class   IntensifyLevelAttrRateDB: IDB
{
	public   int id { get; set; }
	/// <summary>
	/// 阶数
	/// </summary>
	public   int jieLevel { get; set; }
	/// <summary>
	/// 强化等级
	/// </summary>
	public   int level { get; set; }
	/// <summary>
	/// 属性提升率
	/// </summary>
	public   float attrRate { get; set; }
	/// <summary>
	/// 成功概率
	/// </summary>
	public   string chance { get; set; }
	/// <summary>
	/// 幸运值消耗道具使用数量
	/// </summary>
	public   string LUCKY_COST_item { get; set; }
	/// <summary>
	/// 强化回退
	/// </summary>
	public   int rollback { get; set; }
	/// <summary>
	/// 强化额外奖励
	/// </summary>
	public   int notice { get; set; }
	/// <summary>
	/// 强化消耗银币
	/// </summary>
	public   string[] COST_item { get; set; }
	public   int Read(ByteBuf buf)
	{
		    id = buf.ReadInt();
		    jieLevel = buf.ReadInt();
		    level = buf.ReadInt();
		    // attrRate is a float in the stream, sitting between level and the chance string.
		    attrRate = buf.ReadFloat();
		    chance = buf.ReadUTFString();
		    LUCKY_COST_item = buf.ReadUTFString();
		    rollback = buf.ReadInt();
		    notice = buf.ReadInt();
		    // A count of 2 yields a two-element COST_item array. A count of zero or below leaves
		    // COST_item null rather than an empty array.
		    short COST_itemRows = buf.ReadShort();
		    if (COST_itemRows > 0) 
		    {
		      COST_item = new string[COST_itemRows];
		      for(int Row = 0; Row < COST_itemRows; Row++)
		      {
			 COST_item[Row] = buf.ReadUTFString();
		      }
		    }
		 // Returns the id read first.
		 return id;
	}


}
}
