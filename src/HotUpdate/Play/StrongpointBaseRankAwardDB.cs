using System.Collections.Generic;

namespace HotUpdate.Play
{
    /// <summary>
    /// 要塞排名奖励基类
    /// </summary>
    public class StrongpointBaseRankAwardDB : IDB
    {
        /// <summary>
        /// 奖励编号
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// 排名
        /// </summary>
        public string ranks { get; set; }

        /// <summary>
        /// 货币奖励 key:类型 value:数量
        /// </summary>
        public Dictionary<int, BigInt> PRIZE_CurrencyStruct { get; set; }

        /// <summary>
        /// 物品奖励 key:物品ID value:数量
        /// </summary>
        public Dictionary<int, int> PRIZE_ItemStruct { get; set; }

        /// <summary>
        /// Rows for guild and personal rank rewards are laid out alike; each subclass reads its own
        /// row (the base reads the same layout, so the group table can be loaded under it). Both
        /// dictionaries stay null when their counts are zero.
        /// </summary>
        public virtual int Read(ByteBuf buf)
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
