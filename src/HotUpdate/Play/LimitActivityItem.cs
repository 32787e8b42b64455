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
