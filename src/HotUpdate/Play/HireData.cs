/*
 * Keeps the client copy of every hire cell, one HireInfo per HireCellDB row, together with the
 * player's hire Level, Exp and TreasureExp, and keeps HDManager nodes under id 54 in step with
 * that state. HireResponser feeds server replies into the Set and Hire methods, which overwrite
 * cell fields with server values. HireInfo then extrapolates stored rewards from prizeTime and
 * server time, up to per-cell caps. Node check functions read this state, a looping timer switches
 * on the nodes of full cells, and a one-shot timer switches on node (54,0,5) after each prize
 * claim.
 */
using System.Collections.Generic;
using System.Linq;
using AOT;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class HireData : DataSingleton<HireData>
    {
        /// <summary>
        /// Keyed by cell id; filled once in InitHireData and emptied only by Clean.
        /// </summary>
        private readonly Dictionary<int, HireInfo> hireInfoDict = new();
        /// <summary>
        /// Maps each cell id to the actor hired there, or 0 when there is none; CheckHD searches
        /// its values to skip actors already hired in any cell.
        /// </summary>
        public Dictionary<int, int> hireActorIdDict = new();

        public int Level { get; set; }
        public int MaxLevel { get; set; }
        public int Exp { get; set; }
        public int TreasureExp { get; set; }

        public override void Initialize()
        {
            base.Initialize();
            // InitHD runs first, attaching node 54 under node 9 and adding the fixed child nodes,
            // before InitHireData hangs one node per cell beneath 54.
            InitHD();
            InitHireData();

            // Every 3 timer units, UpdateData switches on the node of each cell whose rewards are
            // full.
            Timer.Loop(3, UpdateData);

            // Starts the first one-shot delay for SetOpenRed5.
            AddListend();
        }

        public override void Clean()
        {
            hireInfoDict.Clear();
            hireActorIdDict.Clear();
            base.Clean();
        }

        public override void Dispose()
        {
            // Stops the looping refresh and any pending one-shot delay that AddListend started.
            Timer.Clear(UpdateData);

            Timer.Clear(SetOpenRed5);

            base.Dispose();
        }

        private void InitHireData()
        {
            foreach (var kv in DB.GetAll<HireCellDB>())
            {
                HireInfo temp = new HireInfo(kv.Key, kv.Value);
                hireInfoDict.Add(kv.Key, temp);
                // Every cell starts with actor id 0, so later indexer writes and ContainsValue
                // checks always find an entry for each configured cell.
                hireActorIdDict.Add(kv.Key, 0);
                RegisterHD(temp);
            }

            // MaxLevel is the level field of the last entry that GetAll returns; Last throws if
            // the level table is empty.
            MaxLevel = DB.GetAll<HireLevelDB>().Last().Value.level;
        }

        /// <summary>
        /// 设置派遣信息
        /// </summary>
        /// <param name="id"></param>
        /// <param name="level"></param>
        /// <param name="prizeTime"></param>
        /// <param name="isHired"></param>
        /// <param name="actorId"></param>
        /// <param name="ownedExp"></param>
        /// <param name="ownedTreasureExp"></param>
        /// <param name="ownedEnergy"></param>
        public void SetHireInfo(int id, int level, long prizeTime, bool isHired, int actorId, int ownedExp,
            int ownedTreasureExp, long ownedEnergy)
        {
            // Ids with no configured cell are ignored. The full info reply calls this once for
            // each cell record.
            if (hireInfoDict.TryGetValue(id, out var info))
            {
                info.level = level;
                info.prizeTime = prizeTime;
                info.isHired = isHired;
                // When the cell is not hired, actorId and its hireActorIdDict entry keep whatever
                // values they held before.
                if (isHired)
                {
                    info.actorId = actorId;
                    hireActorIdDict[id] = actorId;
                }

                info.ownedExp = ownedExp;
                info.ownedEnergy = ownedEnergy;
                info.ownedTreasureExp = ownedTreasureExp;
            }
        }

        /// <summary>
        /// 派遣回包
        /// </summary>
        /// <param name="id"></param>
        /// <param name="actorId"></param>
        /// <param name="prizeTime"></param>
        /// <param name="ownedExp"></param>
        /// <param name="ownedTreasureExp"></param>
        /// <param name="ownedEnergy"></param>
        public void HireSetActor(int id, int actorId, long prizeTime, int ownedExp,
            int ownedTreasureExp, long ownedEnergy)
        {
            if (hireInfoDict.TryGetValue(id, out var info))
            {
                // The actor is recorded both on the cell and in hireActorIdDict, so CheckHD stops
                // offering that actor for other cells.
                info.isHired = true;
                info.actorId = actorId;

                hireActorIdDict[id] = actorId;
                info.prizeTime = prizeTime;
                info.ownedExp = ownedExp;
                info.ownedTreasureExp = ownedTreasureExp;
                info.ownedEnergy = ownedEnergy;
            }
        }

        /// <summary>
        /// 取消派遣回包
        /// </summary>
        /// <param name="id"></param>
        /// <param name="prizeTime"></param>
        /// <param name="ownedExp"></param>
        /// <param name="ownedTreasureExp"></param>
        /// <param name="ownedEnergy"></param>
        public void HireCancel(int id, long prizeTime, int ownedExp,
            int ownedTreasureExp, long ownedEnergy)
        {
            if (hireInfoDict.TryGetValue(id, out var info))
            {
                info.isHired = false;

                // Setting the entry to 0 frees the actor for CheckHD's availability search.
                hireActorIdDict[id] = 0;
                info.actorId = 0;
                info.prizeTime = prizeTime;
                info.ownedExp = ownedExp;
                info.ownedTreasureExp = ownedTreasureExp;
                info.ownedEnergy = ownedEnergy;
            }
        }

        /// <summary>
        /// 升级回包
        /// </summary>
        /// <param name="id"></param>
        /// <param name="level"></param>
        /// <param name="prizeTime"></param>
        /// <param name="ownedExp"></param>
        /// <param name="ownedTreasureExp"></param>
        /// <param name="ownedEnergy"></param>
        public void HireUpgrade(int id, int level, long prizeTime, int ownedExp,
            int ownedTreasureExp, long ownedEnergy)
        {
            if (hireInfoDict.TryGetValue(id, out var info))
            {
                info.level = level;
                info.prizeTime = prizeTime;
                info.ownedExp = ownedExp;
                info.ownedTreasureExp = ownedTreasureExp;
                info.ownedEnergy = ownedEnergy;
            }
        }

        /// <summary>
        /// 领取所有奖励回包
        /// </summary>
        /// <param name="level"></param>
        /// <param name="exp"></param>
        /// <param name="treasureExp"></param>
        public void HirePrizeAllGet(int level, int exp, int treasureExp)
        {
            // Exp and TreasureExp are taken as absolute server totals, and every cell's stored
            // rewards drop to 0; the caller sets prize times separately.
            Exp = exp;
            TreasureExp = treasureExp;
            foreach (var kv in hireInfoDict)
            {
                kv.Value.OwnedReset();
            }

            // Level only rises or stays the same: a reply with a lower level leaves Level
            // unchanged, while an equal level still reruns CheckHireOpen and raises
            // Hire_Level_Change_Ok.
            if (Level <= level)
            {
                Level = level;
                CheckHireOpen();
            }

            // Switches node (54,0,5) off and restarts the one-shot delay, so the node lights again
            // only after a full delay counted from this claim.
            ClearTimer();
            AddListend();
        }

        /// <summary>
        /// 领取某个奖励回包
        /// </summary>
        /// <param name="id"></param>
        /// <param name="level"></param>
        /// <param name="exp"></param>
        /// <param name="treasureExp"></param>
        public void HirePrizeGet(int id, int level, int exp, int treasureExp)
        {
            // Works like HirePrizeAllGet, but only the claimed cell's stored rewards are zeroed;
            // an unknown id still updates the totals and restarts the timer.
            Exp = exp;
            TreasureExp = treasureExp;
            if (Level <= level)
            {
                Level = level;
                CheckHireOpen();
            }

            if (hireInfoDict.TryGetValue(id, out var info))
            {
                info.OwnedReset();
            }

            ClearTimer();
            AddListend();
        }

        //获取某个派遣点信息
        public HireInfo GetHireInfo(int id)
        {
            if (hireInfoDict.TryGetValue(id, out var info))
            {
                return info;
            }

            // Returns null for an id with no configured cell.
            return null;
        }

        //设置某个派遣点奖励领取时间
        public void SetHirePrizeTime(int id, long prizeTime)
        {
            if (hireInfoDict.TryGetValue(id, out var hi))
            {
                hi.prizeTime = prizeTime;
            }
        }

        public void HireTreasureExpReset()
        {
            // Keeps only the remainder above the current level's cost; for example, TreasureExp
            // 250 with expCost 100 becomes 50. expCost must be non-zero, or the integer modulo
            // throws.
            int expCost = DB.Get<HireLevelDB>(Level).expCost;
            TreasureExp %= expCost;
        }

        public List<HireInfo> GetAllHireInfo()
        {
            return hireInfoDict.Values.ToList();
        }

        /// <summary>
        /// Counts the cells whose HasPrize is true, so cells that are not open never count.
        /// </summary>
        public int GetHasPrizeCount()
        {
            int temp = 0;
            foreach (var item in hireInfoDict.Values.ToList())
            {
                if (item.HasPrize)
                    temp++;
            }

            return temp;
        }

        private void ClearTimer()
        {
            // Cancels any pending SetOpenRed5 and switches node (54,0,5) off; if the node is
            // missing, only the cancel happens.
            Timer.Clear(SetOpenRed5);
            var hdnode = Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(54, 0, 5));
            if (hdnode == null)
                return;
            hdnode.SetState(false);
        }

        private void AddListend()
        {
            // Schedules SetOpenRed5 to run once after 1200 timer units.
            Timer.Once(1200, SetOpenRed5);
        }

        private void SetOpenRed5()
        {
            var hdnode = Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(54, 0, 5));
            if (hdnode == null)
                return;
            hdnode.SetState(true);
        }

        private void InitHD()
        {
            Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(9), HDManager.GetHDID(54));

            // Node (54,0,5) is added with no check function and starts off; only SetOpenRed5 and
            // ClearTimer change its state.
            var startNode = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(54),
                HDManager.GetHDID(54, 0, 5), null);

            startNode.SetState(false);

            // Node (54,0,0,0) uses the parameterless CheckHD, which compares treasure exp with the
            // level cost, and is tied to the treasure and prize events.
            var rootNode = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(54),
                HDManager.GetHDID(54, 0, 0, 0), CheckHD);
            rootNode.RegisterEvent(EventId.Hire_Treasure_Open_Ok);
            rootNode.RegisterEvent(EventId.Hire_Info_Get_Ok);
            rootNode.RegisterEvent(EventId.Hire_Prize_All_Get_Ok);
            rootNode.RegisterEvent(EventId.Hire_Prize_Get_Ok);

            // Node (54,0,0,1) is fetched with the true flag rather than added, then given
            // CheckGetAllHD, so its state reflects whether any cell has a claimable prize.
            var childNode = Singleton<HDManager>.Ins.GetHDNode(
                HDManager.GetHDID(54, 0, 0, 1), true);
            childNode.SetFunc(CheckGetAllHD);
            childNode.RegisterEvent(EventId.Hire_Info_Get_Ok);
            childNode.RegisterEvent(EventId.Hire_Prize_Time_Put);
            childNode.RegisterEvent(EventId.Hire_Prize_Get_Ok);
            childNode.RegisterEvent(EventId.Hire_Prize_All_Get_Ok);
        }

        private void RegisterHD(HireInfo hireInfo)
        {
            // Each cell's node gets its own closure over this HireInfo. Besides the shared hire
            // events, the node registers the per-cell dynamic prize, actor and cancel events keyed
            // by the cell id.
            var tempinfo = hireInfo;
            var rootNode = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(54),
                HDManager.GetHDID(54, hireInfo.id),
                () => { return CheckHD(tempinfo); });
            rootNode.RegisterEvent(EventId.Hire_Info_Get_Ok);
            rootNode.RegisterEvent(EventId.Hire_Prize_All_Get_Ok);
            rootNode.RegisterEvent(EventId.Hire_Prize_Get_Ok);
            rootNode.RegisterEvent(EventId.Actor_Active_Broadcast);
            rootNode.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.HirePrizeEventKey, hireInfo.id));
            rootNode.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.HireActorEventKey, hireInfo.id));
            rootNode.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.HireCancelEventKey, hireInfo.id));
        }

        private bool CheckHD(HireInfo hireInfo)
        {
            // Returns false while system 54 is closed or Level is below the cell's hireLevel. A
            // hired cell returns true only when all three stored rewards are at their caps. An
            // unhired cell returns true when an actor of the cell's raceLimit exists that has a
            // non-null proto, a matching wuxing, and no hire in any cell.
            if (!Singleton<SystemOpener>.Ins.IsOpened(54)) return false;
            if (Level < hireInfo.db.hireLevel) return false;

            if (hireInfo.isHired)
            {
                return hireInfo.IsFull;
            }

            var actors = ManagedSingleton<ActorData>.Ins.GetActorsByRace(hireInfo.db.raceLimit);

            for (int i = actors.Count - 1; i >= 0; i--)
            {
                if (actors[i].proto != null && actors[i].db.wuxing == hireInfo.db.wuxingLimit &&
                    !hireActorIdDict.ContainsValue(actors[i].db.id))
                {
                    return true;
                }
            }

            return false;
        }

        public void UpdateData()
        {
            // Only ever sets node states to true; this loop never switches a node off.
            foreach (var info in hireInfoDict.Values)
            {
                if (info.IsFull)
                {
                    Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(54, info.id))
                        .SetState(true);
                }
            }
        }

        private bool CheckHD()
        {
            if (!Singleton<SystemOpener>.Ins.IsOpened(54)) return false;
            // Returns true only when TreasureExp is strictly greater than the current level's
            // expCost; for example, 100 against a cost of 100 gives false.
            int expCost = DB.Get<HireLevelDB>(Level).expCost;
            if (TreasureExp > expCost) return true;
            return false;
        }

        private bool CheckGetAllHD()
        {
            if (!Singleton<SystemOpener>.Ins.IsOpened(54)) return false;
            return GetHasPrizeCount() > 0;
        }

        public void CheckHireOpen()
        {
            foreach (var item in hireInfoDict.Values)
            {
                // Opens every closed cell whose hireLevel is at or below Level; cells that are
                // already open are never closed again. The level-change event fires even when no
                // cell opened.
                if (!item.isOpen && item.db.hireLevel <= Level)
                {
                    item.isOpen = true;
                }
            }

            Singleton<EventModule>.Ins.TriggerEvent(EventId.Hire_Level_Change_Ok);
        }
    }

    /// <summary>
    /// Per-cell state: fields set from server replies, plus properties that derive current rewards
    /// and caps from db and the cell level.
    /// </summary>
    public class HireInfo
    {
        public int id;
        public int level;
        public bool isHired;
        public int actorId;
        public long prizeTime;
        public HireCellDB db;
        public bool isOpen;
        public long ownedEnergy;
        public int ownedExp;
        public int ownedTreasureExp;

        /// <summary>
        /// Energy gained per interval. It is zero when no actor is hired; otherwise it is the
        /// level-scaled base rate times the HireOutputDB rate for the actor's quality. For example,
        /// initEnergy 100, energy 20 and level 3 give 140; with outputDB.energy 15000 the result is
        /// 140*15000/10000 = 210.
        /// </summary>
        public int AddEnergy
        {
            get
            {
                if (actorId == 0)
                    return 0;
                var outputDB = DB.Get<HireOutputDB>(DB.Get<ActorDB>(actorId).quality);
                // outputDB.energy is a rate in units of 1/10000; it is multiplied in before the
                // division so only the final result is truncated.
                return (int)((long)(db.initEnergy + db.energy * (level - 1)) * outputDB.energy / 10000);
            }
        }

        public int AddHireExp => db.hireExp;
        public int AddTreasureExp => db.treasureExp;

        /// <summary>
        /// The cap grows linearly with level: initEnergyMax at level 1, plus energyMax for each
        /// further level.
        /// </summary>
        public int EnergyMax => db.initEnergyMax + db.energyMax * (level - 1);
        public int HireExpMax => db.hireExpMax;
        public int TreasureExpMax => db.treasureExpMax;

        /// <summary>
        /// Stored energy plus AddEnergy for each whole db.interval elapsed since prizeTime, capped
        /// at EnergyMax; with prizeTime 0 or no hire, the stored value is returned unchanged. For
        /// example, a time difference of 125000 scales by 0.001 to 125, and with interval 60 that
        /// gives 2 intervals.
        /// </summary>
        public long OwnedEnergy
        {
            get
            {
                if (prizeTime == 0 || !isHired)
                    return ownedEnergy;

                var time = (int)((Singleton<ServerTime>.Ins.Time - prizeTime) * 0.001f) / db.interval;
                long temp = ownedEnergy + time * AddEnergy;
                if (temp > EnergyMax)
                {
                    return EnergyMax;
                }

                return temp;
            }
        }

        /// <summary>
        /// Uses the same extrapolation as OwnedEnergy, with AddHireExp as the rate and HireExpMax
        /// as the cap.
        /// </summary>
        public int OwnedExp
        {
            get
            {
                if (prizeTime == 0 || !isHired)
                    return ownedExp;

                var time = (int)((Singleton<ServerTime>.Ins.Time - prizeTime) * 0.001f) / db.interval;
                int temp = ownedExp + time * AddHireExp;
                if (temp > HireExpMax)
                {
                    return HireExpMax;
                }

                return temp;
            }
        }

        /// <summary>
        /// Uses the same extrapolation as OwnedEnergy, with AddTreasureExp as the rate and
        /// TreasureExpMax as the cap.
        /// </summary>
        public int OwnedTreasureExp
        {
            get
            {
                if (prizeTime == 0 || !isHired)
                    return ownedTreasureExp;

                var time = (int)((Singleton<ServerTime>.Ins.Time - prizeTime) * 0.001f) / db.interval;
                int temp = ownedTreasureExp + time * AddTreasureExp;
                if (temp > TreasureExpMax)
                {
                    return TreasureExpMax;
                }

                return temp;
            }
        }

        /// <summary>
        /// The cost comes from the HireCostDB row for the next level, level + 1.
        /// </summary>
        public int Cost => DB.Get<HireCostDB>(level + 1).count;

        /// <summary>
        /// True only when all three owned amounts have reached their caps.
        /// </summary>
        public bool IsFull
        {
            get
            {
                if (OwnedEnergy < EnergyMax)
                    return false;
                if (OwnedExp < HireExpMax)
                    return false;

                if (OwnedTreasureExp < TreasureExpMax)
                    return false;
                return true;
            }
        }

        public bool HasPrize
        {
            get
            {
                // A cell that is not open never reports a prize, whatever amounts it holds.
                if (!isOpen) return false;
                if (OwnedEnergy > 0) return true;
                if (OwnedExp > 0) return true;
                if (OwnedTreasureExp > 0) return true;
                return false;
            }
        }

        public HireInfo(int id, HireCellDB db)
        {
            this.id = id;
            this.db = db;
            // Only cells with hireLevel 1 start open; HireData.CheckHireOpen opens the others.
            if (db.hireLevel == 1)
                isOpen = true;
        }

        /// <summary>
        /// Clears only the stored amounts; prizeTime is untouched, so extrapolation keeps counting
        /// from the old prize time until a new one is set.
        /// </summary>
        public void OwnedReset()
        {
            ownedEnergy = 0;
            ownedExp = 0;
            ownedTreasureExp = 0;
        }
    }
}
