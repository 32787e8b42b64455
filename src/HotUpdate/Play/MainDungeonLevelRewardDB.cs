/*
 * Holds one main-dungeon reward band. It has a section string giving a range, plus four
 * id-to-amount dictionaries for clear and full-clear rewards. Read fills them from a ByteBuf.
 * MinSection and MaxSection parse the section string lazily on first access and cache the two
 * ends.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using UnityEngine;


namespace HotUpdate.Play
{
	public class MainDungeonLevelRewardDB : IDB
	{
		/// <summary>
		/// -1 marks "not yet parsed"; ParseFieldSection overwrites it on first use.
		/// </summary>
		private int mMaxSection = -1;
		private int mMinSection = -1;
		
		/// <summary>
		/// Parses section if needed before returning, so section must already be set before this is
		/// read.
		/// </summary>
		public int MaxSection
		{
			get { ParseFieldSection(); return mMaxSection; }
		}
		public int MinSection
		{
			get { ParseFieldSection(); return mMinSection; }
		}
		
		/// <summary>
		/// Re-parses while either cached end is still -1, so a range whose end really is -1 is
		/// parsed again on every access. The array from ToIntArr must have at least two entries, or
		/// the indexing throws.
		/// </summary>
		private void ParseFieldSection()
		{
			if(this.mMaxSection == -1 || mMinSection == -1)
			{
				// Element 0 becomes the minimum and element 1 the maximum, in that order.
				int[] intArr = section.ToIntArr('=');
				mMinSection = intArr[0];
				mMaxSection = intArr[1];
			}
			return;
		}
		
		public int     id { get;set; }
		/// <summary>
		/// 段数（区间长度不可为1）
		/// </summary>
		public string  section { get;set; }
		/// <summary>
		/// 通关奖励_货币(金钱,灵力)
		/// </summary>
		public Dictionary<int,int>  PRIZE_CurrencyStruct1 { get;set; }
		/// <summary>
		/// 通关奖励_道具
		/// </summary>
		public Dictionary<int,int>  PRIZE_ItemStruct { get;set; }
		/// <summary>
		/// 全通奖励_货币(金钱,灵力)
		/// </summary>
		public Dictionary<int,int>  PASS_PRIZE_CurrencyStruct1 { get;set; }
		/// <summary>
		/// 全通奖励_道具
		/// </summary>
		public Dictionary<int,int>  PASS_PRIZE_ItemStruct { get;set; }


        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            section = buf.ReadUTFString();
            short len = 0;
            // A count of 0 or less leaves the dictionary null rather than empty, so callers must
            // check for null.
            len = buf.ReadShort();
			if(len > 0)
			{
				PRIZE_CurrencyStruct1 = new Dictionary<int,int>();
				for (int i = 0; i < len; i++)
				{
					// C# evaluates arguments left to right, so the key int is read before the
					// value int. A repeated key in the stream makes Dictionary.Add throw.
					PRIZE_CurrencyStruct1.Add(buf.ReadInt(),buf.ReadInt());
				}
			}
            len = buf.ReadShort();
			if(len > 0)
			{
				PRIZE_ItemStruct = new Dictionary<int,int>();
				for (int i = 0; i < len; i++)
				{
					PRIZE_ItemStruct.Add(buf.ReadInt(),buf.ReadInt());
				}
			}
            len = buf.ReadShort();
			if(len > 0)
			{
				PASS_PRIZE_CurrencyStruct1 = new Dictionary<int,int>();
				for (int i = 0; i < len; i++)
				{
					PASS_PRIZE_CurrencyStruct1.Add(buf.ReadInt(),buf.ReadInt());
				}
			}
            len = buf.ReadShort();
			if(len > 0)
			{
				PASS_PRIZE_ItemStruct = new Dictionary<int,int>();
				for (int i = 0; i < len; i++)
				{
					PASS_PRIZE_ItemStruct.Add(buf.ReadInt(),buf.ReadInt());
				}
			}
			
			return id;
		}
	}
}
