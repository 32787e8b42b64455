/*
 * Pairs a lottery type and its GuildLotteryDB row with a count that GuildLotteryData sets and
 * increments.
 */
namespace HotUpdate.Play
{
    public class GuildLotteryInfo
    {
        public int type;
        public int count;

        public GuildLotteryDB db;

        public GuildLotteryInfo(int type, GuildLotteryDB db)
        {
            this.type = type;
            this.db = db;
        }
    }
}
