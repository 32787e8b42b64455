/*
 * Converts between Unix timestamps (milliseconds as long, seconds as int) and local DateTime, and
 * builds countdown, elapsed-time and date strings. Every conversion goes through the device's time
 * zone via DateTimeOffset. The string helpers clamp negative spans to zero, then either format
 * digits directly or pass counts to Lang.DBGet. The FormatTime3/4 overloads and GetCountdownTime
 * all delegate to TransTimeSecondIntToString or its day variant, so the h:m:s layout is defined in
 * one place.
 */
using System;
using AOT;

namespace HotUpdate
{
    /// <summary>
    /// 时间工具：时间戳（毫秒或秒，自 1970-01-01 UTC）与本地时间的换算，以及倒计时、日期的显示格式
    /// （文字经 Lang 翻译，没有译文时用原文）
    /// </summary>
    public static class TimeUtil
    {
        /// <summary>
        /// 毫秒时间戳转本地时间
        /// </summary>
        public static DateTime GetDateMs(long ms)
        {
            // LocalDateTime converts the UTC instant to the device's time zone, so the same
            // timestamp shows different hours on devices in different zones.
            return DateTimeOffset.FromUnixTimeMilliseconds(ms).LocalDateTime;
        }

        /// <summary>
        /// 秒时间戳转本地时间
        /// </summary>
        public static DateTime GetDate(int seconds)
        {
            return DateTimeOffset.FromUnixTimeSeconds(seconds).LocalDateTime;
        }

        /// <summary>
        /// 本机当前的毫秒时间戳
        /// </summary>
        public static long GetMilliseconds()
        {
            return DateTimeOffset.Now.ToUnixTimeMilliseconds();
        }

        /// <summary>
        /// 本地时间转毫秒时间戳
        /// </summary>
        public static long GetMilliseconds(DateTime date)
        {
            // DateTime.MinValue (没有设置的时间) 记作 0
            if (date == DateTime.MinValue) return 0;
            // Without this guard, DateTime.MinValue treated as local would throw
            // ArgumentOutOfRangeException in time zones ahead of UTC. A date of Kind Unspecified
            // is read as local time; a Utc date keeps offset zero.
            return new DateTimeOffset(date).ToUnixTimeMilliseconds();
        }

        /// <summary>
        /// 本机当前的秒时间戳
        /// </summary>
        public static int GetNow()
        {
            return (int)DateTimeOffset.Now.ToUnixTimeSeconds();
        }

        public static bool IsSameDay(DateTime a, DateTime b)
        {
            // Only the calendar dates are compared and Kind is ignored, so both values should be
            // in the same zone.
            return a.Date == b.Date;
        }

        /// <summary>
        /// date 当天的某个时刻
        /// </summary>
        /// <param name="time">hourMinute 为 true 时是 时*100+分（如 2030），否则是当天的秒数</param>
        public static DateTime IntToDateTime(DateTime date, int time, bool hourMinute)
        {
            if (hourMinute)
            {
                // For example, 2030 gives 20 hours and 30 minutes (20:30). Minutes above 59 are
                // not checked: 2075 rolls over to 21:15.
                return date.Date.AddHours(time / 100).AddMinutes(time % 100);
            }
            // For example, 3600 gives 01:00:00 of that day.
            return date.Date.AddSeconds(time);
        }

        /// <summary>
        /// 毫秒时间戳所在那天零点的毫秒时间戳
        /// </summary>
        public static long GetToDayTime(long ms)
        {
            // The round trip through local time gives local midnight, not UTC midnight.
            return GetMilliseconds(GetDateMs(ms).Date);
        }

        /// <summary>
        /// 距今天结束（本地零点）还有多少秒
        /// </summary>
        public static int GetDayRemainSecond()
        {
            DateTime now = DateTime.Now;
            // For example, at 23:59:30 this returns 30. The cast drops the fractional seconds.
            return (int)(now.Date.AddDays(1) - now).TotalSeconds;
        }

        /// <summary>
        /// 秒 转 时:分:秒，如 3725 -> 01:02:05
        /// </summary>
        public static string TransTimeSecondIntToString(long seconds)
        {
            if (seconds < 0) seconds = 0;
            // Hours are not capped at 24: 90000 seconds gives 25:00:00.
            return $"{seconds / 3600:00}:{seconds % 3600 / 60:00}:{seconds % 60:00}";
        }

        /// <summary>
        /// 秒 转 x天 时:分:秒；不足一天时同 TransTimeSecondIntToString
        /// </summary>
        /// <param name="showSecond">为 false 时，有天数的只显示到分</param>
        public static string TransTimeSecondIntToStringHasDay(long seconds, bool showSecond = true)
        {
            if (seconds < 0) seconds = 0;
            long day = seconds / 86400;
            // Spans under a day keep the plain h:m:s form with no day text.
            if (day <= 0) return TransTimeSecondIntToString(seconds);
            long rest = seconds % 86400;
            string time = showSecond
                ? $"{rest / 3600:00}:{rest % 3600 / 60:00}:{rest % 60:00}"
                : $"{rest / 3600:00}:{rest % 3600 / 60:00}";
            // For example, 90061 seconds gives day 1 and rest 3661, so the day text is followed by
            // 01:01:01.
            return Singleton<Lang>.Ins.DBGet("{0}天", day) + time;
        }

        /// <summary>
        /// 时间段 转 x天x小时 / x小时x分 / x分x秒
        /// </summary>
        public static string GetDayString(TimeSpan span)
        {
            if (span < TimeSpan.Zero) span = TimeSpan.Zero;
            Lang lang = Singleton<Lang>.Ins;
            // When days are shown, minutes and seconds are dropped.
            if (span.Days > 0) return lang.DBGet("{0}天{1}小时", span.Days, span.Hours);
            if (span.Hours > 0) return lang.DBGet("{0}小时{1}分", span.Hours, span.Minutes);
            return lang.DBGet("{0}分{1}秒", span.Minutes, span.Seconds);
        }

        /// <summary>
        /// 到某个毫秒时间戳的倒计时，如 01:05
        /// </summary>
        public static string GetCountdownTime(long endMs)
        {
            // Integer division truncates, so 1999 ms left shows 1 second. A past endMs clamps to
            // zero.
            long seconds = (endMs - GetMilliseconds()) / 1000;
            if (seconds < 0) seconds = 0;
            // From one hour up, the three-field form is used. Below that, 3599 gives 59:59.
            if (seconds >= 3600) return TransTimeSecondIntToString(seconds);
            return $"{seconds / 60:00}:{seconds % 60:00}";
        }

        /// <summary>
        /// 某个毫秒时间戳距今多久：x分钟前 / x小时前 / x天前
        /// </summary>
        public static string GetLastTime(long ms)
        {
            // A timestamp in the future gives a negative value, which falls into the first branch.
            long seconds = (GetMilliseconds() - ms) / 1000;
            Lang lang = Singleton<Lang>.Ins;
            if (seconds < 60) return lang.DBGet("刚刚");
            if (seconds < 3600) return lang.DBGet("{0}分钟前", seconds / 60);
            if (seconds < 86400) return lang.DBGet("{0}小时前", seconds / 3600);
            return lang.DBGet("{0}天前", seconds / 86400);
        }

        /// <summary>
        /// 秒时间戳 转 年-月-日 时:分（split 为日期的分隔符）
        /// </summary>
        public static string FormatTime(int seconds, char split)
        {
            // The separator is quoted inside the custom format, so it is printed literally instead
            // of being read as a format specifier.
            return GetDate(seconds).ToString($"yyyy'{split}'MM'{split}'dd HH:mm");
        }

        /// <summary>
        /// 秒时间戳 转 年-月-日 时:分:秒
        /// </summary>
        public static string FormatTimeToSconds(int seconds, char split)
        {
            return GetDate(seconds).ToString($"yyyy'{split}'MM'{split}'dd HH:mm:ss");
        }

        /// <summary>
        /// 秒时间戳 转 年-月-日
        /// </summary>
        public static string FormatTimeTODayOfYear(int seconds, char split)
        {
            return GetDate(seconds).ToString($"yyyy'{split}'MM'{split}'dd");
        }

        /// <summary>
        /// 剩余秒数 转 时:分:秒
        /// </summary>
        public static string FormatTime3(int seconds)
        {
            return TransTimeSecondIntToString(seconds);
        }

        /// <summary>
        /// 剩余毫秒数 转 时:分:秒
        /// </summary>
        public static string FormatTime3(long ms)
        {
            // Truncates to whole seconds: 1999 ms shows 00:00:01.
            return TransTimeSecondIntToString(ms / 1000);
        }

        /// <summary>
        /// 剩余毫秒数 转 x天 时:分:秒
        /// </summary>
        public static string FormatTime4(long ms)
        {
            return TransTimeSecondIntToStringHasDay(ms / 1000);
        }

        /// <summary>
        /// 毫秒时间戳 转 时:分
        /// </summary>
        public static string FormatTime5(long ms)
        {
            // Shows the device's local hour and minute.
            return GetDateMs(ms).ToString("HH:mm");
        }

        /// <summary>
        /// 毫秒时间戳 转 月-日 时:分
        /// </summary>
        public static string FormatTime6(long ms)
        {
            return GetDateMs(ms).ToString("MM'-'dd HH:mm");
        }
    }
}
