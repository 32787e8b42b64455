/*
 * Holds the client-side state of a multi-floor lottery and answers queries on it for the lottery
 * window and the hint system. Server data reaches it in two ways: through the Set/Clean methods,
 * which fill per-floor configs, prize definitions and free-prize thresholds, and through
 * SetCurfloor, which loads the current floor's progress. LotteryVic and GoNextOK then change that
 * progress as draws and floor changes are confirmed. Most getters read the current floor by
 * groupIdx, and many index lists directly, so they need the Set methods to have run first. CheckHD
 * combines cost, bag and free-prize state to decide whether a hint shows.
 */
using System.Collections.Generic;
using System.Linq;
using HotUpdate.Event;
using Proto;
using UnityEngine;

namespace HotUpdate.Play
{
    public class LuckDrawData : DataSingleton<LuckDrawData>, LimitPrizeHandler
    {
        /// <summary>
        /// Id of the current lottery round; it is sent back with every request and is part of the
        /// hint node's key.
        /// </summary>
        public int id;
        /// <summary>
        /// Current floor index, 0-based. The window shows it as groupIdx+1, and GetLuckDrawInfo
        /// turns -1 into 0.
        /// </summary>
        public int groupIdx;
        /// <summary>
        /// Number of draws made, compared against the free-prize thresholds in prizeList.
        /// </summary>
        public int count;
        /// <summary>
        /// Index into prizeList of the next free prize. A value equal to prizeList.Count means
        /// every free prize has been claimed.
        /// </summary>
        public int countPrizeIdx;
        public int superPrizeIdx;
        /// <summary>
        /// One entry per cell of the current floor: the prize id won in that cell, or -1 while the
        /// cell is unopened.
        /// </summary>
        List<int> cellBits;
        /// <summary>
        /// Big-prize choice for each floor, indexed by floor.
        /// </summary>
        public int[] selectPrizeIdx;
        public bool IsHasEnd;
        public long StratTime;
        public long EndTime;
        List<CommonItemData> Free;
        List<FreePrizeInfo> prizeList;
        List<LuckDrawInfo> luckDrawInfos;
        Dictionary<int,LuckPrizeInfo> prizeInfos;

        /// <summary>
        /// Index into the current floor's prizeList of the chosen big prize, or -1 when none is
        /// chosen.
        /// </summary>
        public int BigPrize = -1;

        public override void Initialize()
        {
            // A daily reset and any limited-prize update (see OnLimitPrizeUpdate) both refetch
            // everything from the server.
            base.Initialize();
            EventModule.Ins.WatchEvent(EventId.DailyReset_Hero, GetData);
            LimitPrizeManager.Ins.AddHandler(LimitPrizeType.LOTTERGY, this);
            LimitPrizeManager.Ins.AddHandler(LimitPrizeType.LOTTERGYPRIZE, this);

        }
        public void GetData()
        {
            BaseRequester<LuckDrawRequester>.Ins.GetInfo();
        }
        public void SetCurfloor(LotteryProto proto)
        {
            id = proto.Id;
            groupIdx= proto.GroupIdx;
            count= proto.TotalCount;
            // Stored one higher than the received value, so a received -1 becomes 0, the first
            // threshold in prizeList.
            countPrizeIdx= proto.CountPrizeIdx+1;
            superPrizeIdx= proto.SuperPrizeIdx;
            cellBits = proto.CellPrizeIdx.ToList();
            selectPrizeIdx = proto.SelectPrizeIdx.ToArray();
            // Needs groupIdx to be a valid index into the received array; a groupIdx of -1 would
            // throw here.
            BigPrize = selectPrizeIdx[groupIdx];
            // Runs after the fields are set because the hint node key uses id and the bag event
            // uses the cost item id.
            InitHD();
        }

        /// <summary>
        /// Returns the item id of the first cost entry of the current floor, or -1 when the current
        /// floor has no config.
        /// </summary>
        public int Getcost() 
        {
            if (GetLuckDrawInfo()==null)
            {
                return -1;
            }
            return CommonUtil.GetPrizeItemData( GetLuckDrawInfo().costProto)[0].Id;
        }

        public long GetcostNum()
        {
            if (GetLuckDrawInfo() == null)
            {
                return -1;
            }
            return CommonUtil.GetPrizeItemData(GetLuckDrawInfo().costProto)[0].GetNum();
        }

        /// <summary>
        /// Adds at most one hint node per round id. The bag-change event is bound to the cost item
        /// id read at this moment, so a later change of cost item is not tracked.
        /// </summary>
        public void InitHD()
        {
            if (HDManager.Ins.GetHDNode(HDManager.GetHDID(113,id))==null)
            {
                HDNode node = HDManager.Ins.AddNode(HDManager.GetHDID(113), HDManager.GetHDID(113,id),()=>CheckHD());
                node.RegisterEvent(EventId.LuckDraw_Get_Data);
                node.RegisterEvent(EventId.LuckDraw_Lottery_Ok);
                node.RegisterEvent(EventId.LuckDraw_Get_Free);
                node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.BagItemChangeEventKey, Getcost()));
            }
        }
        public bool IsGetAllPrize()
        {
            // True only on the last floor (groupIdx+1 equals the number of floor configs) with no
            // cell still at -1. Earlier floors always return false.
            if (groupIdx + 1== GetInfosCount())
            {
                for (int i = 0; i < cellBits.Count; i++)
                {
                    if (cellBits[i]==-1)
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }
        public bool CheckHD()
        {
            if (!SystemOpener.Ins.IsOpened(113))
            {
                return false;
            }
            // First case: a draw is still possible and the bag holds at least the cost amount.
            if (!IsGetAllPrize() && ManagedSingleton<BagData>.Ins.GetBagItemCount(Getcost()) >= GetcostNum())
            {
                return  true;
            }
            // Second case: a free prize is reachable. Example: count 5 against a threshold of 5,
            // not yet at max, gives true. Once all free prizes are claimed the threshold reads
            // 99999, so this case stays false.
            if (count>= GetCurFreePrizeCount() && !FreeIsMax())
            {
                return true;
            }
            return false;
        }
        public override void Clean()
        {
            base.Clean();
        }
        public override void Dispose()
        {
            base.Dispose();
        }
        public void SetFree(List<CommonItemData> prize)
        {
            Free = prize;
        }
        public void SetLuckInfo(LuckDrawInfo info)
        {
            if (luckDrawInfos==null)
            {
                luckDrawInfos = new List<LuckDrawInfo>();
            }
            luckDrawInfos.Add(info);
        }
        /// <summary>
        /// 清列表否则会收到有多信息
        /// </summary>
        public void CleanLuckInfo()
        {
            if (luckDrawInfos == null)
            {
               
                luckDrawInfos = new List<LuckDrawInfo>();
            }
            luckDrawInfos.Clear();
        }
        public void SetPrizeList(int count,int prizeID)
        {
            if (prizeList==null)
            {
                prizeList = new List<FreePrizeInfo>();
            }
            FreePrizeInfo p = new FreePrizeInfo();
            p.count = count;
            p.PrizeId = prizeID;
            prizeList.Add(p);
        }
        public void CleanPrizeList()
        {
            if (prizeList == null)
            {
                prizeList = new List<FreePrizeInfo>();
            }
            prizeList.Clear();
        }
        public void SetPrizeInfo(LuckPrizeInfo info)
        {
            if (prizeInfos==null)
            {
                prizeInfos = new Dictionary<int, LuckPrizeInfo>();
            }
            // Dictionary.Add throws on a duplicate id, so CleanPrizeInfos must run before a
            // refill.
            prizeInfos.Add(info.id,info);
        }
        public void CleanPrizeInfos()
        {
            if (prizeInfos == null)
            {
                prizeInfos = new Dictionary<int, LuckPrizeInfo>();
            }
            prizeInfos.Clear();
        }
        /// <summary>
        /// Scans the values for a matching id and returns null when there is none or when nothing
        /// is loaded.
        /// </summary>
        public LuckPrizeInfo GetLuckPrizeInfo(int ID) 
        {
            if (prizeInfos==null||prizeInfos.Count==0)
            {
                return null;
            }
            foreach (var item in prizeInfos.Values)
            {
                if (item.id==ID)
                {
                    return item;
                }
            
            }
            return null;
        }
        public LuckDrawInfo GetLuckDrawInfo()
        {
            // Side effect: a groupIdx of -1 is stored as 0 before the search.
            if (groupIdx==-1)
            {
                groupIdx = 0;
            }
            if (luckDrawInfos == null|| luckDrawInfos.Count == 0)
            {
                return null;
            }
            // Matches on the config's own groupIdx field, not on its position in the list.
            foreach (var item in luckDrawInfos)
            {
                if (item.groupIdx == groupIdx)
                {
                    return item;
                }
            }
            return null;
        }
        public void LotteryVic(int id ,int cell,int prizeId)
        {
            // Records the won prize in the cell, which also marks the cell opened for GetGroupData
            // and IsGetAllPrize.
            cellBits[cell] = prizeId;
            count++;

            var prize = GetLuckPrizeInfo(prizeId);
            // A super prize shows the chosen big prize instead, and superPrizeIdx records the cell
            // where it fell.
            if (prize.IsSuper==1)
            {
                prize =GetBigPrize();
                superPrizeIdx = cell;
            }
            // Pauses queued windows while the reward window is open; LuckDrawWindow.OnHide resumes
            // them.
            QueueWindowModule.Ins.Pause();
            TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, prize.Prize);
        }

        public LuckPrizeInfo GetBigPrize()
        {
            if (BigPrize==-1)
            {
                return null;
            }
            // Takes the config by list position groupIdx, so the list order must match floor
            // order. BigPrize picks a prize id from that floor's prizeList, which is then looked
            // up in prizeInfos.
            return prizeInfos[luckDrawInfos[groupIdx].prizeList[BigPrize]];
        }
        public LuckPrizeInfo GetCurFreePrize()
        {
            // A negative index counts as 0. When every free prize is claimed (idx equals the
            // count), the last entry is shown; for example with 3 entries, idx 3 shows entry 2.
            int idx = countPrizeIdx>=0? countPrizeIdx:0;
            if (idx == prizeList.Count)
            {
                return prizeInfos[prizeList[prizeList.Count-1].PrizeId];
            }
            return prizeInfos[prizeList[idx].PrizeId];
        }
        public bool FreeIsMax()
        {
            int idx = countPrizeIdx >= 0 ? countPrizeIdx : 0;
            if (idx >= prizeList.Count)
            {
                return true;
            }
            return  false;
        }
        public int GetCurFreePrizeCount()
        {
            int idx = countPrizeIdx >= 0 ? countPrizeIdx : 0;
            if (idx == prizeList.Count)
            {
                // Sentinel threshold for the all-claimed case, so count never reaches it.
                return 99999;
            }
            return prizeList[idx].count;
        }
        /// <summary>
        /// The param accessors always read the first floor's config: 0 is the name key, 1 the
        /// '='-separated cell order, 2 the '_'-separated activity items, 6 and 7 background names.
        /// The window reads 3 to 5 as well.
        /// </summary>
        public string GetName()
        {
            return luckDrawInfos[0].param[0];
        }
        public List<string> GetParam()
        {
            return luckDrawInfos[0].param;
        }
        public List<string> GetActivityItem()
        {
            return luckDrawInfos[0].param[2].Split("_").ToList();
        }
        public int[] GetSort()
        {
            return luckDrawInfos[0].param[1].ToIntArr('=');
        }
        public string GetItemBigBg()
        {
            return luckDrawInfos[0].param[6];
        }
        public string GetItemBg()
        {
            return luckDrawInfos[0].param[7];
        }
        /// <summary>
        /// Sixteen card slots, reused on every call so the list view keeps the same objects.
        /// </summary>
        List<LuckCardInfo> Groups = new List<LuckCardInfo>();
        public List<LuckCardInfo> GetGroupData() 
        {
            while (Groups.Count<16)
            {
                Groups.Add(new LuckCardInfo());
            }
            InitGroup();
            int[] sort = GetSort();
            var data = GetLuckDrawInfo();
            // sort[i] is the 1-based slot for cell i. For example, sort[0] = 5 puts cell 0 in
            // Groups[4], opened when cellBits[0] is not -1. Slots named by no cell stay hidden.
            for (int i = 0; i < data.cellCount; i++)
            {
                Groups[sort[i]-1].show = true;
                Groups[sort[i]-1].open = cellBits[i] == -1 ?false:true;
                Groups[sort[i]-1].Cellidx = i;
            }
            return Groups;
        }
        /// <summary>
        /// 重置显示状态
        /// </summary>
        public void InitGroup()
        {
            // Each slot's idx becomes its position, with no cell, hidden and closed, before
            // GetGroupData marks the current floor's cells.
            if (Groups.Count==0)
            {
                return;
            }
            for (int i = 0; i < Groups.Count; i++)
            {
                Groups[i].idx = i;
                Groups[i].Cellidx = -1;
                Groups[i].open = false;
                Groups[i].show = false;
            }
        }
        public List<LuckDrawInfo> GetFloorList()
        {
            return luckDrawInfos;
        }
        public int GetCellPrize(int idx)
        {
            return cellBits[idx];
        }
        public int GetInfosCount()
        {
            return luckDrawInfos.Count;
        }
        /// <summary>
        /// Switches to another round and floor and starts it fresh: no super cell, no chosen big
        /// prize, all cells unopened.
        /// </summary>
        public void GoNextOK(int id ,int groupIdx) 
        {
            this.id = id;
            this.groupIdx = groupIdx;
            superPrizeIdx = -1;
            var data = GetLuckDrawInfo();
            cellBits.Clear();
            for (int i = 0; i < cellBits.Count; i++)
            {
                cellBits[i] = -1;
            }
            // Rebuilds cellBits to the new floor's cellCount; for example, cellCount 9 gives nine
            // -1 entries. This needs that floor's config to be loaded, or data is null.
            while (cellBits.Count< data.cellCount)
            {
                cellBits.Add(-1);
            }
            BigPrize =-1;
        }

        public void OnLimitPrizeStart(params object[] datas)
        {
            
        }
        public void OnLimitPrizeEnd(params object[] datas)
        {

        }
        public void OnLimitPrizeUpdate(params object[] datas)
        {
            // Refetches all lottery data when a limited-prize update arrives.
            GetData();
        }
    }
    public class LuckDrawInfo
    {
        public int group;
        public int groupIdx;
        public int cellCount;
        public CostProto costProto;
        /// <summary>
        /// In LuckDrawInfo, prizeList holds prize ids that BigPrize indexes into, and param holds
        /// the display strings read by the param accessors.
        /// </summary>
        public int BigPrizeID;
        public List<int> prizeList;
        public List<string> param;
    }

    public class LuckPrizeInfo
    {
        public int id;
        public int IsSuper;
        public List<CommonItemData> Prize;
    } 
    public class FreePrizeInfo
    {
        public int count;
        public int PrizeId;
    }
    public class LuckCardInfo
    {
        /// <summary>
        /// In LuckCardInfo, idx is the slot position and Cellidx is the cell shown in that slot, or
        /// -1.
        /// </summary>
        public int idx;
        public int Cellidx;
        public bool show;//false不显示，true显示
        public bool open;//true已开，false未开
    }
}
