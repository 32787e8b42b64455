/*
 * Reads one reward row from a ByteBuf: id, wuxing and level ints, a BigInt damage value built from
 * a long then an int, and an item prize map. It returns id as the key.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    public class WuxingPrizeDB : IDB
    {
        /// <summary>
        /// id 
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// 五行1、火2、风3、冰 
        /// </summary>
        public int wuxing { get; set; }

        /// <summary>
        /// 等级/关卡 
        /// </summary>
        public int level { get; set; }

        /// <summary>
        /// 奖品伤害血量 
        /// </summary>
        public BigInt hurt { get; set; }

        /// <summary>
        /// 奖品 
        /// </summary>
        public Dictionary<int, int> PRIZE_ItemStruct { get; set; }

        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            wuxing = buf.ReadInt();
            level = buf.ReadInt();
            hurt = new BigInt(buf.ReadLong(), buf.ReadInt());
            // Prizes are a 16-bit count followed by int item id and int amount pairs. A count of
            // zero or less leaves PRIZE_ItemStruct null, and a repeated item id makes
            // Dictionary.Add throw.
            var PRIZE_ItemStructCount = buf.ReadShort();
            if(PRIZE_ItemStructCount > 0)
            {
                PRIZE_ItemStruct = new Dictionary<int, int>();
                for(int i0 = 0;i0 < PRIZE_ItemStructCount; ++i0)
                {
                    PRIZE_ItemStruct.Add(buf.ReadInt(), buf.ReadInt());
                }
            }
            return this.id;
        }
    }
}
