/*
 * Opens activity screens after start and access checks, and parses bracketed schedule strings
 * shaped like "[*][*][WEEK@1,3][20][30]" into day, hour and minute values. GetTimeByString cuts
 * the string into fields, GetStringInfo expands each field into a list of integers, and
 * GetTimesString joins the lists in field order. The formatting and check methods then read
 * position 2 as weekdays and positions 3 and 4 as hours and minutes. Times are encoded as
 * hour*100+minute and compared with the clock from ServerTime, except in GetTimesForCurrentWeek,
 * which parses the string on its own and uses the local DateTime.Now. The class holds no state and
 * every method is static.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AOT;
using UnityEngine;

namespace HotUpdate.Play
{
    public class ActivityUtils
    {
        /// <summary>
        /// 打开活动界面
        /// </summary>
        /// <param name="activityType"></param>
        public static void OpenActivity(int activityType)
        {
            // Every activity type is gated on the activity having started; types other than the
            // three cases below do nothing after this check.
            if (!ManagedSingleton<ActivityData>.Ins.IsActivityStart(activityType))
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("活动未开启"));
                return;
            }
            switch (FunctionExtensions.ToEnum<FunctionType>(activityType))
            {
                case FunctionType.GODS_WAR:
                    // IsOpened fills oStr through ref with the text to show when
                    // SystemId.GODSFIGHT is not open yet, and that text becomes the tip.
                    string oStr = "";
                    if (!Singleton<SystemOpener>.Ins.IsOpened(SystemId.GODSFIGHT, ref oStr))
                    {
                        TipsUtils.OpenTips(oStr);
                        return;
                    }

                    // Entry is refused while the player is in an instance-zone map, so the scene
                    // request below is only sent from other maps.
                    if (Singleton<SceneModule>.Ins.IsInstanceZones)
                    {
                        TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("很抱歉，您当前处于副本地图中，无法参与"));
                        return;
                    }
                    BaseRequester<GodsWarRequester>.Ins.ReqEnterGodsWarScene();
                    break;
                case FunctionType.STRONGHOLD:
                    SystemId.Open(SystemId.STRONGHOLD);
                    break;
                case FunctionType.HIGHARENA:
                    SystemId.Open(SystemId.HIGHARENA);
                    break;
            }
        }

        public static object GetActivityDb(FunctionType activityType)
        {
            return null;
        }

        /// <summary>
        /// 获取活动时间
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static List<List<int>> GetTimesString(string str)
        {
            // Each field's position is cast to TimeStringIdx, so the order of the bracketed fields
            // decides how each one is parsed.
            List<List<int>> rtnTimes = new List<List<int>>();
            List<string> timeLs = GetTimeByString(str);
            for (int i = 0, max = timeLs.Count; i < max; i++)
            {
                rtnTimes.Add(GetStringInfo((TimeStringIdx)i, timeLs[i]));
            }
            return rtnTimes;
        }

        /// <summary>
        /// 文本时间转换
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static List<string> GetTimeByString(string str)
        {
            List<string> rtnTimes = new List<string>();
            // Splitting on '[' leaves whatever precedes the first bracket at index 0, which is
            // skipped; each later piece is cut at its last ']', e.g. "WEEK@1,3]" gives "WEEK@1,3".
            // Text with no '[' gives an empty list.
            string[] arr = str.Split('[');
            for (int i = 1, max = arr.Length; i < max; i++)
            {
                rtnTimes.Add(arr[i].Substring(0, arr[i].LastIndexOf(']')));
            }
            return rtnTimes;
        }

        /// <summary>
        /// 返回列表值
        /// </summary>
        /// <param name="idx"></param>
        /// <param name="str"></param>
        /// <returns></returns>
        public static List<int> GetStringInfo(TimeStringIdx idx, string str)
        {
            List<int> list = new List<int>();

            switch (idx)
            {
                case TimeStringIdx.Day:
                    // Day fields list weekday numbers after '@': "WEEK@1_5" expands the range to
                    // 1..5 inclusive, and "WEEK@1,3,5" gives 1, 3, 5. "*" or any text without WEEK
                    // leaves the list empty.
                    if (str != "*" && str.Contains("WEEK"))
                    {
                        if (str.Contains("_"))
                        {
                            string[] arr = str.Split('@')[1].Split('_');
                            int min = arr[0].ToInt();
                            int max = arr[1].ToInt();
                            for (int i = min; i <= max; i++)
                            {
                                list.Add(i);
                            }
                        }
                        else
                        {
                            string[] arr = str.Split('@')[1].Split(',');
                            for (int j = 0; j < arr.Length; j++)
                            {
                                list.Add(arr[j].ToInt());
                            }
                        }
                    }
                    break;
                case TimeStringIdx.Hour:
                    // Hour fields: "*" means every hour 0..23, "10_12" gives 10, 11, 12, and
                    // anything else is read as a comma list such as "12,20" by ToIntList.
                    if (str == "*")
                    {
                        for (int i = 0; i < 24; i++)
                        {
                            list.Add(i);
                        }
                    }
                    else
                    {
                        if (str.Contains("_"))
                        {
                            string[] arr = str.Split('_');
                            int min = arr[0].ToInt();
                            int max = arr[1].ToInt();
                            for (int i = min; i <= max; i++)
                            {
                                list.Add(i);
                            }
                        }
                        else
                        {
                            list.AddRange(str.ToIntList(','));
                        }
                    }
                    break;
                case TimeStringIdx.Minute:
                    // Minute fields accept only "*" (0..59) or a comma list; there is no range
                    // form here.
                    if (str == "*")
                    {
                        for (int i = 0; i < 60; i++)
                        {
                            list.Add(i);
                        }
                    }
                    else
                    {
                        list.AddRange(str.ToIntList(','));
                    }
                    break;
                // Year, Month and Second fields are matched but always return an empty list.
                case TimeStringIdx.Year:
                    break;
                case TimeStringIdx.Month:
                    break;
                case TimeStringIdx.Second:
                    break;
            }
            return list;
        }

        /// <summary>
        /// 获取一星期内礼包每天享有的数量
        /// </summary>
        /// <returns></returns>
        public static List<int> GetEveryDayByWeek(string str)
        {
            // Returns position 2 of the parsed schedule, the weekday list, e.g. 1, 2, 3, 4, 5 for
            // "WEEK@1_5".
            return GetTimesString(str)[2];
        }

        /// <summary>
        /// 获取描述数字
        /// </summary>
        /// <param name="ls"></param>
        /// <returns></returns>
        public static string GetDes(List<int> ls)
        {
            // With seven or more entries the text is the 每天 translation. Otherwise each day goes
            // through UIConfigure.GetCnNum and gets a trailing 、 after the 周 prefix, and the
            // Remove drops the final 、. Any 七 in the result is then replaced with 日.
            string str = Singleton<Lang>.Ins.Get("周");
            if (ls.Count >= 7)
            {
                str = Singleton<Lang>.Ins.Get("每天");
            }
            else
            {
                for (int i = 0, max = ls.Count; i < max; i++)
                {
                    str += UIConfigure.GetCnNum(ls[i]) + "、";
                }
                str = str.Remove(str.Length - 1);
            }
            return str.Replace('七', '日');
        }

        /// <summary>
        /// 获取时间转换
        /// </summary>
        /// <param name="str">时间格式</param>
        /// <returns>[DAY] [HOUR] [MINUTE]</returns>
        public static string GetOneTime(string str)
        {
            // Builds every hour:minute pair, hours outer and minutes inner, and returns only the
            // first, so "[*][*][*][9][5,30]" gives "09:05". An empty schedule returns
            // string.Empty.
            List<List<int>> timeLs = GetTimesString(str);
            if (timeLs.Count <= 0) return string.Empty;
            List<string> timeList = new List<string>();
            List<int> hours = timeLs[3];
            List<int> minutes = timeLs[4];
            for (int i = 0, max = hours.Count; i < max; i++)
            {
                for (int j = 0, m = minutes.Count; j < m; j++)
                {
                    // Values under 10 get a leading zero, e.g. 9 becomes "09"; larger values print
                    // unchanged.
                    string valueHource = hours[i].ToString().Length >= 2
                        ? hours[i].ToString()
                        : string.Format("0{0}", hours[i]);
                    string valueInu = minutes[j].ToString().Length >= 2
                        ? minutes[j].ToString()
                        : string.Format("0{0}", minutes[j]);
                    timeList.Add(valueHource + ":" + valueInu);
                }
            }
            return timeList[0];
        }

        /// <summary>
        /// 获取所有时间转换
        /// </summary>
        /// <param name="str">时间格式</param>
        /// <returns>[DAY] [HOUR] [MINUTE]</returns>
        public static List<string> GetMoreTimes(string str)
        {
            // Same pairing as GetOneTime but keeps the whole list, e.g. hours 10, 20 and minutes
            // 0, 30 give 10:00, 10:30, 20:00, 20:30. An empty schedule returns null rather than an
            // empty list.
            List<List<int>> timeLs = GetTimesString(str);
            if (timeLs.Count <= 0) return null;
            List<string> timeList = new List<string>();
            List<int> hours = timeLs[3];
            List<int> minutes = timeLs[4];
            for (int i = 0, max = hours.Count; i < max; i++)
            {
                for (int j = 0, m = minutes.Count; j < m; j++)
                {
                    string valueHource = hours[i].ToString().Length >= 2
                        ? hours[i].ToString()
                        : string.Format("0{0}", hours[i]);
                    string valueInu = minutes[j].ToString().Length >= 2
                        ? minutes[j].ToString()
                        : string.Format("0{0}", minutes[j]);
                    timeList.Add(valueHource + ":" + valueInu);
                }
            }
            return timeList;
        }

        /// <summary>
        /// 获取时间转换（1440分钟制）
        /// </summary>
        /// <param name="str">时间格式</param>
        /// <returns>[DAY] [HOUR] [MINUTE]</returns>
        public static int GetOneTimeInt(string str)
        {
            // Encodes the first hour and minute as hour*100+minute, e.g. [20][30] gives 2030, so
            // times compare as plain integers. An empty schedule returns 0.
            List<List<int>> timeLs = GetTimesString(str);
            if (timeLs.Count <= 0) return 0;
            List<int> timeList = new List<int>();
            List<int> hours = timeLs[3];
            List<int> minutes = timeLs[4];
            for (int i = 0, max = hours.Count; i < max; i++)
            {
                for (int j = 0, m = minutes.Count; j < m; j++)
                {
                    timeList.Add(hours[i]*100 + minutes[j]);
                }
            }
            return timeList[0];
        }

        /// <summary>
        /// 获取所有时间转换
        /// </summary>
        /// <param name="str">时间格式</param>
        /// <returns>[DAY] [HOUR] [MINUTE]</returns>
        public static List<int> GetMoreTimesInt(string str)
        {
            // Every hour/minute pair in the same hour*100+minute form and hour-major order, e.g.
            // hours 10, 20 with minutes 0, 30 give 1000, 1030, 2000, 2030. An empty schedule
            // returns null.
            List<List<int>> timeLs = GetTimesString(str);
            if (timeLs.Count <= 0) return null;
            List<int> timeList = new List<int>();
            List<int> hours = timeLs[3];
            List<int> minutes = timeLs[4];
            for (int i = 0, max = hours.Count; i < max; i++)
            {
                for (int j = 0, m = minutes.Count; j < m; j++)
                {
                    timeList.Add(hours[i]*100 + minutes[j]);
                }
            }
            return timeList;
        }


        /// <summary>
        /// 当前周几
        /// </summary>
        /// <returns></returns>
        public static int GetCurDay()
        {
            // Maps DayOfWeek, where Sunday is 0, onto a Monday=1 to Sunday=7 scale that matches
            // the WEEK@ day numbers.
            DateTime dt = TimeUtil.GetDateMs(Singleton<ServerTime>.Ins.Time);
            if (dt.DayOfWeek == DayOfWeek.Sunday)
            {
                return 7;
            }
            return (int)dt.DayOfWeek;
        }

        /// <summary>
        /// 获取这周一的时间戳
        /// </summary>
        /// <returns></returns>
        public static long GetMonDayTime()
        {
            // Steps back (day-1) whole days in milliseconds from server time, e.g. 2 days on a
            // Wednesday. It then truncates to midnight of that date before converting back to
            // milliseconds.
            int watDay = GetCurDay();
            DateTime mondayDt = TimeUtil.GetDateMs(Singleton<ServerTime>.Ins.Time - (watDay - 1)*24*3600*1000);
            return TimeUtil.GetMilliseconds(new DateTime(mondayDt.Year, mondayDt.Month, mondayDt.Day));
        }

        /// <summary>
        /// 获取下周一时间戳
        /// </summary>
        public static long GetNextMondayTime()
        {
            // The product is 604,800,000 ms, exactly seven days after this Monday's midnight.
            return GetMonDayTime() + 600*60*24*7*100;
        }

        /// <summary>
        /// 判断时间是否过时
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool GetTimeIsFinish(string str)
        {
            // True only once the current hour*100+minute is strictly past the first scheduled
            // time. With 2030 it is false at 20:30 and true from 20:31.
            int intTimes = GetOneTimeInt(str);
            DateTime curDt = TimeUtil.GetDateMs(Singleton<ServerTime>.Ins.Time);
            if (curDt.Hour*100 + curDt.Minute > intTimes)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false while any listed hour*100+minute time is still ahead or equal to now.
        /// Seconds are added as a fraction, so 20:30:45 counts as 2030.45 and is past 2030. An
        /// empty list returns true.
        /// </summary>
        public static bool GetTimeIsFinish(List<int> times)
        {
            DateTime curDt = TimeUtil.GetDateMs(Singleton<ServerTime>.Ins.Time);
            for (int i = 0, max = times.Count; i < max; i++)
            {
                if (curDt.Hour*100 + curDt.Minute + curDt.Second/100f <= times[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 处理时间转换(参数毫秒)
        /// </summary>
        /// <param name="_val"></param>
        /// <returns>返回mm:ss </returns>
        public static string LongToString(long _val)
        {
            // Milliseconds are truncated to whole seconds, and h is reused for hours, minutes and
            // seconds in turn. 3725000 gives "01:02:05", while anything under an hour drops the
            // hour part, e.g. 125000 gives "02:05".
            int second = (int)(_val*0.001f);
            int h = second/3600;
            string strH = h >= 10 ? h.ToString() : "0" + h.ToString();
            h = (second % 3600) / 60;
            string strM = h >= 10 ? h.ToString() : "0" + h.ToString();
            h = (second % 3600) % 60;
            string strS = h >= 10 ? h.ToString() : "0" + h.ToString();

            int hour = second/3600;
            if (hour == 0) return strM + ":" + strS;
            return strH + ":" + strM + ":" + strS;
        }

        /// <summary>
        /// 在字符串里面拿时间
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static DateTime GetDataTime(string str, int minut = 0)
        {
            // Combines today's server date with the first scheduled hour*100+minute value through
            // TimeUtil.IntToDateTime.
            int curTimeInt = GetOneTimeInt(str);
            return TimeUtil.IntToDateTime(TimeUtil.GetDateMs(Singleton<ServerTime>.Ins.Time), curTimeInt, true);
        }

        /// <summary>
        /// 获取时间戳
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static List<long> GetTimeStamp(string str, int minut = 0)
        {
            // Each DateTime from GetTimesForCurrentWeek becomes milliseconds plus minut minutes,
            // e.g. minut 5 adds 300,000. The order of that list is kept.
            return GetTimesForCurrentWeek(str).ConvertAll(x => TimeUtil.GetMilliseconds(x) + minut * 60 * 1000);
        }

        /// <summary>
        /// Same as GetTimeStamp, but the offset is in seconds, e.g. 30 adds 30,000 ms.
        /// </summary>
        public static List<long> GetTimeStampBySecond(string str, int second)
        {
            return GetTimesForCurrentWeek(str).ConvertAll(x => TimeUtil.GetMilliseconds(x) + second * 1000);
        }

        /// <summary>
        /// 获取时间
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static List<DateTime> GetTimesForCurrentWeek(string input)
        {
            // Splitting on both brackets with RemoveEmptyEntries gives the bare fields, e.g.
            // "[*][*][WEEK@1,3][20][30]" becomes *, *, WEEK@1,3, 20, 30. Every value is read with
            // int.Parse, so the day field must be a comma list and hour and minute must be single
            // integers.
            string[] parts = input.Split(new char[] { ']', '[' }, StringSplitOptions.RemoveEmptyEntries);
            string dayOfWeek = parts[2];
            int hour = int.Parse(parts[3]), minute = int.Parse(parts[4]);
            int[] selectedDays = dayOfWeek.Replace("WEEK@", "").Split(',').Select(int.Parse).ToArray();

            DateTime now = DateTime.Now;
            int curDay = now.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)now.DayOfWeek;
            // Monday of the current local week, found from the Monday=1 to Sunday=7 day number;
            // only its date part is used below.
            DateTime monday = now.AddDays(-curDay + 1);
            DateTime sunday = monday;
            List<DateTime> list = new List<DateTime>();
            for (int i = 0; i < selectedDays.Length; i++)
            {
                // Adds one entry per selected day this week, in the order listed, e.g. "WEEK@1,3"
                // on a Wednesday gives this Monday and this Wednesday at 20:30.
                sunday = monday.AddDays(selectedDays[i] - 1);
                list.Add(new DateTime(sunday.Year, sunday.Month, sunday.Day, hour, minute, 0));
            }
            //上一星期最后一天
            sunday = now.AddDays(-curDay - 7 + 1).AddDays(selectedDays[selectedDays.Length-1] - 1);
            list.Add(new DateTime(sunday.Year, sunday.Month, sunday.Day, hour, minute, 0));
            //下一星期第一天
            sunday = now.AddDays(-curDay + 7 + 1).AddDays(selectedDays[0] - 1);
            list.Add(new DateTime(sunday.Year, sunday.Month, sunday.Day, hour, minute, 0));
            // The list holds the current-week days in the given order, then last week's last
            // listed day, then next week's first listed day, so it is not sorted by time.
            return list;
        }



        /// <summary>
        /// 获取时间-时分
        /// </summary>
        /// <param name="time"></param>
        /// <param name="move"></param>
        /// <returns></returns>
        public static string GetStringTime(int time, int move)
        {
            // Adds move minutes to an hour*100+minute time and formats it as HH:MM, carrying
            // minute overflow into the hour. For 930 with move 45: 30+45=75, then 100+15=115, then
            // 900+115=1015, shown as "10:15". Results under four digits are zero-padded, so 830
            // with move 0 gives "08:30".
            int timeM = time%100 + move%60;
            int timeH = (timeM/60*100) + (move/60*100) + (timeM%60);
            time = time/100*100 + (timeH);
            string temp = time.ToString().Length >= 4 ? time.ToString() : time.ToString("0000");
            return temp.Insert(2, ":");
        }

        /// <summary>
        /// 转换剩余秒数为"X小时X分" 
        /// </summary>
        /// <param name="second"></param>
        /// <returns></returns>
        public static string TransTimeSecondIntToString(long second)
        {
            System.Text.StringBuilder returnTimeString = new System.Text.StringBuilder();
            // Splits the seconds into whole days, the hours left after those days, and the minutes
            // and seconds within the hour, e.g. 93900 gives 1 day, 2 hours, 5 minutes.
            long day = second/(3600*24);
            long hour = (second - day*3600*24)/3600;
            long minner = (second%3600)/60;
            long s = (second % 3600) % 60;
            // Seven days or more shows only the day count, e.g. 700000 s gives "8天".
            if (day >= 7)
            {
                returnTimeString.Append(day + Singleton<Lang>.Ins.Get("天"));
                return returnTimeString.ToString();
            }
            if (day > 0)
            {
                returnTimeString.Append(day + Singleton<Lang>.Ins.Get("天"));
            }
            if (hour > 0)
            {
                returnTimeString.Append(hour + Singleton<Lang>.Ins.Get("小时"));
            }
            else
            {
                // With days but zero hours only the day count is returned, e.g. 86700 s gives
                // "1天". With neither days nor hours, "00" is written as the hour part of the colon
                // form.
                if (day > 0)
                    return returnTimeString.ToString();
                returnTimeString.Append("00");
            }
            // Non-zero hours give the "X小时MM分" form, e.g. 3725 s gives "1小时02分".
            // Other cases fall through to the colon form, e.g. 125 s gives "00:02:05".
            if (hour > 0)
            {
                if (minner < 10)
                {
                    returnTimeString.Append("0");
                    returnTimeString.Append(minner + Singleton<Lang>.Ins.Get("分"));
                }

                else
                {
                    returnTimeString.Append(minner + Singleton<Lang>.Ins.Get("分"));
                }
                return returnTimeString.ToString();
            }
            returnTimeString.Append(":");
            if (minner < 10)
            {
                returnTimeString.Append("0");
                returnTimeString.Append(minner);
            }

            else
            {
                returnTimeString.Append(minner);
            }
            returnTimeString.Append(":");
            if (s < 10)
            {
                returnTimeString.Append("0");
                returnTimeString.Append(s);
            }

            else
            {
                returnTimeString.Append(s);
            }
            return returnTimeString.ToString();
        }
    }
}
