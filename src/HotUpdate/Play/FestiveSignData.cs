/*
 * Holds the festive check-in state. The responser rebuilds the day list with Clear and SignAdd,
 * then SetBaseData and SetTodaySignStatus store the signed-day count and the per-day claim flags
 * and raise FESTIVESIGN_OK. The window reads texts and the current day from here, and a confirmed
 * check-in goes through SignedOKFefreshData. TodaySignStatu drives the HD node registered at
 * Initialize.
 */
using System.Collections.Generic;

using Proto;

using AOT;

using UnityEngine;
using HotUpdate.Event;

namespace HotUpdate.Play
{ 
public class FestiveSignData : DataSingleton<FestiveSignData>, LimitPrizeHandler
    {

        public int ID;
        public long StratTime {get;set;}//活动的起始时间
        public long EndTime { get; set; }

        private  List<FestiveSignBaseInfo> Signs = new List<FestiveSignBaseInfo>();
        #region 累计登录的数据缓存
        private Dictionary<string, Dictionary<int, DailySignDB>> dailyCheckIn;
        public int signedDay;//已经签到的天数
        public bool todaySignStatus;//今日是否已经签到
        /// <summary>
        /// Per-day claim flags, index 0 for day 1; SignedOKFefreshData sets a day true once its
        /// prize is handed out.
        /// </summary>
        public bool[] Status;
        
        public bool TodaySignStatu { get; set; }
       
        #endregion
        public override void Initialize()
        {
            base.Initialize();
            AOT.Singleton<LimitPrizeManager>.Ins.AddHandler(LimitPrizeType.FESTIVESIGN, this);
            dailyCheckIn = new Dictionary<string, Dictionary<int, DailySignDB>>();
            RegisterHD();
        }

        public override void Clean()
        {
            base.Clean();
            dailyCheckIn = null;
        }

        public void Clear()
        {
            Signs.Clear();
        }

        public void SignAdd(FestiveSignBaseInfo info)
        {
            Signs.Add(info);
        }

        public void SetBaseData(int id,int days,bool[] bools)
        {
           ID = id;
            signedDay = days;
           Status =bools;
        }

        public void SetTodaySignStatus()
        {
            // True only when the flag for the latest signed day is set: signedDay 3 with Status
            // {true, true, false} reads Status[2] and gives false; signedDay 0 or a too-short
            // Status gives false.
            TodaySignStatu = signedDay == 0 ? false : Status.Length > (signedDay - 1) && Status[signedDay - 1];
            Singleton<EventModule>.Ins.TriggerEvent(EventId.FESTIVESIGN_OK);

        }

        public void SetDailySignPrizeGetOK(PrizeProto prize)
        {
            TodaySignStatu = true;
            TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString,prize);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.FESTIVESIGN_OK);

        }


        public List<FestiveSignBaseInfo> GetList()
        {
            return Signs;
        }

        /// <summary>
        /// Days are 1-based, so day 1 reads Status[0].
        /// </summary>
        public bool IsSigned(int day)
        {

            return Status[day - 1];
        }

        /// <summary>
        /// These getters read the first day's param list: 0 description, 1 title, 2 big background,
        /// 3 item background; an empty list yields an empty string.
        /// </summary>
        public string GetBigBg()
        {
            if (Signs.Count == 0) return "";
            return Signs[0].param[2];
        }
        public string GetDes()
        {
            if(Signs.Count == 0) return "";
            return Signs[0].param[0];
        }
        public string GetTitle()
        {
            if (Signs.Count == 0) return "";
            return Signs[0].param[1];
        }
        public string GetItemBg()
        {
            if (Signs.Count == 0) return "";
            return Signs[0].param[3];
        }

        public void SignedOKFefreshData()
        {
            List<CommonItemData> List = new List<CommonItemData>();
            // Gathers prize1 items only for unclaimed signed days and marks each one claimed, so a
            // second call adds nothing; e.g. signedDay 3 with Status {true, false, false} puts
            // entries 1 and 2 of Signs into one prize window. Signs and Status need at least
            // signedDay entries.
            for (int i = 0; i < signedDay; i++)
            {
                if (Status[i] == false)
                {
                    foreach (CommonItemData commonData in CommonUtil.GetPrizeItemData(Signs[i].prize1,false))
                    {
                        List.Add(commonData);
                    }

                    Status[i] = true;
                }
            }
            TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, List);
            TodaySignStatu = true;
        }

        public FestiveSignBaseInfo GetCurDay()
        {
            // Reads TodaySignStatu; after today's check-in, or once all days are signed, the
            // current day is the last signed one.
            if (TodaySignStatu || signedDay >= Signs.Count)
            {
                return Signs[signedDay - 1];
            }
            return Signs[signedDay];
        }
        
        private void RegisterHD()
        {
            var hdNode =
                Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(130), HDManager.GetHDID(130, 1), OnCheckHD);
            // The node re-runs OnCheckHD whenever either check-in event fires; FreshState sets its
            // initial state.
            hdNode.RegisterEvent(EventId.FESTIVESIGN_OK);
            hdNode.RegisterEvent(EventId.FESTIVESIGN_Refresh);
            hdNode.FreshState();
        }

        /// <summary>
        /// Shows only while system 130 is open and today's check-in is pending.
        /// </summary>
        private bool OnCheckHD()
        {
            if (!SystemOpener.Ins.IsOpened(130))
                return false;
            if (TodaySignStatu) return false;
            return true;
        }
        
        public void OnLimitPrizeStart(params object[] datas)
        {
        }
        
        public void OnLimitPrizeEnd(params object[] datas)
        {
        }
        public void OnLimitPrizeUpdate(params object[] datas)
        {
            // Only an update re-requests; its reply rebuilds Signs and the flags.
            BaseRequester<FestiveSignRequester>.Ins.GetBoonAll();
        }
    }

    public class FestiveSignBaseInfo
    {
        public int Id;
        public int day;
        public PrizeProto prize1;
        public PrizeProto prize2;
        public List<string> param= new List<string>();
    }

}
