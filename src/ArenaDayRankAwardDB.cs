/*
 * Holds one daily arena rank reward row: a ranks string plus currency and item reward maps. Read
 * decodes it and returns id.
 */
using System.Collections.Generic;
using HotUpdate;
/// <summary>
/// 竞技场每日段位排行奖励表
/// </summary>
 public class ArenaDayRankAwardDB  : IDB
{
	public int id{ get;  set;} // 编号
	public string ranks{ get;  set;} // 名次
	public Dictionary<int, BigInt>  PRIZE_CurrencyStruct{ get;  set;} // 奖励-货币
	public Dictionary<int, int>  PRIZE_ItemStruct{ get;  set;} // 奖励-道具
	public int Read(ByteBuf buf)
	{
		id = buf.ReadInt();
		ranks = buf.ReadUTFString();
		// A short count precedes each map, and zero or less leaves that map null. Currency values
		// are BigInts built from a long then an int, while item values are plain ints.
		var count1 = buf.ReadShort();
		if( count1 > 0)
		{
			PRIZE_CurrencyStruct = new Dictionary<int, BigInt> ();
			for(var i = 0; i < count1;i++) 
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
				PRIZE_CurrencyStruct.Add(k, v);
			}
		}
		var count2 = buf.ReadShort();
		if( count2 > 0)
		{
			PRIZE_ItemStruct = new Dictionary<int, int> ();
			for(var i = 0; i < count2;i++) 
			{
				int k;
				int v;
				k = buf.ReadInt();
				v = buf.ReadInt();
				PRIZE_ItemStruct.Add(k, v);
			}
		}
		return id;
	}
}
