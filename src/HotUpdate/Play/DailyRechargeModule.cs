/*
 * Manages the daily first-recharge packages. The module, as system 142, registers the socket
 * responser, initializes the data store and requester, and re-requests info when the language
 * changes. DailyRechargeData keeps one DailyRechargeInfo per package id, updated through AddInfo
 * and the status setters, and RegisterHD turns them into red-dot nodes before checking a popup
 * gated by a saved setting. Each info decodes a bit status into 0, 1 or 2, splits a localized
 * underscore string into display fields, and keeps per-day prize details in a list that grows on
 * demand. A limit-prize update or daily reset clears the store and requests fresh data.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;
using HotUpdate.UI;
using LitJson;
using Proto;
using System;
using System.Collections.Generic;
using System.Linq;

namespace HotUpdate.Play
{
    /// <summary>
    /// 每日首充
    /// </summary>
    public class DailyRechargeModule : SystemSingleton<DailyRechargeModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            // Sets the system id before InitSystem runs.
            systemId = 142;
            InitSystem();
        }

        public override void Clean()
        {
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            Singleton<SocketModule>.Ins.AddResponser<DailyRechargeResponser>();
            ManagedSingleton<DailyRechargeData>.Ins.Initialize();
            BaseRequester<DailyRechargeRequester>.Ins.Initialize();
            // A language change only triggers a fresh GetInfo request.
            Singleton<EventModule>.Ins.WatchEvent(EventId.Setting_LanguageSelected, OnChangeLanguage);
        }

        private void OnChangeLanguage()
        {
            BaseRequester<DailyRechargeRequester>.Ins.GetInfo();
        }
    }


    /// <summary>
    /// One package: its server id, its price in Rmb, its prize proto and a status, plus display
    /// fields that SetTitleStr fills.
    /// </summary>
    public class DailyRechargeInfo
    {
        public int id;
        public string name;
        public PrizeProto prize;
        public int Status; //0不可领取,1可领取,2已领取
        public List<string> parms = new List<string>();
        /// <summary>
        /// Per-day prize details indexed by day, grown by GetPrizeInfo when isCreate is true.
        /// </summary>
        List<ChargeFirstPrizeInfo> prizeInfo = new List<ChargeFirstPrizeInfo>();

        public DailyRechargeInfo(int id, string name, int rmb, PrizeProto prize)
        {
            this.id = id;
            this.name = name;
            Rmb = rmb;
            this.prize = prize;
        }

        public int Rmb { get; private set; }

        public bool HasGetAllPrize
        {
            get { return Status == 2; }
        }

        public string GetName()
        {
            // When SetTitleStr has not filled parms, logs the timetable id and price and returns
            // null.
            if (parms.Count == 0)
            {
                LogUtil.LogError($"每日首充表名称数据为空，时间表id：{ManagedSingleton<DailyRechargeData>.Ins.timeId},礼包金额：{Rmb}");
                return null;
            }
            return parms[0];
        }

        public string GetDes()
        {
            if (parms.Count == 0)
            {
                LogUtil.LogError($"每日首充表名称数据为空，时间表id：{ManagedSingleton<DailyRechargeData>.Ins.timeId},礼包金额：{Rmb}");
                return null;
            }
            // The description is the fourth '_'-separated field.
            return parms[3];
        }

        public bool HasPrizeCanGet
        {
            get { return Status == 1; }
        }

        public void SetStute(int status)
        {
            // Bit 2 outranks bit 1: status 3 becomes 2, 1 becomes 1, and 0 or 4 becomes 0.
            if ((status & 2) != 0)
            {
                Status = 2;
            }
            else if ((status & 1) != 0)
                Status = 1;
            else Status = 0;
        }

        public void SetTitleStr(string param)
        {
            // Splits the localized string on '_': field 0 is the name, field 2 the background and
            // field 3 the description.
            parms = Singleton<Lang>.Ins.DBGet(param).Split('_').ToList();
        }

        public void SetItemStr(string param)
        {

        }

        public void SetPrizeInfo(int day, PrizeProto prizeProto)
        {
            // Creates the day's entry if needed, then rebuilds its reward list: items with integer
            // counts first, then type/value pairs with long amounts. Value needs at least as many
            // entries as Type.
            var info = GetPrizeInfo(day, true);
            info.Exp = prizeProto.Exp;
            info.RewardList.Clear();
            for (int i = 0; i < prizeProto.Item.Count; i++)
            {
                ItemProto proto = prizeProto.Item[i];
                info.RewardList.Add(new RewardItemData
                {
                    Id = proto.Id,
                    IntNum = proto.Count
                });
            }
            for (int i = 0; i < prizeProto.Type.Count; i++)
            {
                info.RewardList.Add(new RewardItemData
                {
                    Id = prizeProto.Type[i],
                    LongNum = prizeProto.Value[i]
                });
            }
        }

        public void SetPrizeInfo(int day, ChargeFirstRecordProto proto)
        {
            // Does not create an entry, so a record for a day with no prize entry is ignored and
            // no event fires.
            var info = GetPrizeInfo(day);
            if (info == null) return;
            info.HasGetPrize = proto.Status;
            info.ChooseItemId = proto.ItemId;
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Charge_First_Reward_Status_Change);
        }

        public void SetChooseInfo(int day, int index, ItemProto itemProto)
        {
            // Creates the day entry and the chosen slot on demand, then overwrites the slot's id
            // and count.
            var info = GetPrizeInfo(day, true);
            if (!info.ChooseList.ContainsKey(index))
            {
                info.ChooseList[index] = new CommonItemData();
            }
            info.ChooseList[index].Id = itemProto.Id;
            info.ChooseList[index].IntNum = itemProto.Count;
        }

        public void SetBuyTime(long time)
        {
        }

        /// <summary>
        /// 检测当前天数的礼包能否领取
        /// </summary>
        public bool CheckGetPrizeCondition(int day)
        {
            return false;
        }

        public ChargeFirstPrizeInfo GetPrizeInfo(int day, bool isCreate = false)
        {
            // Grows the list until index day exists. For example, with 2 entries, day 4 and
            // isCreate adds 3 empty entries and returns the last one; without isCreate the call
            // returns null.
            if (day < prizeInfo.Count)
            {
                return prizeInfo[day];
            }
            else
            {
                if (isCreate)
                {
                    var count = (day + 1) - prizeInfo.Count;
                    for (int i = 0; i < count; i++)
                    {
                        prizeInfo.Add(new ChargeFirstPrizeInfo());
                    }
                    return prizeInfo[day];
                }
            }
            return null;
        }
    }

    public class DailyRechargeData : DataSingleton<DailyRechargeData>, LimitPrizeHandler
    {
        /// <summary>
        /// Packages keyed by id; AddInfo replaces any existing entry with the same id.
        /// </summary>
        Dictionary<int, DailyRechargeInfo> dicInfo = new Dictionary<int, DailyRechargeInfo>();

        /// <summary>
        /// Systems whose opening OnSystemOpened reacts to; after Initialize this holds only 142.
        /// </summary>
        public List<int> systemIdList { get; set; }

        public bool isCanPop { get; set; }

        /// <summary>
        /// Purchase time in ms; CheckSelf compares its calendar date with server time.
        /// </summary>
        public long ChargeFirstBuyTime;
        /// <summary>The popup check's switch (CheckSelf): nothing in the code turns it off.</summary>
        bool aok = true;
        public long startTime;
        public long endTime;
        public int timeId;

        /// <summary>
        /// Seconds left on the countdown that ChargeFirstCountDown decrements.
        /// </summary>
        int chargeCD;

        SettingData settingData;

        List<int> taskList;

        int[] cdArray;

        public override void Clean()
        {
            base.Clean();
            systemIdList?.Clear();
            // Stops the countdown so it does not keep running after cleanup.
            Timer.Clear(ChargeFirstCountDown);
        }

        public override void Initialize()
        {
            base.Initialize();
            systemIdList = new List<int>() { 142 };
            Singleton<EventModule>.Ins.WatchEvent(EventId.Pay_Success, OnPaySuccess);
            Singleton<EventModule>.Ins.WatchEvent(EventId.System_Function_Open, OnSystemOpened);
            Singleton<EventModule>.Ins.WatchEvent(EventId.DailyReset_Hero, RefreshGetData);
            // Registered as the daily-recharge limit-prize handler so that OnLimitPrizeUpdate is
            // called.
            Singleton<LimitPrizeManager>.Ins.AddHandler(LimitPrizeType.DailyRecharge, this);
        }

        public void RegisterHD()
        {
            // Gets the parent red-dot node for system 142; each package gets a child node whose
            // predicate is true while that package's status is 1.
            var node = Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(142), true);

            foreach (var kv in dicInfo)
            {
                var info = kv.Value;
                var nodeId = HDManager.GetHDID(142, kv.Value.id);
                // Packages that already have a node are skipped, so a repeated call only adds
                // nodes for new ids.
                if (Singleton<HDManager>.Ins.GetHDNode(nodeId) == null)
                {
                    var hdNode = Singleton<HDManager>.Ins.AddNode(node, nodeId, delegate
                    {
                        return info.Status == 1;
                    });
                    hdNode.RegisterEvent(EventId.DailyRecharge_BuyOk);
                    hdNode.RegisterEvent(EventId.DailyRecharge_GetPrizeOk);
                    hdNode.RegisterEvent(EventId.DailyRecharge_GetDataOk);
                    hdNode.FreshState();
                }
            }

            // Checks the popup once the nodes are in place.
            PopChargeFirst();
        }

        public void UnRegisterHD()
        {
            foreach (var kv in dicInfo)
            {
            }
        }

        public void Clear()
        {
            dicInfo.Clear();
        }

        public void AddInfo(DailyRechargeInfo info)
        {
            if (!dicInfo.ContainsKey(info.id))
                dicInfo.Add(info.id, info);
            else dicInfo[info.id] = info;
        }

        public DailyRechargeInfo GetInfo(int id)
        {
            if (dicInfo.ContainsKey(id))
                return dicInfo[id];
            return null;
        }

        public int GetDicInfoCount()
        {
            return dicInfo.Count;
        }

        public List<DailyRechargeInfo> GetAllInfo()
        {
            // The returned copy is sorted by ascending id; the dictionary itself is not.
            var list = dicInfo.Values.ToList();
            list.Sort(sort);
            return list;
        }

        int sort(DailyRechargeInfo a,DailyRechargeInfo b) 
        { 
            return a.id - b.id;
        }

        public int TotalRmb
        {
            get { return totalRmb; }
            set
            {
                // Only a change does any work. Each package priced at or below the new total gets
                // SetBuyTime with the current ms, then listeners receive the total. For example, a
                // total of 30 touches packages priced 6 and 30, but not 68.
                if (value != totalRmb)
                {
                    totalRmb = value;
                    var list = GetAllInfo();
                    for (int i = 0; i < list.Count; i++)
                    {
                        var info = list[i];
                        if (info != null)
                        {
                            if (info.Rmb <= totalRmb)
                            {
                                info.SetBuyTime(TimeUtil.GetMilliseconds());
                            }
                        }
                    }
                    Singleton<EventModule>.Ins.TriggerEvent(EventId.Charge_First_TotalRmb_Change, null, totalRmb, false);
                }
            }
        }
        int totalRmb;

        public void BugOkSetData(int id)
        {//兑换小礼包
            if (dicInfo.ContainsKey(id))
            {
                // Marks the bought package claimable; unknown ids are only logged.
                dicInfo[id].Status = 1;
            }
            else
                LogUtil.LogError($"未找到对应每日首充礼包数据,礼包id:{id}");
        }

        public void GetPrizeOkSetData(int id)
        {
            if (dicInfo.ContainsKey(id))
            {
                // Marks the package claimed; unknown ids are only logged.
                dicInfo[id].Status = 2;
            }
            else
                LogUtil.LogError($"未找到对应每日首充礼包数据,礼包ID:{id}");
        }

        public void GetReward(int id)
        {
            var info = GetInfo(id);
            // Only a claimable package sends a request, and the request carries the current
            // timetable id.
            if (info != null && info.HasPrizeCanGet)
            {
                BaseRequester<DailyRechargeRequester>.Ins.GetPrize(timeId, info.id);
            }
        }

        void OnPaySuccess(object d)
        {
            var buydata = d as BuyData;
            if (buydata != null)
            {
                var type = buydata.Type;
            }
        }

        public string GetName()
        {
            if (dicInfo.Count != 0)
            {
                // Returns the first non-empty name in dictionary enumeration order, not id order,
                // or an empty string when none is found.
                foreach (var kv in dicInfo)
                {
                    if (kv.Value.parms.Count != 0)
                    {
                        if (!string.IsNullOrEmpty(kv.Value.parms[0]))
                        {
                            return kv.Value.parms[0];
                        }
                    }
                }
            }
            return "";
        }

        public string GetDes()
        {
            if (dicInfo.Count != 0)
            {
                // Same search as GetName, using field 3.
                foreach (var kv in dicInfo)
                {
                    if (kv.Value.parms.Count != 0)
                    {
                        if (!string.IsNullOrEmpty(kv.Value.parms[3]))
                        {
                            return kv.Value.parms[3];
                        }
                    }
                }
            }
            return "";
        }

        public string GetBg()
        {
            if (dicInfo.Count != 0)
            {
                // Same search as GetName, using field 2.
                foreach (var kv in dicInfo)
                {
                    if (kv.Value.parms.Count != 0)
                    {
                        if (!string.IsNullOrEmpty(kv.Value.parms[2]))
                        {
                            return kv.Value.parms[2];
                        }
                    }
                }
            }
            return "";
        }

        void OnSystemOpened(object data)
        {
            // data must box an int. The window opens only for a listed system, only when the first
            // listed system is opened, and only if the table marks the system auto-open.
            int systemId = (int)data;
            if (!systemIdList.Contains(systemId)) return;
            if (!Singleton<SystemOpener>.Ins.IsOpened(systemIdList[0], false)) return;
            if (DB.Get<SystemDB>(systemId).isAutoOpen)
                Singleton<WindowManager>.Ins.Open<DailyRechargeWindow>(UIRootType.PopUI);
        }

        public void OnLimitPrizeStart(params object[] datas)
        {
        }

        public void OnLimitPrizeEnd(params object[] datas)
        {
        }

        public void OnLimitPrizeUpdate(params object[] datas)
        {
            RefreshGetData();
        }

        public void RefreshGetData()
        {
            // An open window is closed before its data is cleared, and GetInfo then requests new
            // data.
            var win = Singleton<WindowManager>.Ins.Get<DailyRechargeWindow>();
            if (win != null && win.State == ViewState.Showed)
            {
                Singleton<WindowManager>.Ins.Close<DailyRechargeWindow>(true);
            }
            UnRegisterHD();
            dicInfo.Clear();
            BaseRequester<DailyRechargeRequester>.Ins.GetInfo();
        }

        /// <summary>
        /// 弹出是否首充
        /// </summary>
        public void PopChargeFirst()
        {
            // The setting is written as 1 before queueing, so the popup is offered only while it
            // is still 0.
            if (ManagedSingleton<SettingData>.Ins.GetInt(SettingType.DailyRechargeFirts) != 0) return;
            if (CheckSelf())
            {
                ManagedSingleton<SettingData>.Ins.Set(SettingType.DailyRechargeFirts, 1, true);
                Singleton<QueueWindowModule>.Ins.OpenWindowByQueue<DailyRechargeWindow>(delegate
                {
                    Singleton<WindowManager>.Ins.Open<DailyRechargeWindow>(UIRootType.PopUI);
                });
            }
        }

        public bool CheckSelf()
        {
            if (!aok) return false;
            if (ChargeFirstBuyTime == 0) return false; //未购买

            // Becomes true as soon as one package is not yet claimed (status 2).
            bool none = false;
            List<DailyRechargeInfo> infos = GetAllInfo();
            if (infos.Count == 0) return false; //当前无礼包
            foreach (var info in infos)
            {
                if (info.Status != 2)
                {
                    none = true;
                    break;
                }
            }
            if (!none) return false; //所有礼包已领取

            // Only the calendar date counts: a purchase earlier today suppresses the popup, while
            // one at 23:59 yesterday allows it a minute later.
            var time = TimeUtil.GetDateMs(ManagedSingleton<DailyRechargeData>.Ins.ChargeFirstBuyTime);

            var time2 = TimeUtil.GetDateMs(Singleton<ServerTime>.Ins.Time);
            if (time2.Day == time.Day && time2.Month == time.Month && time.Year == time2.Year)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// cdArray is parsed once from a table string of the form "a=b". The one-second countdown
        /// timer starts, from cdArray[1] minutes, only if it is not already running.
        /// </summary>
        public void SetCd()
        {
            if (cdArray == null)
            {
                cdArray = new int[2];
                string[] cdStrs = DB.Get<SundryClientDB>(87).strintValue.Split("=");
                cdArray[0] = StringExtensions.ToInt(cdStrs[0]);
                cdArray[1] = StringExtensions.ToInt(cdStrs[1]);
            }
            if (!isCD)
            {
                // For example, 5 after the '=' gives 300 seconds.
                chargeCD = cdArray[1] * 60;
                isCD = true;
                Timer.Loop(1f, ChargeFirstCountDown);
            }
        }

        bool isCD = false;
        /// <summary>
        /// Timer.Loop calls this every second. At zero it stops its own loop and clears isCD, so
        /// the next SetCd can start it again.
        /// </summary>
        private void ChargeFirstCountDown()
        {
            chargeCD--;
            if (chargeCD <= 0)
            {
                isCD = false;
                Timer.Clear(ChargeFirstCountDown);
            }
        }
    }
}
