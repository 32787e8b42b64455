/*
 * Holds the call state for each call type: the config records sent by the server, and one
 * CallClientData per type with its level, progress and promise, plus the config that matches its
 * level. SetClientData re-links every type to its config and rebuilds the hint nodes under HD id
 * 13. The Update methods change one type's counters and swap its config when the level rises.
 * Views read filtered, sorted lists and odds tables from here. A daily reset or a limit-prize
 * update sends a new config request through CallRequester.
 */
using System;
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;
using Proto;
using UnityEngine;
using static UnityEngine.UI.CanvasScaler;
using static UnityEngine.UI.GridLayoutGroup;

namespace HotUpdate.Play
{
    public class CallData : DataSingleton<CallData>, LimitPrizeHandler
    {
        /// <summary>
        /// CallModule sets this to false when a load-start event arrives with a true argument.
        /// </summary>
        public bool IsAutoCall { get; set; }

        public override void Clean()
        {
            // Emptying the dictionary lets CrateCallClientData add each type again after a Clean.
            clientProto.Clear();
            callClientDataDict.Clear();
            EventModule.Ins.RemoveEvent(EventId.DailyReset_Hero, OnDailyResetSystem);
        }

        public override void Initialize()
        {
            base.Initialize();
            // The handler is registered for CALL limit prizes. Of its three callbacks, only the
            // update callback does anything: it requests the config again.
            LimitPrizeManager.Ins.AddHandler(LimitPrizeType.CALL, this);

            EventModule.Ins.WatchEvent(EventId.DailyReset_Hero, OnDailyResetSystem);
        }

        private List<CallClientProto> clientProto = new List<CallClientProto>();

        /// <summary>
        /// Keyed by call type. An entry stays even when no config matches its level, and its proto
        /// is then null.
        /// </summary>
        private Dictionary<int, CallClientData> callClientDataDict = new Dictionary<int, CallClientData>();
        /// <summary>
        /// Dictionary.Add throws an ArgumentException if the type already has an entry, so each
        /// type is created once between Clean calls. No config is attached here; LoadClientData
        /// does that.
        /// </summary>
        public void CrateCallClientData(int type, int level, int progress, int promise)
        {
            CallClientData data = new CallClientData(type, level, progress, promise);
            callClientDataDict.Add(type, data);
        }
        public void SetClientData(List<CallClientProto> ls)
        {
            // Keeps the caller's list reference, then re-links all types to it.
            clientProto = ls;
            LoadClientData();
        }
        private void LoadClientData()
        {
            // Order: remove the hint children, null every proto, then give each type the record
            // whose Type and Level match its current level, and a new hint node. A type with no
            // match, such as level 3 when only levels 1 and 2 exist, keeps a null proto and gets
            // no hint node.
            RemoveHD();
            foreach (var item in callClientDataDict.Values)
            {
                item.Clear();
            }

            foreach (CallClientData item in callClientDataDict.Values)
            {
                CallClientProto callClientProto = GetCallClientProto(item.type, item.level);
                if (callClientProto != null)
                {
                    item.SetCallClientProto(callClientProto);
                    RegisterHD(item);
                }
            }
        }
        /// <summary>
        /// The type selected by a view. SetCurClientCfg(int) stores null for a type with no entry.
        /// </summary>
        private CallClientData CurClientCfg { get; set; }
        public CallClientData GetCurClientCfg()
        {
            return this.CurClientCfg;
        }
        public void SetCurClientCfg(CallClientData curClientCfg)
        {
            this.CurClientCfg = curClientCfg;
        }
        public void SetCurClientCfg(int type)
        {
            this.CurClientCfg = GetCallClientDataByType(type);
        }
        /// <summary> 根据类型和等级得到召唤配置 </summary>
        public CallClientProto GetCallClientProto(int type, int level)
        {
            // Linear scan that returns the first record matching both type and level, or null.
            for (int i = 0; i < clientProto.Count; i++)
            {
                if (clientProto[i].Type == type && clientProto[i].Level == level)
                {
                    return clientProto[i];
                }
            }
            return null;
        }

        /// <summary>
        /// 根据召唤配置id获取召唤数据
        /// </summary>
        /// <param name="callId"></param>
        /// <returns></returns>
        public CallClientProto GetCallClientProtoById(int callId)
        {
            // Returns the first record with this Id, or null.
            for (int i = 0; i < clientProto.Count; i++)
            {
                if (clientProto[i].Id == callId)
                {
                    return clientProto[i];
                }
            }
            return null;
        }

        /// <summary>
        /// 根据召唤数据类型获取配置列表
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public List<CallClientProto> GetClientProtoByType(int type)
        {
            // Always returns a new list in config order, empty when no record has this type.
            List<CallClientProto> tmp = new List<CallClientProto>();
            for (int i = 0; i < clientProto.Count; i++)
            {
                if (clientProto[i].Type == type)
                {
                    tmp.Add(clientProto[i]);
                }
            }
            return tmp;
        }
        /// <summary> 当前等级下的几率和下一等级的几率</summary>
        public void GetOddsPoolsData(int type, out int level, out float[] curPool, out float[] nextPool)
        {
            curPool = null;
            nextPool = null;
            CallClientData clientData = GetCallClientDataByType(type);
            List<CallClientProto> clients = GetClientProtoByType(type);
            // The length comes from the highest quality across every level of the type, so the
            // current and next tables share one length and can be compared index by index.
            int highestQulity = 0;
            foreach (var item in clients)
            {
                foreach (var grp in item.Group)
                {
                    if (highestQulity < grp.Quality)
                    {
                        highestQulity = grp.Quality;
                    }
                }
            }
            // Needs an entry for the type with a non-null proto. The out level is that entry's
            // current level.
            level = clientData.level;
            int len = highestQulity + 1;
            // Each index is a quality and holds that quality's weight. Qualities absent at a level
            // stay 0. For example, groups that use qualities 1 to 4 give length 5, and index 0
            // stays 0. If two groups share a quality, the later weight wins.
            curPool = new float[len];

            for (int i = 0; i < clientData.proto.Group.Count; i++)
            { 
                curPool[clientData.proto.Group[i].Quality] = clientData.proto.Group[i].Weight;
            }

            // The next table is built only when a record exists for level + 1. At the top level,
            // nextPool stays null.
            CallClientProto nextClient = ManagedSingleton<CallData>.Ins.GetClientProtoByType(type).Find(x => { return x.Level == clientData.level + 1; });

            if (nextClient != null)
            {
                nextPool = new float[len];

                for (int i = 0; i < nextClient.Group.Count; i++)
                { 
                    nextPool[nextClient.Group[i].Quality] = nextClient.Group[i].Weight;
                }
            }
        }

        private List<ItemProto> callItemCache = new List<ItemProto>();
        /// <summary> 抽卡数据缓存 </summary>
        public void SetCallItemCache(List<ItemProto> items)
        {
            // Empties the old list, then points to the caller's list. Any list returned earlier by
            // GetCallItemCache is therefore emptied.
            callItemCache?.Clear();
            callItemCache = items;
        }
        /// <summary> 抽卡数据缓存 </summary>
        public List<ItemProto> GetCallItemCache()
        {
            return callItemCache;
        }


        /// <summary>
        /// 获取召唤界面数据
        /// </summary>
        /// <returns></returns>
        public List<CallClientData> GetCallClientData()
        {
            List<CallClientData> tmp = new List<CallClientData>();
            foreach (var item in callClientDataDict.Values)
            {
                if (item.proto != null)
                {
                    // && binds before ||, so any systemId other than 151 passes. systemId 151
                    // passes only when that system is open and the config is inside its active
                    // window.
                    if (item.systemId != 151 || SystemOpener.Ins.IsOpened(151) && IsCenterActiveTime(item.proto))
                    {
                        // The encounter type is left out whatever its state.
                        if (item.type != CallType.CallEncounter)
                        {
                            tmp.Add(item);
                        }
                    }
                }
            }
            // Limited-time first, the rest by config Id ascending. For example, Ids 5
            // (limited-time), 3 and 2 sort as 5, 2, 3.
            tmp.Sort((a, b) =>
            {
                if (a.type == CallType.CallLimitTime && b.type != CallType.CallLimitTime)
                {
                    return -1;
                }
                else if (a.type != CallType.CallLimitTime && b.type == CallType.CallLimitTime)
                {
                    return 1;
                }
                return a.proto.Id.CompareTo(b.proto.Id);
            });
            return tmp;
        }
        public CallClientData GetCallClientDataByType(int type)
        {
            CallClientData data;
            // Null for a type that was never created.
            if (callClientDataDict.TryGetValue(type, out data))
            {
                return data;
            }
            return null;
        }
        /// <summary> 更新召唤保底进度</summary>
        public void UpdateCallClientDataPromise(int type, int promise)
        {
            CallClientData data = GetCallClientDataByType(type);
            if (data != null)
            {
                // Unknown types are ignored.
                data.promise = promise;
            }
        }
        /// <summary> 更新召唤等级，进度不变</summary>
        public void UpdateCallClientData(int type, int level)
        {
            CallClientData data = GetCallClientDataByType(type);
            if (data != null)
            {
                // Passes the stored progress back in, so only the level handling below changes
                // anything.
                UpdateCallClientData(type, level, data.progress);
            }
        }
        /// <summary> 更新召唤等级和进度</summary>
        public void UpdateCallClientData(int type, int level, int progress)
        {
            CallClientData data = GetCallClientDataByType(type);
            if (data != null)
            {
                // Progress is always overwritten, but the level only rises. Passing 2 at level 3
                // keeps level 3 and its config. If the level rises but no record exists for it,
                // the level changes while proto still holds the old level's record.
                data.progress = progress;
                if (level > data.level)
                {
                    data.level = level;
                    CallClientProto pro = GetCallClientProto(type, level);
                    if (pro != null)
                    {
                        data.SetCallClientProto(pro);
                    }
                }
            }
        }

        public bool IsCenterActiveTime(CallClientProto pro)
        {
            if (pro == null)
            {
                return false;
            }
            // A StartTime of 0 means no window, so the record is always active. Otherwise server
            // time must lie within [StartTime, EndTime], with both ends included.
            if (pro.StartTime == 0)
            {
                return true;
            }
            else
            {
                if (ServerTime.Ins.Time >= pro.StartTime && ServerTime.Ins.Time <= pro.EndTime)
                {
                    return true;
                }
            }
            return false;
        }


        private void OnDailyResetSystem()
        {
            // A daily reset requests the config again.
            CallRequester.Ins.OnCallConfig();
        }

        private void RemoveHD()
        {
            HDNode hd = HDManager.Ins.GetHDNode(HDManager.GetHDID(13));
            if (hd == null)
            {
                return;
            }
            // Walks from the last child down, so removing a node doesn't shift the children not
            // yet visited.
            for (int i = hd.Childs.Count - 1; i >= 0; i--)
            {
                HDManager.Ins.RemoveNode(hd.Childs[i]);
            }
        }
        public void RegisterHD(CallClientData clientData)
        {
            // Adds a child of the node for id 13, keyed by this type, whose check is CheckHD on
            // this data. It listens for config changes, for the rune events and module-initialized
            // 56 on the rune type, for this type's system opening, and for a change of its cost.
            HDNode ndoe = HDManager.Ins.AddNode(HDManager.GetHDID(13),
             HDManager.GetHDID(13, clientData.type), () =>
         {
             return CheckHD(clientData);
         });
            ndoe.RegisterEvent(EventId.Call_Hot_Change_Data);
            if (clientData.type == CallType.CallRune)
            {
                ndoe.RegisterEvent(EventId.Rune_All_Upgrade_Ok);
                ndoe.RegisterEvent(EventId.Rune_Quality_Upgrade_Ok);
                ndoe.RegisterEvent(EventId.Rune_Upgrade_Succ);
                ndoe.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.ModuleInitializedEventKey, 56));
            }
            ndoe.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.SystemFunctionOpenKey, clientData.systemId));
            
            // Picks the currency or bag-item change event, to match the store CheckHD reads for
            // this cost id.
            if (BagData.Ins.IsCurrency(clientData.costId))
            {
                ndoe.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.CurrencyChangeEventKey, clientData.costId));
            }
            else
            {
                ndoe.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.BagItemChangeEventKey, clientData.costId));
            }
        }
        private bool CheckHD(CallClientData clientData)
        {
            // True only when the system is open and the stock covers costNum × callCount1. For
            // example, costNum 100 and callCount1 10 need 1000, read from GetValues for a currency
            // or from GetBagItemCount for an item.
            if (!SystemOpener.Ins.IsOpened(clientData.systemId))
            {
                return false;
            }
            if (BagData.Ins.IsCurrency(clientData.costId))
            {
                if (clientData.costNum* clientData.callCount1 <= BagData.Ins.GetValues(clientData.costId))
                {
                    return true;
                }
            }
            else
            {
                if (clientData.costNum* clientData.callCount1 <= BagData.Ins.GetBagItemCount(clientData.costId))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Start and end do nothing; only the update callback requests the config again.
        /// </summary>
        public void OnLimitPrizeStart(params object[] datas)
        {
        }

        public void OnLimitPrizeEnd(params object[] datas)
        {
        }

        public void OnLimitPrizeUpdate(params object[] datas)
        {
            CallRequester.Ins.OnCallConfig();
        }
    }
    /// <summary>
    /// Mutable state for one call type. The constructor sets type, level, progress and promise; the
    /// cost, tab, count and awaken fields come from SetCallClientProto.
    /// </summary>
    public class CallClientData
    {
        public int type { get; set; }
        public int level { get; set; }
        public int progress { get; set; }
        public int promise { get; set; }

        public int costId { get; set; }
        public long costNum { get; set; }
        public string activityPic { get; set; }
        public string tabIcon { get; set; }
        public string tabName { get; set; }
        public int callCount1 { get; set; }
        public int callCount2 { get; set; }
        public int awaken { get; set; }
        public int systemId { get; set; }

        public CallClientData(int type, int level, int progress, int promise)
        {
            this.type = type;
            this.level = level;
            this.progress = progress;
            this.promise = promise;
            // Maps a type to the system id checked for opening. The values match the per-type
            // modules, for example CallRuneModule's 62. Types not listed, such as encounter, keep
            // systemId 0.
            switch (type)
            {
                case CallType.CallRune:
                    systemId = 62;
                    break;
                case CallType.CallEquip:
                    systemId = 59;
                    break;
                case CallType.CallActor:
                    systemId = 61;
                    break;
                case CallType.CallPet:
                    systemId = 60;
                    break;
                case CallType.CallCard:
                    systemId = 63;
                    break;
                case CallType.CallNecklace:
                    systemId = 126;
                    break;
                case CallType.CallRing:
                    systemId = 128;
                    break;
                case CallType.CallLimitTime:
                    systemId = 151;
                    break;
            }
        }
        public void SetCallClientProto(CallClientProto tt)
        {
            this.proto = tt;
            // The first item wins over typed costs. costId is the first item's id, else the first
            // Type entry, else 0. costNum is the first item's count, else the first Value entry,
            // else 0.
            costId = tt.Cost.Item.Count > 0? tt.Cost.Item[0].Id : tt.Cost.Type.Count > 0 ? tt.Cost.Type[0] : 0;
            costNum = tt.Cost.Item.Count > 0 ? tt.Cost.Item[0].Count : tt.Cost.Value.Count > 0 ? tt.Cost.Value[0] : 0;
            // type is overwritten with the config's Type.
            type = tt.Type;
            // ClientParam needs at least three entries and CountType two, or the indexing throws.
            tabName = tt.ClientParam[0];
            activityPic = tt.ClientParam[1];
            tabIcon = tt.ClientParam[2];
            callCount1 = tt.CountType[0];
            callCount2 = tt.CountType[1];
            awaken = tt.Awaken;
        }
        public CallClientProto proto;
        public void Clear()
        {
            // Drops only the config. The counters and the derived cost and tab fields keep their
            // values until the next SetCallClientProto.
            proto = null;
        }
    }
}
