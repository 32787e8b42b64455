/*
 * Holds one reward row keyed by level: a damage threshold as a BigInt and up to five prize maps of
 * item id to count. Read fills them from a ByteBuf in stored order, with each map stored as a
 * 16-bit count followed by int key/value pairs. GetPrize lets callers pick one of the five maps by
 * a zero-based position instead of naming the property.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    public class GodProtectPrizeDB : IDB
    {
        /// <summary>
        /// 等级 
        /// </summary>
        public int level { get; set; }

        /// <summary>
        /// 伤害 
        /// </summary>
        public BigInt hurt { get; set; }

        /// <summary>
        /// 奖品1 
        /// </summary>
        public Dictionary<int, int> PRIZE_1_ItemStruct { get; set; }

        /// <summary>
        /// 奖品2 
        /// </summary>
        public Dictionary<int, int> PRIZE_2_ItemStruct { get; set; }

        /// <summary>
        /// 奖品3 
        /// </summary>
        public Dictionary<int, int> PRIZE_3_ItemStruct { get; set; }

        /// <summary>
        /// 奖品4 
        /// </summary>
        public Dictionary<int, int> PRIZE_4_ItemStruct { get; set; }

        /// <summary>
        /// 奖品5 
        /// </summary>
        public Dictionary<int, int> PRIZE_5_ItemStruct { get; set; }

        /// <summary>
        /// Index 0 through 4 maps to PRIZE_1 through PRIZE_5, so GetPrize(2) gives
        /// PRIZE_3_ItemStruct. Any other index returns null, and a slot whose stored count was zero
        /// is also null, so one null check covers both cases.
        /// </summary>
        public Dictionary<int, int> GetPrize(int index)
        {
            switch (index)
            {
                case 0:
                    return PRIZE_1_ItemStruct;
                case 1:
                    return PRIZE_2_ItemStruct;
                case 2:
                    return PRIZE_3_ItemStruct;
                case 3:
                    return PRIZE_4_ItemStruct;
                case 4:
                    return PRIZE_5_ItemStruct;
                default:
                    return null;
            }
        }

        public int Read(ByteBuf buf)
        {
            level = buf.ReadInt();
            // The damage value is built from a long followed by an int. Reading them in the other
            // order would shift every later field.
            hurt = new BigInt(buf.ReadLong(), buf.ReadInt());
            // Each of the five prize blocks repeats the same layout and stays null when its count
            // is zero or less. A repeated item id inside one block makes Dictionary.Add throw.
            var PRIZE_1_ItemStructCount = buf.ReadShort();
            if(PRIZE_1_ItemStructCount > 0)
            {
                PRIZE_1_ItemStruct = new Dictionary<int, int>();
                for(int i0 = 0;i0 < PRIZE_1_ItemStructCount; ++i0)
                {
                    PRIZE_1_ItemStruct.Add(buf.ReadInt(), buf.ReadInt());
                }
            }
            var PRIZE_2_ItemStructCount = buf.ReadShort();
            if(PRIZE_2_ItemStructCount > 0)
            {
                PRIZE_2_ItemStruct = new Dictionary<int, int>();
                for(int i0 = 0;i0 < PRIZE_2_ItemStructCount; ++i0)
                {
                    PRIZE_2_ItemStruct.Add(buf.ReadInt(), buf.ReadInt());
                }
            }
            var PRIZE_3_ItemStructCount = buf.ReadShort();
            if(PRIZE_3_ItemStructCount > 0)
            {
                PRIZE_3_ItemStruct = new Dictionary<int, int>();
                for(int i0 = 0;i0 < PRIZE_3_ItemStructCount; ++i0)
                {
                    PRIZE_3_ItemStruct.Add(buf.ReadInt(), buf.ReadInt());
                }
            }
            var PRIZE_4_ItemStructCount = buf.ReadShort();
            if(PRIZE_4_ItemStructCount > 0)
            {
                PRIZE_4_ItemStruct = new Dictionary<int, int>();
                for(int i0 = 0;i0 < PRIZE_4_ItemStructCount; ++i0)
                {
                    PRIZE_4_ItemStruct.Add(buf.ReadInt(), buf.ReadInt());
                }
            }
            var PRIZE_5_ItemStructCount = buf.ReadShort();
            if(PRIZE_5_ItemStructCount > 0)
            {
                PRIZE_5_ItemStruct = new Dictionary<int, int>();
                for(int i0 = 0;i0 < PRIZE_5_ItemStructCount; ++i0)
                {
                    PRIZE_5_ItemStruct.Add(buf.ReadInt(), buf.ReadInt());
                }
            }
            // Level, not an id, is the key this row reports.
            return this.level;
        }
    }
}
