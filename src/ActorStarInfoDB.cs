/*
 * Holds one actor star row, laid out like the level row but with unlockLevel read after costCount.
 * Read decodes the ints, then two attribute maps from an int key to a BigInt, and returns Id.
 */
using System.Collections.Generic;
using HotUpdate;
/// <summary>
/// 角色星级属性配置
/// </summary>
 public class ActorStarInfoDB  : IDB
{
	public int Id{ get;  set;} // 编号
	public int group{ get;  set;} // 属性组
	public int star{ get;  set;} // 星级
	public int costCount{ get;  set;} // 消耗道具数量
	public int unlockLevel{ get;  set;} // 升星解锁角色等级
	public Dictionary<int, BigInt>  GROWTH_ATTR_AttributeStruct{ get;  set;} // 成长属性
	public Dictionary<int, BigInt>  FIGHT_ATTR_AttributeStruct{ get;  set;} // 战斗属性
	public int Read(ByteBuf buf)
	{
		Id = buf.ReadInt();
		group = buf.ReadInt();
		star = buf.ReadInt();
		costCount = buf.ReadInt();
		unlockLevel = buf.ReadInt();
		// A short count comes first, then the entries. Zero or less leaves the map null, and a
		// duplicate key makes Dictionary.Add throw partway through the read.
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
						// The BigInt is formed from a long and then an int.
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
