/*
 * Keeps all online gift state in memory. Initialize builds the gift and group tables from
 * OnlineGiftDB, watches the info reply to start a one-second timer, and registers HD nodes whose
 * state comes from CheckRedForId. The responser feeds the server's base online time and claim
 * flags through UpdatePrizeStatus and UpdateOnLineTime. OnTimerUpdate then advances OnLineTime by
 * 1000 ms per tick and fires PrizeFinished each time the next gift threshold is passed. Initialize
 * must run after OnlineGiftDB is loaded, which OnLineGiftModule ensures.
 */
using System.Collections.Generic;
using System.Linq;

using AOT;
using HotUpdate;
using HotUpdate.Event;


namespace HotUpdate.Play
{
    public class OnLineGiftData : DataSingleton<OnLineGiftData>
    {
        /// <summary>
        /// dicGroup is keyed by group number and dicItem by gift id; both are filled once in
        /// InitData and emptied in Clean.
        /// </summary>
        private Dictionary<int, OnLineGiftGroupInfo> dicGroup = new Dictionary<int, OnLineGiftGroupInfo>();
        private Dictionary<int, OnLineGiftItemInfo> dicItem = new Dictionary<int, OnLineGiftItemInfo>();

        /// <summary>
        /// Indexed by an item's quality in OnLineGiftItem, so a quality outside 0 to 9 throws
        /// IndexOutOfRangeException there.
        /// </summary>
        public string[] OnLineGiftItemQuaBg = { "framebg_mf_wupinkuangdi04", "framebg_mf_wupinkuangdi03", "framebg_mf_wupinkuangdi01", "framebg_mf_wupinkuangdi02"
, "framebg_mf_wupinkuangdi", "framebg_mf_wupinkuangdi05", "framebg_mf_wupinkuangdi06", "framebg_mf_wupinkuangdi07", "framebg_mf_wupinkuangdi08", "framebg_mf_wupinkuangdi09" };


        /// <summary>
        /// Milliseconds online. PreviousOnLineTime holds the base value from the last info reply,
        /// and OnLineTime is that base plus locally counted time.
        /// </summary>
        public long OnLineTime { get; set; }
        public long PreviousOnLineTime { get; set; }

        /// <summary>
        /// The PrizeTime of the gift the timer is waiting for; passing it fires PrizeFinished.
        /// </summary>
        private long curPrizeOnLineTime;
        private int curPrizeId;

        public override void Initialize()
        {
            base.Initialize();

            InitData();

            // Each info reply starts the per-second timer that advances OnLineTime.
            Singleton<EventModule>.Ins.WatchEvent(EventId.OnLineGift_InfoGetOK, SetCountUp);
            RegisterHD();
        }

        void InitData()
        {
            foreach (var pair in DB.GetAll<OnlineGiftDB>())
            {
                int id = pair.Key;
                var info = new OnLineGiftItemInfo(id);

                int group = pair.Value.group;
                // A group entry is created on the first gift of that group, so its Jump and Title
                // come from that row; later rows of the same group only append their id.
                if(!dicGroup.ContainsKey(group))
                {
                    dicGroup.Add(group, new OnLineGiftGroupInfo() { Group = group, Jump = pair.Value.jump, Title = pair.Value.title, IdList = new List<int>() });
                }
                dicGroup[group].IdList.Add(id);
                dicItem.Add(id, info);
            }
        }

        public override void Clean()
        {
            Timer.Clear(OnTimerUpdate);
            dicGroup.Clear();
            dicItem.Clear();
            base.Clean();
        }
      

        /// <summary>
        /// Builds a parent node, a module node beneath it, then one child node per gift. Each node
        /// re-evaluates on the three online gift events and is refreshed once now, so its initial
        /// state matches the current data.
        /// </summary>
        void RegisterHD()
        {
            long modFatherId = HDManager.GetHDID(146);
            Singleton<HDManager>.Ins.GetHDNode(modFatherId, true);
            //模块
            long modId = HDManager.GetHDID(107);
            HDNode modNode = Singleton<HDManager>.Ins.AddNode(modFatherId, modId);
            modNode.SetFunc(CheckHD);
            modNode.RegisterEvent(EventId.OnLineGift_InfoGetOK);
            modNode.RegisterEvent(EventId.OnLineGift_PrizeGetOk);
            modNode.RegisterEvent(EventId.OnLineGift_PrizeFinished);
            modNode.FreshState();
            //单个
            foreach (var item in dicItem)
            {
                // The per-gift node id is derived from the gift id and stored on the info, so
                // OnLineGiftItem can bind its hD object to the same node.
                item.Value.hdId = HDManager.GetHDID(107, 107, item.Key);
                HDNode node = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(107, 107), item.Value.hdId);
                // Each foreach iteration has its own item variable, so every lambda checks its own
                // gift id.
                node.SetFunc(() => { return CheckRedForId(item.Key); });
                node.RegisterEvent(EventId.OnLineGift_InfoGetOK);
                node.RegisterEvent(EventId.OnLineGift_PrizeGetOk);
                node.RegisterEvent(EventId.OnLineGift_PrizeFinished);
                node.FreshState();
            }

        }

        /// <summary>
        /// The module node is on when at least one gift is claimable.
        /// </summary>
        private bool CheckHD()
        {
            foreach (var item in dicItem)
            {
                if (CheckRedForId(item.Value.Id))
                {
                    return true;
                }
            }

            return false;
        }



        public bool CheckRedForId(int id)
        {
            OnLineGiftItemInfo info = GetInfo(id);
            if (info == null)
                return false;


            // Claimable once the threshold is reached and the gift is not yet claimed. For
            // example, onlineTime 5 gives PrizeTime 300000; at OnLineTime 300000 with Status false
            // this returns true.
            return info.PrizeTime <= OnLineTime && !info.Status;
        }

        void SetCountUp()
        {
            Timer.Loop(1, OnTimerUpdate);
        }

        void OnTimerUpdate()
        {
            // Each tick adds 1000 ms, which treats the Loop interval as one second.
            OnLineTime += 1000;
            if (OnLineTime >= curPrizeOnLineTime)
            {
                Singleton<EventModule>.Ins.TriggerEvent(EventId.OnLineGift_PrizeFinished);
                // Picks the next threshold. If no gift lies ahead, curPrizeOnLineTime keeps its
                // old value, so this branch runs again on later ticks.
                CalculateCurrentPrizeTime();
            }
        }

        void CalculateCurrentPrizeTime()
        {
            // Takes the first gift in dicItem enumeration order whose PrizeTime is still ahead.
            // That is the soonest one only if the DB rows are ordered by onlineTime.
            foreach (var item in dicItem)
            {
                if(item.Value.PrizeTime > OnLineTime)
                {
                    curPrizeId = item.Key;
                    curPrizeOnLineTime = item.Value.PrizeTime;
                    break;
                }
            }
        }
        

        public OnLineGiftItemInfo GetInfo(int id)
        {
            if (dicItem.ContainsKey(id))
                return dicItem[id];

            return null;
        }

        public OnLineGiftGroupInfo GetGroupInfo(int group)
        {
            if (dicGroup.ContainsKey(group))
                return dicGroup[group];

            return null;
        }

        public List<OnLineGiftGroupInfo> GetGroupInfoList()
        {
            // Returns a new list each call, in dicGroup enumeration order.
            return dicGroup.Values.ToList();
        }

        /// <summary>
        /// An unknown id changes nothing, but the completion check still runs. The timer stops only
        /// when every gift has been both reached and claimed.
        /// </summary>
        public void UpdatePrizeStatus(int id, bool _status)
        {
            OnLineGiftItemInfo info = GetInfo(id);
            if(info != null)
                info.Status = _status;

            bool allComplete = true;
            foreach (var item in dicItem.Values)
            {
                if(!item.Status || item.PrizeTime > OnLineTime)
                {
                    allComplete = false;
                    break;
                }
            }
            if(allComplete)
            {
                Timer.Clear(OnTimerUpdate);
            }
        }

        public void UpdateOnLineTime(long time)
        {
            // The responser passes the current server time, so delta is 0 and OnLineTime becomes
            // exactly PreviousOnLineTime. Passing an earlier time T adds ServerTime.Time minus T,
            // the time elapsed since T.
            long delta = Singleton<ServerTime>.Ins.Time - time;
            OnLineTime = PreviousOnLineTime + delta;

            CalculateCurrentPrizeTime();
            SetCountUp();
        }
    }

}
