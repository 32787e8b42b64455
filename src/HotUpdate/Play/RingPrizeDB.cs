/*
 * Reads one level-keyed reward row from a ByteBuf: a BigInt damage value, then a currency map
 * stored as a 16-bit count and int key with BigInt value pairs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    public class RingPrizeDB : IDB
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
        /// 奖励货币 
        /// </summary>
        public Dictionary<int, BigInt> PRIZE_CurrencyStruct { get; set; }

        public int Read(ByteBuf buf)
        {
            level = buf.ReadInt();
            hurt = new BigInt(buf.ReadLong(), buf.ReadInt());
            var PRIZE_CurrencyStructCount = buf.ReadShort();
            // A count of zero or less leaves PRIZE_CurrencyStruct null. A repeated currency id
            // makes Dictionary.Add throw.
            if(PRIZE_CurrencyStructCount > 0)
            {
                PRIZE_CurrencyStruct = new Dictionary<int, BigInt>();
                for(int i0 = 0;i0 < PRIZE_CurrencyStructCount; ++i0)
                {
                    PRIZE_CurrencyStruct.Add(buf.ReadInt(), new BigInt(buf.ReadLong(), buf.ReadInt()));
                }
            }
            return this.level;
        }
    }
}
