/*
 * Applies the player's VIP level bonuses plus month card bonuses to base reward and cost values.
 * Each method looks up the current VIP level's config; percent bonuses scale the value by one plus
 * or minus percent/100 and are skipped entirely when there is no config, while the boss challenge
 * count adds the month card bonus even without one.
 */
using HotUpdate;
using HotUpdate.Play;

namespace HotUpdate.Play {
    public static class GameMarkupUtils {
        // 获取boss挑战额外次数
        public static int GetMarkBossChallengeTime(int initVaule) {
            var cfg = ManagedSingleton<VipData>.Ins.GetVipLvInfo(ManagedSingleton<VipData>.Ins.vip);
            if (cfg != null) {
                // Flat bonus: base 3 with a VIP bonus of 2 and a month card bonus of 1 gives 6.
                initVaule += cfg.db.bossChallengeTime;
            }
            initVaule += ManagedSingleton<MonthCardData>.Ins.GetMonthCardExtraBonus(VipAttType.BossChallengeTime, -1, 0);
            return initVaule;
        }
        public static int GetMarkPokerFragment(int initValue) {
            var cfg = ManagedSingleton<VipData>.Ins.GetVipLvInfo(ManagedSingleton<VipData>.Ins.vip);
            if (cfg != null) {
                //增加图鉴碎片获得效果
                int value = cfg.db.addPokerFragmentPer + ManagedSingleton<MonthCardData>.Ins.GetMonthCardExtraBonus(VipAttType.AddPokerFragmentPer, -1, 0);
                // The cast truncates toward zero: base 7 with a 50 percent bonus gives 7 × 1.5 =
                // 10.5, returned as 10.
                initValue = (int)(initValue * ( 1f + ( (float)value / 100 )));
            }
            return initValue;
        }
        public static float GetMarkMainTask(int initValue) {
            var cfg = ManagedSingleton<VipData>.Ins.GetVipLvInfo(ManagedSingleton<VipData>.Ins.vip);
            if (cfg != null) {
                //增加主线任务获得效果
                int value = cfg.db.addMainTaskPer + ManagedSingleton<MonthCardData>.Ins.GetMonthCardExtraBonus(VipAttType.AddMainTaskPer, -1, 0);
                // The result is truncated to int before being widened to the float return type.
                initValue = (int)(initValue * (1f + ((float)value / 100)));
            }
            return initValue;
        }
        public static BigInt GetMarkTrainCostSilver(BigInt initValue) {
            var cfg = ManagedSingleton<VipData>.Ins.GetVipLvInfo(ManagedSingleton<VipData>.Ins.vip);
            if (cfg != null) {
                //减少培养消耗银两
                int value = cfg.db.subSilverPer + ManagedSingleton<MonthCardData>.Ins.GetMonthCardExtraBonus(VipAttType.SubSilverPer, -1, 0);
                // Reduction: a combined value of 20 multiplies by about 0.8, and 100 multiplies by
                // 0.
                initValue *= (double)(1 - ((float)value / 100));
            }
            return initValue;
        }
        public static BigInt GetMarkDailyTask(BigInt initValue) {
            var cfg = ManagedSingleton<VipData>.Ins.GetVipLvInfo(ManagedSingleton<VipData>.Ins.vip);
            if (cfg != null) {
                //增加日常任务获得效果
                int value = cfg.db.addDailyTaskPer + ManagedSingleton<MonthCardData>.Ins.GetMonthCardExtraBonus(VipAttType.AddDailyTaskPer, -1, 0);
                // Same factor as the int overload below, applied through BigInt multiplication by
                // a double.
                initValue *= (double)(1 + ((float)value / 100));
            }
            return initValue;
        }
        public static int GetMarkDailyTask(int initValue) {
            var cfg = ManagedSingleton<VipData>.Ins.GetVipLvInfo(ManagedSingleton<VipData>.Ins.vip);
            if (cfg != null) {
                //增加日常任务获得效果
                int value = cfg.db.addDailyTaskPer + ManagedSingleton<MonthCardData>.Ins.GetMonthCardExtraBonus(VipAttType.AddDailyTaskPer, -1, 0);
                initValue = (int)(initValue * (1f + ((float)value / 100)));
            }
            return initValue;
        }
    }
}
