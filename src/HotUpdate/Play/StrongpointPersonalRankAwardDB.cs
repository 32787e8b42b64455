/*
 * Reads a personal rank award row with the same layout the base class reads: id, rank string,
 * currency rewards as an int type with a BigInt built from a long and an int, then item id and
 * count pairs. A dictionary stays null when its count is zero or less, and a repeated key makes
 * Add throw.
 */
using System.Collections.Generic;

namespace HotUpdate.Play
{
	public class StrongpointPersonalRankAwardDB : StrongpointBaseRankAwardDB
	{
		public override int Read(ByteBuf buf)
		{
			id = buf.ReadInt();
			ranks = buf.ReadUTFString();
			short CC = buf.ReadShort();
			if (CC > 0)
			{
				PRIZE_CurrencyStruct = new Dictionary<int, BigInt>();
				for (int i = 0; i < CC; i++)
				{
					PRIZE_CurrencyStruct.Add(buf.ReadInt(), new BigInt(buf.ReadLong(), buf.ReadInt()));
				}
			}
			CC = buf.ReadShort();
			if (CC > 0)
			{
				PRIZE_ItemStruct = new Dictionary<int, int>();
				for (int i = 0; i < CC; i++)
				{
					PRIZE_ItemStruct.Add(buf.ReadInt(), buf.ReadInt());
				}
			}
			return id;
		}
	}
}
