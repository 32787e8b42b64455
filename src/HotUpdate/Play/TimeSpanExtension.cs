/*
 * Formats durations and converts server or Unix timestamps into local time. The text formats come
 * from Lang, so the D2 patterns and unit words can differ per language.
 */
using AOT;
using System;
using System.Text;
using UnityEngine;

namespace HotUpdate.Play
{
    public static class TimeSpanExtension
    {
        public enum ETextStyle
        {
            Long = 0,
            Short
        }

        public static string GetTimeSpanText(this TimeSpan ts)
        {
            StringBuilder sb = new StringBuilder();
            bool over1Day = false;
            // Both checks are strict, so exactly one day falls through to the hours form; 24:00:00
            // gives 24 hours 00 minutes 00 seconds.
            if (ts.TotalDays > 1)
            {
                sb.Append(string.Format(Singleton<Lang>.Ins.Get("{0:D2}天"), (int)ts.TotalDays));
                over1Day = true;
            }
            if (over1Day)
            {
                // Past one day, only hours and minutes follow the days, so 1 day 3 h 5 m gives 01
                // days 03 hours 05 minutes.
                sb.Append(string.Format(Singleton<Lang>.Ins.Get("{0:D2}小时{1:D2}分"), ts.Hours, ts.Minutes));
            }
            else if (ts.TotalHours > 1)
            {
                sb.Append(string.Format(Singleton<Lang>.Ins.Get("{0:D2}小时{1:D2}分{2:D2}秒"), (int)ts.TotalHours, ts.Minutes, ts.Seconds));
            }
            else
            {
                sb.Append(string.Format(Singleton<Lang>.Ins.Get("{0:D2}分{1:D2}秒"), (int)ts.TotalMinutes, ts.Seconds));
            }
            return sb.ToString();
        }

        public static string GetTimeSpanText(this TimeSpan ts, ETextStyle style)
        {
            if (style == ETextStyle.Short)
            {
                // Total hours are not wrapped at 24, so 26 h 4 m 9 s gives 26:04:09.
                return string.Format(Singleton<Lang>.Ins.Get("{0:D2}:{1:D2}:{2:D2}"), (int)ts.TotalHours, ts.Minutes, ts.Seconds);
            }
            return GetTimeSpanText(ts);
        }

        public static double GetCurNextDayZoreValue()
        {
            DateTimeOffset localTime = TimeZoneInfo.ConvertTime(DateTimeOffset.FromUnixTimeMilliseconds(Singleton<ServerTime>.Ins.Time), TimeZoneInfo.Local);
            // Returns the seconds until the next local midnight, for example 5400 at local time
            // 22:30:00.
            TimeSpan ts = localTime.Date.AddDays(1.0) - localTime;
            return (ts.TotalSeconds);
        }

        public static DateTimeOffset GetLocalTimeValue(this int time)
        {
            // The int overload takes Unix seconds, while the long overload takes milliseconds.
            DateTimeOffset localTime = TimeZoneInfo.ConvertTime(DateTimeOffset.FromUnixTimeSeconds(time), TimeZoneInfo.Local);
            return localTime;
        }

        public static DateTimeOffset GetLocalTimeValue(this long time)
        {
            DateTimeOffset localTime = TimeZoneInfo.ConvertTime(DateTimeOffset.FromUnixTimeMilliseconds(time), TimeZoneInfo.Local);
            return localTime;
        }

        public static int GetServerForWeek()
        {
            DateTimeOffset localTime = TimeZoneInfo.ConvertTime(DateTimeOffset.FromUnixTimeMilliseconds(Singleton<ServerTime>.Ins.Time), TimeZoneInfo.Local);
            int index = (int)localTime.DayOfWeek;
            // DayOfWeek counts Sunday as 0; mapping it to 7 gives Monday 1 through Sunday 7.
            if (index == 0)
            {
                index = 7;
            }
            return index;
        }
    }
}
