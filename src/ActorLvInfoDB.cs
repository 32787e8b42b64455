/*
 * Holds one actor level row: ids and cost as ints, followed by two attribute maps from an int key
 * to a BigInt. Read decodes both maps from a ByteBuf and returns Id.
 */
using System.Collections.Generic;
using HotUpdate;
/// <summary>
/// 角色等级属性配置
/// </summary>
 public class ActorLvInfoDB  : IDB
{
	public int Id{ get;  set;} // 编号
	public int group{ get;  set;} // 属性组
	public int level{ get;  set;} // 等级
	public int costCount{ get;  set;} // 消耗道具数量
	public Dictionary<int, BigInt>  GROWTH_ATTR_AttributeStruct{ get;  set;} // 成长属性
	public Dictionary<int, BigInt>  FIGHT_ATTR_AttributeStruct{ get;  set;} // 战斗属性
	public int Read(ByteBuf buf)
	{
		Id = buf.ReadInt();
		group = buf.ReadInt();
		level = buf.ReadInt();
		costCount = buf.ReadInt();
		// Each map is a short count followed by that many entries. A count of zero or less leaves
		// the dictionary null, and a repeated key makes Add throw.
		var count1 = buf.ReadShort();
		if( count1 > 0)
		{
			GROWTH_ATTR_AttributeStruct = new Dictionary<int, BigInt> ();
			for(var i = 0; i < count1;i++) 
			{
				int k;
				BigInt v;
				k = buf.ReadInt();
				{
					{
						// Each BigInt value is built from a long followed by an int, read in that
						// order.
						var n2 = buf.ReadLong();
						var n3 = buf.ReadInt();
						v = new BigInt (n2, n3);
					}
				}
				GROWTH_ATTR_AttributeStruct.Add(k, v);
			}
		}
		var count2 = buf.ReadShort();
		if( count2 > 0)
		{
			FIGHT_ATTR_AttributeStruct = new Dictionary<int, BigInt> ();
			for(var i = 0; i < count2;i++) 
			{
				int k;
				BigInt v;
				k = buf.ReadInt();
				{
					{
						var n2 = buf.ReadLong();
						var n3 = buf.ReadInt();
						v = new BigInt (n2, n3);
					}
				}
				FIGHT_ATTR_AttributeStruct.Add(k, v);
			}
		}
		return Id;
	}
}
