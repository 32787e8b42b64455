/*
 * Keeps the client's copy of one slot-machine lottery activity: draw count, luck progress, draw
 * cost, the ordinary and big-prize item tables, count-based bonus prizes with their claim flags,
 * and a draw history. SlotMachineResponser fills it in a set order: Clear, then the cost and luck
 * fields, then SetCurfloor, then the Add methods for each table. Later draw and claim replies
 * update it through SetLuckProgress, AddRecord and GetCountPrizeOk. SetCurfloor also builds the
 * red-dot nodes, and their check, CheckHD, reads these same fields. A daily reset or a limit-prize
 * update asks the server for the whole snapshot again through GetData.
 */
using System.Collections.Generic;
using System.Linq;
using Proto;
using AOT;

namespace HotUpdate.Play
{
    /// <summary>
    /// Acts as a LimitPrizeHandler for both slot-machine prize types; of its callbacks, only
    /// OnLimitPrizeUpdate does anything.
    /// </summary>
    public class SlotMachineData : DataSingleton<SlotMachineData>, LimitPrizeHandler
    {
        public int id;
        /// <summary>
        /// Total draws made so far. It is compared against each CountPrizeInfo.count threshold and
        /// grows by the draw count of each successful lottery reply.
        /// </summary>
        public int count;
        public int countPrizeIdx;
        public long StratTime;
        public long EndTime;
        /// <summary>
        /// Luck progress: grows by addLucky per draw and is capped at maxLucky, both in
        /// SetLuckProgress and when a big prize is claimed.
        /// </summary>
        public int curLuck;
        public int addLucky;
        public int maxLucky;
        /// <summary>
        /// Item id and amount spent per draw; CheckHD compares the bag count of costId with
        /// costCount.
        /// </summary>
        public int costId;
        public int costCount;
        /// <summary>
        /// Groups holds the ordinary prize cells and LuckInfos the big-prize cells; their combined
        /// order gives the wheel positions returned by GetPosByPrize.
        /// </summary>
        List<SlotMachineInfo> Groups = new List<SlotMachineInfo>();
        List<SlotMachineInfo> LuckInfos = new List<SlotMachineInfo>();
        List<string> paramls = new List<string>();
        private List<ItemEntity> GetPrizeLs = new List<ItemEntity>();
        private List<CountPrizeInfo> CountPrizeLs = new List<CountPrizeInfo>();
        private List<SlotMachineRecordInfo> records = new List<SlotMachineRecordInfo>();
        /// <summary>
        /// One claim flag per count prize, indexed by CountPrizeInfo.id; it stays null until the
        /// first SetCurfloor.
        /// </summary>
        private List<bool> prizesSatus;
        public override void Initialize()
        {
            base.Initialize();
            // A daily reset requests the snapshot again, so the counters and red dot follow the
            // server after the reset.
            Singleton<Event.EventModule>.Ins.WatchEvent(EventId.DailyReset_Hero, GetData);
            Singleton<LimitPrizeManager>.Ins.AddHandler(LimitPrizeType.SLOTMACHINE, this);
            Singleton<LimitPrizeManager>.Ins.AddHandler(LimitPrizeType.SLOTMACHINEPRIZE, this);
        }
        public void GetData()
        {
            BaseRequester<SlotMachineRequester>.Ins.GetLotteryInfo();
        }
        public void SetCurfloor(WheelProto proto)
        {
            id = proto.Id;
            count = proto.Count;
            curLuck = proto.Lucky;
            // ToList builds a new list, so GetCountPrizeOk can set and append flags locally.
            prizesSatus = proto.CountPrizeStatus.ToList();
            var recordLs = proto.Records.ToList();
            if (records is null)
            {
                records = new List<SlotMachineRecordInfo>();
            }
            // The history is rebuilt from the server list on each snapshot, which drops any
            // entries AddRecord added locally.
            records.Clear();
            for (int i = 0; i < recordLs.Count; i++)
            {
                SlotMachineRecordInfo tem = new SlotMachineRecordInfo();
                tem.time = recordLs[i].Time;
                tem.ItemIds = recordLs[i].ItemId.ToList();
                tem.Counts = recordLs[i].Count.ToList();
                records.Add(tem);
            }
            // Runs after the fields are set so the red-dot nodes see the current id. The caller
            // stores costId before this call, and the bag-change event in InitHD depends on that.
            InitHD();
        }
        public int Getcost()
        {
            return costId;
        }
        public List<SlotMachineRecordInfo> GetRecords()
        {
            return records;
        }
        public long GetcostNum()
        {
            return costCount;
        }

        public void InitHD()
        {
            // The shared parent node for the plan is created once, under the module's node, before
            // any per-activity child is attached to it.
            if (Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID((int)HDPlanID.SLOTMACHINE)) == null)
            {
                Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((int)ModuleId.SlotMachine), HDManager.GetHDID((int)HDPlanID.SLOTMACHINE));
            }

            //小红点按子活动分
            if (Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID((int)HDPlanID.SLOTMACHINE, id)) == null)
            {
                // A child node keyed by the activity id is made once per id; its state comes from
                // CheckHD and is recomputed whenever one of the registered events fires.
                var hdNode = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((int)HDPlanID.SLOTMACHINE), HDManager.GetHDID((int)HDPlanID.SLOTMACHINE, id), () => CheckHD());
                hdNode.RegisterEvent(EventId.SlotMachine_GetData);
                hdNode.RegisterEvent(EventId.SlotMachine_LottoryOk);
                hdNode.RegisterEvent(EventId.SlotMachine_LottoryPrize);
                hdNode.RegisterEvent(EventId.SlotMachine_LottoryCountPrize);
                // Uses the costId current at creation; because the node is never recreated for the
                // same id, it keeps listening to that item even if a later snapshot changes the
                // cost.
                hdNode.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.BagItemChangeEventKey, costId));
                // Evaluates CheckHD once now so the dot is right before any event arrives.
                hdNode.FreshState();
            }
        }

        public bool IsGetAllPrize()
        {
            return false;
        }

        public bool CheckHD()
        {
            // Nothing is flagged while the TurnTable system is closed, whatever the bag or
            // counters hold.
            if (!Singleton<SystemOpener>.Ins.IsOpened((int)OpenTag.TurnTable, false))
            {
                return false;
            }
            // Holding enough cost items for one more draw is enough to light the dot.
            if (ManagedSingleton<BagData>.Ins.GetBagItemCount(costId) >= costCount)
            {
                return true;
            }

            //次数奖励
            foreach (var countPrize in CountPrizeLs)
            {
                // Example: count 30 and a prize with threshold 20 whose flag is false lights the
                // dot; once it is claimed its flag is true and it no longer does.
                if (!GetStatusByCountprize(countPrize.id) && count >= countPrize.count) return true;
            }

            return false;
        }

        public override void Clean()
        {
            base.Clean();
            Clear();
        }

        public override void Dispose()
        {
            base.Dispose();
        }
        /// <summary>
        /// Empties only the prize tables and parameter strings; the history, claim flags and scalar
        /// fields stay until the next SetCurfloor overwrites them.
        /// </summary>
        public void Clear()
        {
            Groups.Clear();
            LuckInfos.Clear();
            paramls.Clear();
            CountPrizeLs.Clear();
        }
        public void GroupAdd(SlotMachineInfo info)
        {
            Groups.Add(info);
        }
        public void LuckAdd(SlotMachineInfo info)
        {
            LuckInfos.Add(info);
        }
        public int GetPrizeCount(int itemid)
        {
            // Groups is searched before LuckInfos, so an item id present in both returns the
            // ordinary cell's count.
            foreach (var item in Groups)
            {
                if (item.itemId == itemid)
                {
                    return item.count;
                }
            }
            foreach (var item in LuckInfos)
            {
                if (item.itemId == itemid)
                {
                    return item.count;
                }
            }
            return 0;
        }

        public bool IsBigPrize(int itemid)
        {
            // Only LuckInfos is searched, so an id counts as a big prize only if the server listed
            // it in the second table.
            foreach (var item in LuckInfos)
            {
                if (item.itemId == itemid)
                {
                    return true;
                }
            }
            return false;
        }
        public void ParamsAdd(string info)
        {
            paramls.Add(info);
        }
        public void CountsPrizeAdd(CountPrizeInfo info)
        {
            CountPrizeLs.Add(info);
        }

        public List<CountPrizeInfo> GetCountPrizeLs()
        {
            return CountPrizeLs;
        }

        public List<SlotMachineInfo> GetGroupsLs()
        {
            return Groups;
        }
        public List<SlotMachineInfo> GetLuckLs()
        {
            return LuckInfos;
        }

        public void SetFree(List<CommonItemData> prize)
        {
        }

        public bool GetStatusByCountprize(int id)
        {

            // False when no snapshot has arrived or the id is past the end of the flag list, so
            // unknown prizes read as unclaimed.
            return prizesSatus != null && prizesSatus.Count > id && prizesSatus[id];
        }
        public void GetCountPrizeOk(int count)
        {
            // The prize is found by its draw threshold, not by id; only the first prize with that
            // threshold is marked and shown.
            foreach (var item in CountPrizeLs)
            {
                if (item.count == count)
                {
                    if (prizesSatus.Count > item.id)
                    {
                        prizesSatus[item.id] = true;
                    }
                    else
                    {
                        // Pads with false up to the id before setting it. For example, a list of 2
                        // flags and id 4 adds indices 2, 3 and 4, then sets 4 to true.
                        for (int i = prizesSatus.Count; i <= item.id; i++)
                        {
                            prizesSatus.Add(false);
                        }
                        prizesSatus[item.id] = true;
                    }
                    TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, item.Prize);
                    break;
                }
            }

        }
        public void SetLuckProgress(int count)
        {
            // Example: curLuck 50, addLucky 10 and a ten-draw request give 150, which is capped to
            // a maxLucky of 100.
            curLuck += addLucky * count;
            if (curLuck >= maxLucky)
            {
                curLuck = maxLucky;
            }
        }

        public List<string> GetParam()
        {
            return paramls;
        }

        public void InitGroup()
        {
        }

        public int GetCellPrize(int idx)
        {
            return 0;
        }

        public void AddRecord(PrizeProto proto)
        {
            List<CommonItemData> items = CommonUtil.GetPrizeItemData(proto);
            SlotMachineRecordInfo info = new SlotMachineRecordInfo();
            // Stamped with the current server time, since the prize carries no time of its own.
            info.time = Singleton<ServerTime>.Ins.Time;
            List<int> itemids = new List<int>();
            List<int> counts = new List<int>();
            for (int i = 0; i < items.Count; i++)
            {
                itemids.Add(items[i].Id);
                // Amounts are narrowed to int to fit the record's count list.
                counts.Add((int)items[i].GetNum());
            }
            info.ItemIds = itemids;
            info.Counts = counts;

            // The newest entry is always at the end of the list.
            records.Add(info);
            if (records.Count > 50)
            {//本地缓存50条 第一条删除
                records.RemoveAt(0);
            }
        }

        public int GetCountPrizeIdx()
        {
            if (prizesSatus is null)
            {
                return 0;
            }
            // Returns the index of the first claimed flag; 0 comes back both when none is claimed
            // and when flag 0 is the first claimed.
            for (int i = 0; i < prizesSatus.Count; i++)
            {
                if (prizesSatus[i] == true)
                {
                    return i;
                }
            }
            return 0;
        }

        public int GetPosByPrize(PrizeProto prizeProto)
        {
            List<CommonItemData> items = CommonUtil.GetPrizeItemData(prizeProto);
            if (items.Count == 0)
            {
                LogUtil.LogError("幸运抽奖奖励下发错误，数量为零");
                return -1;
            }
            // Only the first item of the prize decides the wheel position.
            var itemid = items[0].Id;
            for (int i = 0; i < Groups.Count; i++)
            {
                if (itemid == Groups[i].itemId)
                {
                    return i;
                }
            }
            for (int i = 0; i < LuckInfos.Count; i++)
            {
                if (itemid == LuckInfos[i].itemId)
                {
                    // Big-prize cells follow the ordinary ones: with 8 ordinary cells, the big
                    // prize at LuckInfos index 1 is position 9.
                    return i + Groups.Count;
                }
            }
            // -1 when the item is in neither table; the caller passes it on with the draw event.
            return -1;
        }

        public void GoNextOK(int id, int groupIdx)
        {

        }

        public void OnLimitPrizeStart(params object[] datas)
        {

        }

        public void OnLimitPrizeEnd(params object[] datas)
        {

        }

        public void OnLimitPrizeUpdate(params object[] datas)
        {
            // Any limit-prize update for this handler reloads the full snapshot from the server.
            GetData();
        }
    }
    /// <summary>
    /// One prize cell: the item id and the amount it pays.
    /// </summary>
    public class SlotMachineInfo
    {
        public int itemId;
        public int count;
        public SlotMachineInfo(int id, int count)
        {
            itemId = id;
            this.count = count;
        }
    }
    public class CountPrizeInfo
    {
        public int id;
        public int count;
        public PrizeProto Prize;
        /// <summary>
        /// The responser passes the entry's position as id and the entry's first int as Count, the
        /// draw total needed to claim.
        /// </summary>
        public CountPrizeInfo(int id, int Count, PrizeProto photo)
        {
            this.id = id;
            count = Count;
            Prize = photo;
        }
    }

    /// <summary>
    /// One history line: the time plus parallel lists, where ItemIds[i] was won in amount
    /// Counts[i].
    /// </summary>
    public class SlotMachineRecordInfo
    {
       public long time;
       public List<int> ItemIds;
       public List<int> Counts;
    }
}
