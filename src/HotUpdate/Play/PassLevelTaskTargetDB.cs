/*
 * Holds one level-pass task target row. Read fills the scalar fields, a count-prefixed int array
 * of extra arguments, and the text and prize fields, and the row is keyed by id.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 通过关卡任务目标
    /// </summary>
    public class PassLevelTaskTargetDB : IDB
    {
        public int id { get; set; }

        public int levelId { get; set; }
        /// <summary>
        /// 1在主界面左上角区域显示 2在选关菜单显示
        /// </summary>
        public int buyType { get; set; }

        public int targetID { get; set; }

        public int targetCount { get; set; }

        /// <summary>
        /// Stays null when the stored count is zero or less; it is never an empty array.
        /// </summary>
        public int[] extraArg { get; set; }

        public string desc { get; set; }

        public string PRIZE_FREE_item { get; set; }

        public string PRIZE_item { get; set; }

        /// <summary>
        /// 免费的钻石绑定
        /// </summary>
        public int PRIZE_FREE_gold_bound { get; set; }
        /// <summary>
        /// 非免费钻石绑定
        /// </summary>
        public int PRIZE_gold_bound { get; set; }
        /// <summary>
        /// 免费的秘法残卷
        /// </summary>
        public int PRIZE_FREE_poker_fragment { get; set; }
        /// <summary>
        /// 非免费的秘法残卷
        /// </summary>
        public int PRIZE_poker_fragment { get; set; }

        public string group { get; set; }
        /// <summary>
        /// Reads in the stored column order. extraArg sits between targetCount and desc, so its
        /// count prefix is always consumed, even when the count is zero.
        /// </summary>
        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            levelId = buf.ReadInt();
            buyType = buf.ReadInt();
            targetID = buf.ReadInt();
            targetCount = buf.ReadInt();
            short count = buf.ReadShort();
            if(count > 0)
            {
                extraArg = new int[count];
                for(int i = 0;i < count;i++)
                {
                     extraArg[i] = buf.ReadInt();
                }
            }
            desc = buf.ReadUTFString();
            // The item prize columns stay raw strings here, while the prize columns that follow
            // are plain ints.
            PRIZE_FREE_item = buf.ReadUTFString();
            PRIZE_item = buf.ReadUTFString();
            PRIZE_FREE_gold_bound = buf.ReadInt();
            PRIZE_gold_bound = buf.ReadInt();
            PRIZE_FREE_poker_fragment = buf.ReadInt();
            PRIZE_poker_fragment = buf.ReadInt();
            // group is the last field, read as a string after the four prize ints.
            group = buf.ReadUTFString();
            return id;
        }
    }
}
