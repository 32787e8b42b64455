/*
 * Holds the client state of the cost rebate activity and the network traffic that fills it.
 * CallRebateRequester sends requests on module 101, and CallRebateResponser parses the replies
 * into CallRebateInfo entries, one per activity id, each with CallRebateSubInfo reward tiers, all
 * stored in CostRebateData. UpdateCallCount raises entry counts, and each change raises an event
 * that list items and the HD nodes listen to. CostRebateData must be initialized before a data
 * reply is parsed, since the parser looks up and adds to its list.
 */
using System.Collections.Generic;
using System.Linq;
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;
using Proto;

namespace HotUpdate.Play
{
    /// <summary>
    /// Registered as the handler for the COST_REBATE limit-prize type, so activity start and update
    /// notifications both re-request the full data.
    /// </summary>
    public class CostRebateData : DataSingleton<CostRebateData>, LimitPrizeHandler
        {
            public List<CallRebateInfo> InfoList { get; set; }

            public override void Initialize()
            {
                base.Initialize();
                Init();
                InitHd();
            }

            /// <summary>
            /// Entries are cleared in place; the list object stays, so later lookups still work.
            /// </summary>
            public override void Clean()
            {
                base.Clean();
                InfoList?.Clear();
            }

            void Init()
            {
                InfoList = new();
                Singleton<LimitPrizeManager>.Ins.AddHandler(LimitPrizeType.COST_REBATE, this);
            }

            /// <summary>
            /// Linear search by proto.Id; returns null when the id is unknown, which the data
            /// parser uses to choose between adding and updating.
            /// </summary>
            public CallRebateInfo GetInfo(int id)
            {
                for (int i = 0; i < InfoList.Count; i++)
                {
                    if (InfoList[i].proto.Id == id)
                    {
                        return InfoList[i];
                    }
                }
                return null;
            }

            /// <summary>
            /// Returns null when either the activity id or the tier id is not found.
            /// </summary>
            public CallRebateSubInfo GetSubInfo(int id, int subId)
            {
                for (int i = 0; i < InfoList.Count; i++)
                {
                    if (InfoList[i].proto.Id == id)
                    {
                        return InfoList[i].GetSubInfo(subId);
                    }
                }
                return null;
            }

            /// <summary>
            /// Each new entry also gets its own HD node, so entries must come through here rather
            /// than straight into InfoList.
            /// </summary>
            public void AddInfo(CallRebateInfo info)
            {
                InfoList.Add(info);
                AddHd(info);
            }

            /// <summary>
            /// Adds count to CallCount of every entry whose callType contains type; e.g. entries
            /// with types [1,3] and [2] and UpdateCallCount(3, 50) raise only the first by 50. The
            /// type goes out as event data so items can skip unrelated entries.
            /// </summary>
            public void UpdateCallCount(int type, int count)
            {
                for (int i = 0; i < InfoList.Count; i++)
                {
                    if (InfoList[i].callType.Contains(type))
                    {
                        InfoList[i].proto.CallCount += count;
                    }
                }
                Singleton<EventModule>.Ins.TriggerEvent(EventId.CostRebate_CallCount_Update, null, type);
            }

            public void OnLimitPrizeStart(params object[] datas)
            {
                BaseRequester<CallRebateRequester>.Ins.GetData();
            }

            public void OnLimitPrizeEnd(params object[] datas)
            {

            }

            public void OnLimitPrizeUpdate(params object[] datas)
            {
                BaseRequester<CallRebateRequester>.Ins.GetData();
            }

            /// <summary>
            /// Creates the parent node that each per-entry node from AddHd hangs under.
            /// </summary>
            private void InitHd()
            {
                Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(119), HDManager.GetHDID(152));
            }

            /// <summary>
            /// The node's state comes from CheckHD and is re-evaluated on the data, count-update
            /// and prize events.
            /// </summary>
            private void AddHd(CallRebateInfo info)
            {
                var node = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(152), HDManager.GetHDID(152, info.proto.Id), () => CheckHD(info));
                node.RegisterEvent(EventId.CostRebate_Get_Data);
                node.RegisterEvent(EventId.CostRebate_CallCount_Update);
                node.RegisterEvent(EventId.CostRebate_Get_Prize);
            }

            /// <summary>
            /// True when at least one tier is finished but not yet claimed, the same test as
            /// CallRebateSubInfo.hasPrize.
            /// </summary>
            private bool CheckHD(CallRebateInfo info)
            {
                foreach (var subInfo in info.subInfos)
                {
                    if (subInfo.finish && !subInfo.prizeStatue)
                    {
                        return true;
                    }
                }
                return false;
            }
        }


    /// <summary>
    /// One activity entry: the server proto (id, CallCount, PrizeStatus), its time window, the call
    /// types that feed its count, and its reward tiers.
    /// </summary>
    public class CallRebateInfo
    {
        public CallRebateProto proto;
        public long startTime;
        public long endTime;
        public List<int> callType = new();
        public List<CallRebateSubInfo> subInfos = new();

        public CallRebateSubInfo GetSubInfo(int subId)
        {
            for (int i = 0; i < subInfos.Count; i++)
            {
                if (subInfos[i].subId == subId)
                {
                    return subInfos[i];
                }
            }
            return null;
        }
    }

    /// <summary>
    /// One reward tier. finish compares the parent's shared CallCount with maxCount, so all tiers
    /// of an entry progress together; e.g. CallCount 120 finishes a tier with maxCount 100 but not
    /// one with 200. prizeStatue is true once claimed.
    /// </summary>
    public class CallRebateSubInfo
    {
        public CallRebateInfo info;
        public int subId;
        public int maxCount;
        public PrizeProto prize;
        public string name;
        public string tips;
        public bool prizeStatue;

        public bool finish => info.proto.CallCount >= maxCount;
        public bool hasPrize => finish && !prizeStatue; 

        public CallRebateSubInfo(CallRebateInfo info)
        {
            this.info = info;
        }   
    }

    public class CallRebateRequester : BaseRequester<CallRebateRequester>
    {
        /// <summary>
        /// Must match CallRebateResponser.ModId so replies reach that responser.
        /// </summary>
        private readonly int ModId = 101;

        /// <summary>
        /// Sends the first data request as soon as the requester is initialized.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            GetData();
        }

        public void GetData()
        {
            // Sub-command 0 with no payload asks for all entries; OnDataGetOk handles the reply.
            InitSendBuf(ModId, 0);
            DoSend();
        }

        public void GetPrize(int id, int subId)
        {
            // Sub-command 1 carries the activity id then the tier id as two int32 values; success
            // returns as sub-command 2, failure as 1.
            var buf = InitSendBuf(ModId, 1);
            SocketByteUtil.WriteInt32(buf, id);
            SocketByteUtil.WriteInt32(buf, subId);
            DoSend();
        }
    }

    public class CallRebateResponser : BaseResponser
    {
        public override int ModId => 101;

        /// <summary>
        /// Reply sub-commands: 0 is full data, 1 a claim failure with an error code, 2 a claim
        /// success.
        /// </summary>
        protected override void OnInit()
        {
            handlers.Add(0, OnDataGetOk);
            handlers.Add(1, GetPrizeEFF);
            handlers.Add(2, OnPrizeGetOk);
        }

        /// <summary>
        /// Reads records until the buffer is empty. Each record is a CallRebateProto, start and end
        /// as int64, a count and that many int32 call types, then a tier count; each tier is int32
        /// subId, int32 maxCount, a PrizeProto, and a string count whose first string is the name
        /// and second the tips, with any further strings read and dropped to keep the buffer
        /// aligned.
        /// </summary>
        private void OnDataGetOk(ByteBuf buf)
        {
            while (buf.ReadableCount > 0)
            {
                CallRebateProto proto = MessageUtils.DeSerialize<CallRebateProto>(buf);
                // An existing entry keeps its object and tiers and only its proto is replaced, so
                // views holding it see the new values.
                CallRebateInfo info = ManagedSingleton<CostRebateData>.Ins.GetInfo(proto.Id);
                if (info == null)
                {
                    info = new CallRebateInfo();
                    info.proto = proto;
                    ManagedSingleton<CostRebateData>.Ins.AddInfo(info);
                }
                else
                {
                    info.proto = proto;
                }
                info.startTime = SocketByteUtil.ReadInt64(buf);
                info.endTime = SocketByteUtil.ReadInt64(buf);
                int callTypeCount = SocketByteUtil.ReadInt32(buf);
                for (int i = 0; i < callTypeCount; i++)
                {
                    info.callType.Add(SocketByteUtil.ReadInt32(buf));
                }

                // Claimed flags come from the PrizeStatus bytes and are matched by a tier's
                // position in this message, not by subId; positions past the end of the array
                // count as unclaimed.
                bool[] status = BitUtil.GetByteStatus(info.proto.PrizeStatus.ToArray());
                int subInfoCount = SocketByteUtil.ReadInt32(buf);
                for (int index = 0; index < subInfoCount; index++)
                {
                    int subId = SocketByteUtil.ReadInt32(buf);
                    CallRebateSubInfo subInfo = info.GetSubInfo(subId);
                    if(subInfo == null)
                    {
                        subInfo = new CallRebateSubInfo(info);
                        subInfo.subId = subId;
                        info.subInfos.Add(subInfo);
                    }
                    subInfo.prizeStatue = status.Length > index ? status[index] : false;

                    subInfo.maxCount = SocketByteUtil.ReadInt32(buf);
                    subInfo.prize = MessageUtils.DeSerialize<PrizeProto>(buf);
                    int count = SocketByteUtil.ReadInt32(buf);
                    for (int i = 0; i < count; i++)
                    {
                        string name = SocketByteUtil.ReadString(buf);
                        if(i == 0)
                        {
                            subInfo.name = name;
                        }
                        else if (i == 1)
                        {
                            subInfo.tips = name;
                        }
                    }
                }
            }
            // The data event fires only after every record is parsed.
            ManagedSingleton<CostRebateModule>.Ins.OnInitialize();
            Singleton<EventModule>.Ins.TriggerEvent(EventId.CostRebate_Get_Data);
        }

        private void GetPrizeEFF(ByteBuf buf)
        {
            // Codes 1 to 4 each get their own tip text and any other code gets the generic one;
            // the code is passed along in every case.
            int result = SocketByteUtil.ReadInt32(buf);
            switch (result)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("非法id", result);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("奖励已领取", result);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("背包已满", result);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("非法档位id", result);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("领取失败未知错误id", result);
                    break;
            }
        }

        private void OnPrizeGetOk(ByteBuf buf)
        {
            // Marks the tier claimed locally, shows the prize window, then raises the prize event
            // with subId so only the matching row redraws.
            int id = SocketByteUtil.ReadInt32(buf);
            int subId = SocketByteUtil.ReadInt32(buf);
            CallRebateSubInfo subInfo = ManagedSingleton<CostRebateData>.Ins.GetSubInfo(id, subId);
            subInfo.prizeStatue = true;
            List<CommonItemData> itemDatas = CommonUtil.GetPrizeItemData(subInfo.prize);
            TipsUtils.OpenCommonPrizeWindow(Lang.Ins.Get("恭喜获得"), itemDatas);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.CostRebate_Get_Prize, null, subId);
        }
    }
}
