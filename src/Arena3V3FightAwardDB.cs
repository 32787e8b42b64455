/*
 * Holds one 3v3 fight-count reward row: a section range, a fight count, silver, and two reward
 * maps. Read decodes it from a ByteBuf and returns id.
 */
using System.Collections.Generic;
using HotUpdate;
/// <summary>
/// 竞技场挑战场次奖励表
/// </summary>
 public class Arena3V3FightAwardDB  : IDB
{
	public int id{ get;  set;} // 编号
	/// <summary>
	/// Write-only. Assigning the raw string splits it on '=' into sectionArray, so Read's
	/// assignment is what fills sectionArray.
	/// </summary>
	public string section { set => sectionArray = StringExtensions.ToIntArr(value,'='); } // 段位
	public int[] sectionArray { get; private set; }
	public int idx{ get;  set;} // 唯一
	public int fightCount{ get;  set;} // 挑战场次
	public int PRIZE_silver{ get;  set;} // 银两
	public Dictionary<int, BigInt>  PRIZE_CurrencyStruct{ get;  set;} // 奖励-虚拟货币
	public Dictionary<int, int>  PRIZE_ItemStruct{ get;  set;} // 奖励-道具
	public int Read(ByteBuf buf)
	{
		id = buf.ReadInt();
		section = buf.ReadUTFString();
		idx = buf.ReadInt();
		fightCount = buf.ReadInt();
		PRIZE_silver = buf.ReadInt();
		// The currency map is a short count of entries, each an int key and a BigInt built from a
		// long then an int. A count of zero or less leaves it null.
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
		// This map holds an int key and an int value per entry, unlike the BigInt currency map. A
		// count of zero or less leaves it null.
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
