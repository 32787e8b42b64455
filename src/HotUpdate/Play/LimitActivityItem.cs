namespace HotUpdate.Play
{
    /// <summary>
    /// A limited-time activity: its configuration, its state and the times (server milliseconds)
    /// of its periods. Index i of each time array belongs to period i; the current period is the
    /// first one that has not ended yet.
    /// </summary>
    public class LimitActivityItem
    {
        public ActivelimitDB db;

        public EActivityState State { get; set; }

        /// <summary>
        /// 报名开始
        /// </summary>
        public long[] signUpTime = new long[0];
        /// <summary>
        /// 报名截止
        /// </summary>
        public long[] signUpEndTime = new long[0];
        /// <summary>
        /// 活动开始
        /// </summary>
        public long[] startTime = new long[0];
        /// <summary>
        /// 可以进入
        /// </summary>
        public long[] enterTime = new long[0];
        /// <summary>
        /// 活动结束
        /// </summary>
        public long[] endTime = new long[0];

        public int Id
        {
            get { return db != null ? db.id : 0; }
        }

        /// <summary>
        /// The times of today's periods from the row: period i signs up at signUpTime[i] for
        /// signUpDuration minutes and starts at startTime[i] ("[year][month][day][hour][minute]"),
        /// when it can be entered, for duration minutes.
        /// </summary>
        public void SetTimes()
        {
            long today = TimeUtil.GetMilliseconds(TimeUtil.GetDateMs(AOT.Singleton<ServerTime>.Ins.Time).Date);
            signUpTime = At(today, db.signUpTime);
            signUpEndTime = System.Array.ConvertAll(signUpTime, t => t + db.signUpDuration * 60000L);
            startTime = At(today, db.startTime);
            enterTime = (long[])startTime.Clone();
            endTime = System.Array.ConvertAll(startTime, t => t + db.duration * 60000L);
        }

        private static long[] At(long day, string[] times)
        {
            // hhmm, as ActivityUtils packs a time: 2130 is 21:30
            return times == null ? new long[0] : System.Array.ConvertAll(times, t =>
            {
                int hhmm = ActivityUtils.GetOneTimeInt(t);
                return day + (hhmm / 100 * 60 + hhmm % 100) * 60000L;
            });
        }

        public long GetCurSignUpEndTime()
        {
            return GetCur(signUpEndTime);
        }

        public long GetCurStartTime()
        {
            return GetCur(startTime);
        }

        public long GetCurEnterTime()
        {
            return GetCur(enterTime);
        }

        public long GetCurEndTime()
        {
            return GetCur(endTime);
        }

        /// <summary>
        /// The current period: the first whose end is still ahead, else the last one.
        /// </summary>
        private int CurIndex()
        {
            long now = AOT.Singleton<ServerTime>.Ins.Time;
            for (int i = 0; i < endTime.Length; i++)
            {
                if (endTime[i] > now)
                {
                    return i;
                }
            }
            return endTime.Length - 1;
        }

        private long GetCur(long[] times)
        {
            if (times == null || times.Length == 0)
            {
                return 0;
            }
            int index = CurIndex();
            if (index < 0)
            {
                index = 0;
            }
            return times[System.Math.Min(index, times.Length - 1)];
        }
    }
}
