/*
 * Enforces play-time and top-up limits from a real-name flag and an age supplied by Initialize.
 * All state is static. Initialize switches the checks on, and Clear switches them off and resets
 * the cached caps. certification holds only while the checks are on and the player is either
 * unverified or under 18. CheckInvest tests a purchase against per-age single and monthly caps
 * read lazily from HealthyRechargeDB. CheckStartGame tests the current time against the window and
 * holiday list of the first HealthyGametimeDB row.
 */
using System.Collections.Generic;

namespace HotUpdate.Play
{

    public static class CertificationUtil
    {
        public static bool certification
        {
            get { return opened && (!realName || age < 18); }
        }

        private static HealthyGametimeDB db;

        /// <summary>
        /// -1 marks a cap that has not been read yet. CheckInvest fills it on first use, and Clear
        /// resets it so a later Initialize picks up caps for the new age.
        /// </summary>
        private static int monthRechargeMax = -1;
        private static int singleRechargeMax = -1;

        private static bool opened = false;
        private static int age = 0;
        private static bool realName = false;

        public static void Clear()
        {
            if (opened)
            {
                opened = false;
                age = 0;
                realName = false;
                monthRechargeMax = singleRechargeMax = -1;
                Timer.Clear(CheckCurTime);
            }
        }

        public static void Initialize(bool realName, int age)
        {
            opened = true;
            CertificationUtil.realName = realName;
            // Without real-name verification, the age is stored as -1.
            CertificationUtil.age = realName ? age : -1;
        }

        public static bool CheckInvest(int price)
        {
            // When certification does not apply, every price passes.
            if (!certification) return true;

            if (!realName)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("未进行实名认证，无法充值"));
                return false;
            }

            if (age < 8)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("8岁以下玩家不得进行游戏充值"));
                return false;
            }

            if (singleRechargeMax == -1)
            {
                singleRechargeMax = GetSingleRecharge();
            }

            if (price > singleRechargeMax)
            {
                TipsUtils.OpenTips(string.Format(Lang.Ins.Get("您单笔充值金额不得超过{0}元"), singleRechargeMax));
                return false;
            }

            if (monthRechargeMax == -1)
            {
                monthRechargeMax = GetMonthRecharge();
            }

            // The month's existing total from GlobalModule plus this price must stay within the
            // cap. With 150 already spent, a cap of 200 and a price of 60, the total of 210 fails
            // and the tip reports 50 still allowed.
            if (GlobalModule.monthChargeRMB + price > monthRechargeMax)
            {
                TipsUtils.OpenTips(string.Format(Lang.Ins.Get("您本月已累计充值{0}元，最多还可充值{1}"),
                    GlobalModule.monthChargeRMB, monthRechargeMax - GlobalModule.monthChargeRMB));
                return false;
            }

            return true;
        }

        public static bool CheckStartGame()
        {
            if (certification)
            {
                if (!CheckTime())
                {
                    return false;
                }
            }

            return true;
        }

        private static bool CheckTime()
        {
            if (!IsGameTime()) return false;
            return true;
        }

        private static void CheckCurTime()
        {
            IsGameTime();
        }

        private static bool IsGameTime()
        {
            if (db == null)
            {
                // The first row in the HealthyGametimeDB enumeration is cached on first use, and
                // Clear does not reset it.
                foreach (var item in DB.GetAll<HealthyGametimeDB>())
                {
                    db = item.Value;
                    break;
                }
            }
            string canGameTime = db.canGameTime;
            // canGameTime is read at fixed offsets as two-digit hour and minute fields with one
            // separator character between them. "20:00-21:00" yields start 2000 and end 2100, both
            // compared as HHMM integers.
            int start = int.Parse(canGameTime.Substring(0, 2)) * 100 + int.Parse(canGameTime.Substring(3, 2));
            int end = int.Parse(canGameTime.Substring(6, 2)) * 100 + int.Parse(canGameTime.Substring(9, 2));
            System.DateTime date;
            // Server time is used once it is past the threshold; before that, the local clock is
            // used.
            if (ServerTime.Ins.Time > 3600000)
            {
                date = TimeUtil.GetDateMs(ServerTime.Ins.Time);
            }
            else
            {
                date = TimeUtil.GetDate(TimeUtil.GetNow());
            }

            // Months and days are written without leading zeros, so holiday entries must use the
            // same unpadded form.
            string today = string.Format("{0}-{1}", date.Month, date.Day);
            // Play is allowed only on Friday, Saturday, Sunday or a listed holiday. Any other day
            // fails before the hour is checked.
            if (date.DayOfWeek != System.DayOfWeek.Friday && date.DayOfWeek != System.DayOfWeek.Saturday &&
                date.DayOfWeek != System.DayOfWeek.Sunday && !CheckHoliday(today))
            {
                return false;
            }

            int cur = date.Hour * 100 + date.Minute;
            // The window includes its start minute and excludes its end minute: with 2000–2100,
            // 20:59 passes and 21:00 fails.
            return cur >= start && cur < end;
        }

        private static bool CheckHoliday(string day)
        {
            // holiday is a comma-separated list, and each entry is matched exactly against the
            // month-day string.
            List<string> holidays = db.holiday.ToStringList(',');
            for (int i = 0, cnt = holidays.Count; i < cnt; i++)
            {
                if (day == holidays[i]) return true;
            }

            return false;
        }

        private static int GetSingleRecharge()
        {
            foreach (var item in DB.GetAll<HealthyRechargeDB>())
            {
                // The first row whose inclusive [ageMin, ageMax] range contains the age supplies
                // the cap. If no row matches, the cap is 0, which rejects any positive price.
                if (age <= item.Value.ageMax && age >= item.Value.ageMin)
                {
                    return item.Value.singleRecharge;
                }
            }

            return 0;
        }

        private static int GetMonthRecharge()
        {
            foreach (var item in DB.GetAll<HealthyRechargeDB>())
            {
                if (age <= item.Value.ageMax && age >= item.Value.ageMin)
                {
                    return item.Value.monthRecharge;
                }
            }

            return 0;
        }
    }

}
