/*
 * Holds the daily check-in table grouped by loop and group, together with the server state: loop,
 * group, day and today's signed flag. Initialize needs the table already loaded, which is why
 * DailyCheckInModule calls it from FinishDBLoaded. Both setters of the signed flag raise
 * DAILYCHECKIN_OK. That event recomputes a red dot under the main node, which shows while the
 * system is open and today is unsigned.
 */
using HotUpdate.Event;
using Proto;
using System.Collections.Generic;
using System.Linq;
using AOT;

namespace HotUpdate.Play
{
    public class DailyCheckInData : DataSingleton<DailyCheckInData>
    {
        /// <summary>
        /// The outer key is "loop_group", so loop 1 with group 3 gives "1_3", and the inner key is
        /// the day.
        /// </summary>
        private Dictionary<string, Dictionary<int, DailySignDB>> dailyCheckIn;
        private DailySignBaseInfo baseInfo;

        public DailySignBaseInfo BaseInfo
        {
            get
            {
                return this.baseInfo;
            }
        }

        public bool TodaySignStatu { get; set; }

        public override void Initialize()
        {
            base.Initialize();
            this.dailyCheckIn = new Dictionary<string, Dictionary<int, DailySignDB>>();
            this.baseInfo = default(DailySignBaseInfo);
            InitDailyCheckInData();
            this.RegisterHD();
        }

        public override void Clean()
        {
            base.Clean();
            // After Clean, GetCurDailyCheckIn throws NullReferenceException until Initialize runs
            // again.
            this.dailyCheckIn = null;
        }

        public void SetBaseData(int loop, int group, int day)
        {
            this.baseInfo.loop = loop;
            this.baseInfo.group = group;
            this.baseInfo.day = day;
        }

        public void SetTodaySignStatus(bool bSigned)
        {
            this.TodaySignStatu = bSigned;
            Singleton<EventModule>.Ins.TriggerEvent(EventId.DAILYCHECKIN_OK);
        }

        public void SetDailySignPrizeGetOK(PrizeProto prize)
        {
            this.TodaySignStatu = true;
            TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, prize);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.DAILYCHECKIN_OK);
        }

        /// <summary>
        /// An unknown loop and group pair returns an empty list. No sort is applied, so the order
        /// follows the inner dictionary's enumeration.
        /// </summary>
        public List<DailySignDB> GetCurDailyCheckIn(int loop, int group)
        {
            if (this.dailyCheckIn.ContainsKey(loop.ToString() + "_" + group.ToString()))
            {
                return this.dailyCheckIn[loop.ToString() + "_" + group.ToString()].Values.ToList<DailySignDB>();
            }

            return new List<DailySignDB>();
        }

        private void InitDailyCheckInData()
        {
            foreach (var key in DB.GetAll<DailySignDB>().Values)
            {
                if (!this.dailyCheckIn.ContainsKey(key.loop.ToString() + "_" + key.group.ToString()))
                {
                    this.dailyCheckIn[key.loop.ToString() + "_" + key.group.ToString()] = new Dictionary<int, DailySignDB>();
                }

                // Dictionary.Add throws ArgumentException if two rows share the same loop, group
                // and day.
                this.dailyCheckIn[key.loop.ToString() + "_" + key.group.ToString()].Add(key.day, key);
            }
        }

        private void RegisterHD()
        {
            // The node is a child of the Main red dot and is re-evaluated through OnCheckHD each
            // time DAILYCHECKIN_OK fires.
            Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((long)SystemConst.Big.Main), HDManager.GetHDID((long)SystemConst.Big.DailyCheckIn), OnCheckHD).RegisterEvent(EventId.DAILYCHECKIN_OK);
        }

        private bool OnCheckHD()
        {
            if (!Singleton<SystemOpener>.Ins.IsOpened((int)SystemConst.Big.DailyCheckIn))
            {
                return false;
            }
            if(TodaySignStatu)
            {
                return false;
            }
            return true;
        }
    }

}
