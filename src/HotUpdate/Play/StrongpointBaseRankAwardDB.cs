using System.Collections.Generic;

namespace HotUpdate.Play
{
    /// <summary>
    /// 要塞排名奖励基类
    /// </summary>
    public abstract class StrongpointBaseRankAwardDB : IDB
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
        /// row. Both dictionaries stay null when their counts are zero.
        /// </summary>
        public abstract int Read(ByteBuf buf);
    }
}
