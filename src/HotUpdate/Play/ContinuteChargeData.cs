/*
 * Caches the continuous-charge activity: one ContinuteInfo per day with its cumulative total and
 * claimed flag, prizes by day, the free reward, the activity times and a flat list of parameter
 * strings. ChargeQueueResponser refills it after ClearList. SetSaleData also registers a red-dot
 * node per day, whose check compares totals against RMB. A daily reset or limit-prize update
 * requests the data again through ChargeQueueRequester. Getters return the live collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Google.Protobuf.Collections;
using HotUpdate.Socket;
using Proto;
using SuperScrollView;
using UnityEngine;

namespace HotUpdate.Play
{
    public class ContinuteChargeData : DataSingleton<ContinuteChargeData>, LimitPrizeHandler
    {
        /// <summary>
        /// 赠送物品的list
        /// </summary>
        List<ContinuteInfo> saleInfoLists = new List<ContinuteInfo>();
        /// <summary>
        /// 档位和对应的奖励list
        /// </summary>
        Dictionary<int, List<CommonItemData>> prizeInfoList = new Dictionary<int, List<CommonItemData>>();
        /// <summary>
        /// 活动参数
        /// </summary>
        List<string> paramList = new List<string>();
        /// <summary>
        /// Keyed by day like prizeInfoList, but ClearList leaves it alone and SetItemInfo
        /// overwrites its entries, so a day's prizes stay after a refresh that no longer sends that
        /// day.
        /// </summary>
        Dictionary<int, List<CommonItemData>> prizeDict = new Dictionary<int, List<CommonItemData>>();
        /// <summary>
        /// 玩家充值的RMB
        /// </summary>
        public int RMB = -1;
        /// <summary>
        /// 充值档位
        /// </summary>
        private Dictionary<int, bool> HDInit = new Dictionary<int, bool>();
        /// <summary>
        /// 免费奖励
        /// </summary>
        List<CommonItemData> FreePrize;
        /// <summary>
        /// 活动开始时间
        /// </summary>
        private long startTime;
        /// <summary>
        /// 活动结束时间
        /// </summary>
        private long endTime;
        /// <summary>
        /// 免费领取是否开启
        /// </summary>
        public bool FreeStates { get; set; }
        /// <summary>
        /// 累计充值
        /// </summary>
        public int TodayRMB { get; set; }

        /// <summary>
        /// GetWhatDay subtracts this from Unix milliseconds, so it must be in milliseconds.
        /// </summary>
        public long StartTime { get => startTime; set => startTime = value; }
        public long EndTime { get => endTime; set => endTime = value; }

        /// <summary>
        /// Registers as the CHARGEQUEUE limit-prize handler, so OnLimitPrizeUpdate triggers a
        /// refresh.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            AOT.Singleton<HotUpdate.Event.EventModule>.Ins.WatchEvent(EventId.DailyReset_Hero, OverDay);
            AOT.Singleton<LimitPrizeManager>.Ins.AddHandler(LimitPrizeType.CHARGEQUEUE, this);
        }
        /// <summary>
        /// Clearing HDInit lets the day nodes be registered again after a later Initialize.
        /// </summary>
        public override void Dispose() {
            HDInit.Clear();
            AOT.Singleton<HotUpdate.Event.EventModule>.Ins.RemoveEvent(EventId.DailyReset_Hero, OverDay);
            base.Dispose();
        }

        /// <summary>
        /// 获取收到的数据
        /// </summary>
        public void SetSaleData(ContinuteInfo infos)
        {
            saleInfoLists.Add(infos);   
            RegisterHD(infos);
        }
        /// <summary>
        /// Run this before a new batch of SetSaleData, SetItemInfo and SetParamData; otherwise
        /// entries duplicate and prizeInfoList.Add throws. HDInit and prizeDict are kept.
        /// </summary>
        public void ClearList() {
            saleInfoLists.Clear();
            prizeInfoList.Clear();
            paramList.Clear();
        }
        /// <summary>
        /// 红点连续充值
        /// </summary>
        private void RegisterHD(ContinuteInfo info)
        {
            // HDInit stops a refresh from adding a second node for the same day. The check closes
            // over the day number, and looks up whatever entry holds that day when it runs.
            if (HDInit.Keys.Contains(info.day)) return;
            HDInit.Add(info.day, true);
            var node = AOT.Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(SystemId.CONTINUTECHARGE), HDManager.GetHDID(SystemId.CONTINUTECHARGE, info.day), () => { return CheckHD(info.day); });
            node.RegisterEvent(EventId.CHARGE_QUEUE_GETONEOK);
            node.RegisterEvent(EventId.CHARGE_QUEUE_GETDATAOK);
            node.RegisterEvent(EventId.Pay_Success); 
        }
        private ContinuteInfo GetInfo(int id) {
            foreach (var info in saleInfoLists) {
                if (info.day == id) {
                    return info;
                }
            }
            return null;
        }
        /// <summary>
        /// 判断有无红点
        /// </summary>
        /// <param name="ID"></param>
        private bool CheckHD(int ID)
        {
            // A day shows a dot only when the system is open, its entry exists, its prize is
            // unclaimed and GetPrizeState returns true.
            if (!AOT.Singleton<SystemOpener>.Ins.IsOpened((int)SystemId.CONTINUTECHARGE))
                return false;
            var info = GetInfo(ID);
            if (info == null) return false;
            if (info.saleSell) {
                return false;
            }
            if (GetPrizeState(ID)) {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 获取充值列表
        /// </summary>
        public List<ContinuteInfo> GetSaleInfoList()
        {
            // Sorts in place and returns the same list, so callers see later changes to it.
            saleInfoLists.Sort(Sort);
            return saleInfoLists;
        }
        /// <summary>
        /// 排序
        /// </summary>
        /// <returns></returns>
        public int Sort(ContinuteInfo a, ContinuteInfo b)
        {
            // Unclaimed days come first, then days in ascending order. Comparing unclaimed day 3
            // with claimed day 1 returns -1, so day 3 goes first.
            if (a.saleSell && !b.saleSell) return 1;
            if (!a.saleSell && b.saleSell) return -1;
            return a.day - b.day;
        }
        /// <summary>
        /// 重获数据（刷新）
        /// </summary>
        public void GetSaleData()
        {
            BaseRequester<ChargeQueueRequester>.Ins.GetSaleData();
        }

        private void OverDay()
        {
            // TodayRMB is zeroed before the refetch so the new day does not count the previous
            // amount.
            TodayRMB = 0;
            GetSaleData();
        }

        /// <summary>
        /// 获取活动标题
        /// </summary>
        /// <returns></returns>
        public string GetActivityTittle()
        {
            foreach (var info in saleInfoLists)
            {
                // Takes the first non-null saleName in the list's current order, or null for an
                // empty list.
                if (info.saleName !=null) return info.saleName;
            }
            return null;
        }

        /// <summary>
        /// 获取充值档位奖励是否领取
        /// </summary>
        public bool GetPrizeState(int today)
        {
            // Counts entries whose total reaches RMB; for the current activity day, TodayRMB is
            // added to that entry's total. Day N qualifies when at least N entries count. With RMB
            // 30, totals 30, 30, 10, current day 3 and TodayRMB 20, three entries count, so days 1
            // to 3 return true.
            int num = 0;
            int day = GetWhatDay();
            foreach (var item in saleInfoLists)
            {
                if (item.totalRmb >= RMB || (item.day == day && TodayRMB + item.totalRmb >= RMB))
                {
                    num++;
                }
            }
            return num >= today;
        }

        private int GetWhatDay()
        {
            // Days count from 1. 36 hours after startTime is 129600 seconds, one whole day, so the
            // result is day 2. Before the start the result is 0, which matches no entry.
            long offsetTime = System.DateTimeOffset.Now.ToUnixTimeMilliseconds() - startTime;
            if (offsetTime < 0) return 0;
            TimeSpan timespan = TimeSpan.FromSeconds((int)(offsetTime / 1000));
            int DateTimes = timespan.Days + 1;
            return DateTimes;
        }

        /// <summary>
        /// 处理礼包奖励数据
        /// </summary>
        public void SetItemInfo(PrizeProto prizeProto, ContinuteInfo saleInfo)
        {
            var prizeDatas = CommonUtil.GetPrizeItemData(prizeProto);
            // Each day may be added once per ClearList; a second Add for the same day throws.
            prizeInfoList.Add(saleInfo.day, prizeDatas);
            if (!prizeDict.ContainsKey(saleInfo.day))
            {
                prizeDict.Add(saleInfo.day, prizeDatas);
            }
            else
            {
                prizeDict[saleInfo.day] = prizeDatas;
            }
        }

        /// <summary>
        /// 处理礼包奖励数据
        /// </summary>
        public void SetFreeItemInfo(PrizeProto prizeProto)
        {
            var prizeDatas = CommonUtil.GetPrizeItemData(prizeProto);
            FreePrize = prizeDatas;

            RegisterFreeHD();
        }

        private void RegisterFreeHD()
        {
            // The free-reward node is created only once; later calls only replace FreePrize.
            var nodereg = AOT.Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(SystemId.CONTINUTECHARGE, 33));
            if (nodereg != null) return;
            var node = AOT.Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(SystemId.CONTINUTECHARGE), HDManager.GetHDID(SystemId.CONTINUTECHARGE, 33), () => { return ChackFreeHD(); });
            node.RegisterEvent(EventId.CHARGE_QUEUE_GETDATAOK);
            node.RegisterEvent(EventId.CHARGE_QUEUE_GETFREEOK);
        }
        public bool ChackFreeHD()
        {
            // The free dot stays on until FreeStates becomes true, as OnSaleFreeGetOK sets it.
            return !FreeStates;
        }

        /// <summary>
        /// 获取免费奖励物品
        /// </summary>
        public CommonItemData GetFreeItemInfo() {
            // Requires SetFreeItemInfo to have run with at least one prize, or this throws.
            return FreePrize[0];
        }

        /// <summary>
        /// 获取全部字典数据
        /// </summary>
        public Dictionary<int, List<CommonItemData>> GetDicAllData() {
           return prizeDict;
        }

        /// <summary>
        /// 所有奖励
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, List<CommonItemData>> GetPrizeInfo()
        {
            return prizeInfoList;
        }
        /// <summary>
        /// 领取后修改状态
        /// </summary>
        public void FreeGetSucc(int subId)
        {
            // Updates every entry with that day, then fires SALE_FREEGETSUCC with subId.
            foreach(var info in saleInfoLists)
            {

                if (info.day == subId)
                {
                    info.hasBuyCount++;
                    info.saleFree--;
                }
            }
            AOT.Singleton<HotUpdate.Event.EventModule>.Ins.TriggerEvent(EventId.SALE_FREEGETSUCC,null,subId);
        }
        /// <summary>
        /// 如果今日售罄则往后排
        /// </summary>
        public void SortByGift()
        {
            // OrderBy is stable, so equal counts keep their order. The field now holds a new list,
            // so a list obtained earlier from GetSaleInfoList no longer follows it.
            saleInfoLists = saleInfoLists.OrderBy(s => s.hasBuyCount).ToList();
        }
        /// <summary>
        /// 充值活动参数
        /// </summary>
        public void SetParamData(List<string> infos)
        {
            // Appends rather than replaces, so strings accumulate until ClearList. The getters
            // read index 0 as the title, 1 as system ids and 2 as background icons.
            for (int i = 0; i < infos.Count; i++)
            {
                paramList.Add(infos[i]);
            }
        }
        /// <summary>
        /// 获取标题
        /// </summary>
        public string GetTittle()
        {
            return paramList[0];
        }
        /// <summary>
        /// 获取活动背景
        /// </summary>
        public string[] GetActivityBgIcon()
        {
            List<string> list = new List<string>();
            // The string is split on '=' and each piece is trimmed, so "a = b" gives ["a", "b"];
            // this throws if fewer than three strings were stored.
            string[] strings1 = paramList[2].Split('=');
            foreach (string item in strings1)
            {
                list.Add(item.Trim());
            }
            return list.ToArray();
        }

        public List<ParamInfo> GetParams()
        {
            var infolist = new List<ParamInfo>();
            // Each '='-separated piece becomes a system id, which is looked up in SystemDB to get
            // its localized name. For example, "12=15" yields two ParamInfo entries.
            string[] strings = paramList[1].Split('=');
            foreach (var info in strings) {
                ParamInfo paramInfo = new ParamInfo();
                paramInfo.paramSystemId = info.ToInt();
                var db = DB.Get<SystemDB>(paramInfo.paramSystemId);
                paramInfo.paramName = AOT.Singleton<Lang>.Ins.DBGet(db.name);
                infolist.Add(paramInfo);
            }
            return infolist;
        }

        /// <summary>
        /// 修改领取状态
        /// </summary>
        public void SetOnePrize(int day) 
        {
            // Only the first entry with that day is marked; an unknown day changes nothing.
            for (int i = 0; i < saleInfoLists.Count; i++) {
                if (saleInfoLists[i].day == day) {
                    saleInfoLists[i].saleSell = true;
                    break;
                }
            }
        }
        /// <summary>
        /// 存储打开充值界面的systemId用于返回建筑界面
        /// </summary>
        private int currentSystemId = 0;
        public void SetSystemId(int id)
        {
            currentSystemId = id;
        }
        public int GetSysSystemId()
        {
            return currentSystemId;
        }
        public override void Clean()
        {
            base.Clean();
        }

        public void OnLimitPrizeStart(params object[] datas)
        {
        }

        public void OnLimitPrizeEnd(params object[] datas)
        {
        }

        public void OnLimitPrizeUpdate(params object[] datas)
        {
            // A limit-prize update refetches the data; start and end do nothing here.
            GetSaleData();
        }
    }
    /// <summary>
    /// One activity day, whose fields the responder fills. saleSell true means the prize is
    /// claimed, set from the server bitmask or by SetOnePrize. FreeGetSucc changes hasBuyCount and
    /// saleFree here.
    /// </summary>
    public class ContinuteInfo
    {
        public int saleId;//活动ID
        public int day;//充值档位照服务器
        public int saleLimitType;//领取条件
        public int saleLimit;//可领取
        public int salePrice;//价格
        public int totalRmb;//累计充值
        public string saleName;
        public bool saleSell;
        public int saleFree;
        public int hasBuyCount;
        public long startTime;
        public long endTime;
        public List<CommonItemData> prizeInfoList = new List<CommonItemData>();
    }
}
