/*
 * Pairs a commodity id with its config and the player's buy history, and answers whether the
 * purchase limit has been reached or a timed offer has ended.
 */
using Proto;

namespace HotUpdate.Play
{
    public class CommodityInfo
    {
        public int id;
        public CommodityConfig config;
        public BuyHistoryProto historyProto;
        /// <summary>
        /// False when there is no history or limitType is 0; otherwise true once the bought count
        /// reaches limitCount, for example limit 3 and count 3 gives true.
        /// </summary>
        public bool IsLimit
        {
            get
            {
                if (historyProto == null || config.limitType == 0)
                {
                    return false;
                }

                return config.limitCount <= historyProto.Count;
            }
        }

        public long endTime = 0;
        /// <summary>
        /// Counts an unset endTime (0) as ended; the bought-count check here does not look at
        /// limitType.
        /// </summary>
        public bool IsLimitEnd
        {
            get
            {
                if (endTime == 0)
                {
                    return true;
                }
                if (endTime <= ServerTime.Ins.Time)
                {
                    return true;
                }
                if (historyProto != null && config.limitCount <= historyProto.Count)
                {
                    return true;
                }

                return false;
            }
        }

        public CommonItemData chooseItem;

        public int shopSortID;

        public CommodityInfo(int id)
        {
            this.id = id;
            config = ShopData.Ins.GetCommodityConfigById(id);
            // A commodity without a config sorts at 10000.
            shopSortID = config == null ? 10000 : config.proto.Sortid;
        }
    }
}
