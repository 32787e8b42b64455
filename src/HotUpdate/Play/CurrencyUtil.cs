/*
 * Reads currency amounts for cost checks. A CostType becomes an integer id through
 * Extensions.GetEnumMemberInt. Amounts come from BagData, except the guild case, which is read
 * from GuildInfoData's GuildCost.
 */
namespace HotUpdate.Play
{
    public static class CurrencyUtil
    {
        public static int GetCurrencyCount(int type)
        {
            // Any int is cast straight to CostType without a range check.
            return GetCurrencyCount((CostType)type);
        }

        public static int GetCurrencyCount(CostType type)
        {
            return Extensions.GetEnumMemberInt(type);
        }

        /// <summary>
        /// 获取订单消耗
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static int GetCostCount(CostType type)
        {
            return 0;
        }


        public static bool IsFullCurrency(CostType type, int count)
        {
            var cur = GetCurrencyCount(type);
            // An id of 4 is compared against the guild's GuildCost instead of a bag value.
            if (cur == 4)
            {
                return ManagedSingleton<GuildInfoData>.Ins.GuildCost >= count;
            }

            // The bag value is narrowed with ToInt before the comparison.
            return ManagedSingleton<BagData>.Ins.GetValues(cur).ToInt() >= count;
        }

        public static bool IsFullCurrency(CurrencyType type, int count)
        {
            if (type == CurrencyType.Contribution)
            {
                return ManagedSingleton<GuildInfoData>.Ins.GuildCost >= count;
            }
            else
            {
                return ManagedSingleton<BagData>.Ins.GetValues(type).ToInt() >= count;
            }
        }

        public static BigInt GetCurrencyNum(CurrencyType type)
        {
            if (type == CurrencyType.Contribution)
            {
                // GuildCost is wrapped in a BigInt so both branches return the same type.
                return new BigInt((long)ManagedSingleton<GuildInfoData>.Ins.GuildCost);
            }
            else
            {
                return ManagedSingleton<BagData>.Ins.GetValues(type);
            }
        }
    }
}
