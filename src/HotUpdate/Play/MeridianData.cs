/*
 * Keeps the client-side state of the meridian beads: a dictionary of MeridianBeadInfo keyed by
 * bead type, the current stage with its stage row, and flags for whether every bead is at the
 * stage's level cap and whether the last stage is reached. UpdateInfo fills and refreshes beads
 * from level rows, and JudgeUpStage derives the cap flags from them. RegisterHD runs once the
 * parent HD node exists and builds HD nodes whose predicates read those beads and flags. Other
 * methods pick which bead to select or upgrade next, and FastUPUP sends queued upgrade requests
 * one per call.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace HotUpdate.Play
{
    public class MeridianData : DataSingleton<MeridianData>
    {
        /// <summary>
        /// Keyed by bead type. Most lookups assume the keys run 1, 2, 3 and so on with no gap.
        /// </summary>
        private Dictionary<int, MeridianBeadInfo> infos;
        /// <summary>
        /// Assigning a stage reloads its MeridianStageDB row and takes MaxLevel from that row.
        /// Beads keep their old IsMaxLevel until UpdateInfo or UpdataInfosStatus re-evaluates them
        /// against the new cap.
        /// </summary>
        public int Stage
        {
            get { return mStage; }
            set
            {
                mStage = value;
                MeridianStageDB = DB.Get<MeridianStageDB>(value);
                MaxLevel = MeridianStageDB.maxLevel;
                if (value < MaxStage)
                {
                    UpStageLayer = UpStageWave = 0;
                }
                else
                {
                    UpStageLayer = UpStageWave = 0;
                }
            }
        }
        private int mStage;
        public MeridianStageDB MeridianStageDB { get; private set; }
        public int MaxLevel { get; private set; }
        /// <summary>
        /// Set in Initialize to the stage row count minus one; for example, 10 rows give 9.
        /// ReachMaxStage and ReachMax compare Stage against it.
        /// </summary>
        public int MaxStage { get; private set; }
        public bool ReachMax { get; private set; }
        public bool ReachMaxLevel { get; private set; }
        public bool ReachMaxStage { get { return Stage >= MaxStage; } }
        public int UpStageLayer { get; private set; }
        public int UpStageWave { get; private set; }
        public bool UpStageSucceed { get; set; }
        /// <summary>
        /// Creates the empty bead dictionary, which UpdateInfo and every reader of infos depend on.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            infos = new Dictionary<int, MeridianBeadInfo>();
            MaxStage = DB.GetCount<MeridianStageDB>() - 1;
        }

        /// <summary>
        /// Resetting registeredHD lets RegisterHD build its nodes again after a later Initialize.
        /// </summary>
        public override void Clean()
        {
            base.Clean();
            infos = null;
            registeredHD = false;
        }

        /// <summary>
        /// Sums the current-level attributes of all beads by attribute key. For example, bead 1
        /// with {1: 100} and bead 2 with {1: 50, 2: 10} give {1: 150, 2: 10}.
        /// </summary>
        public Dictionary<int, BigInt> GetPreInfosAtt()
        {
            Dictionary<int, BigInt> attrs = new Dictionary<int, BigInt>();
            foreach (var item in infos.Values)
            {
                if (item.Level != 0 || item.Db.ATTR_AttributeStruct.Count != 0)
                {
                    foreach (var attr in item.Db.ATTR_AttributeStruct)
                    {
                        if (attrs.ContainsKey(attr.Key))
                        {
                            attrs[attr.Key] += attr.Value;
                        }
                        else
                        {
                            attrs.Add(attr.Key, attr.Value);
                        }
                    }
                }
            }

            return attrs;
        }
        /// <summary>
        /// RegisterHD adds its nodes under the node from GetHDID(19L). If that node does not exist
        /// yet, registration waits for Awaken_HDINIT; otherwise it happens at once.
        /// </summary>
        public void InitedAllInfo()
        {
            if (Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(19L)) == null)
            {
                Singleton<EventModule>.Ins.WatchEvent(EventId.Awaken_HDINIT, RegisterHD, 1);
                return;
            }

            RegisterHD();
        }
        /// <summary>
        /// Re-evaluates IsMaxLevel, NextDb and cost for every bead against the current MaxLevel. It
        /// reads keys 1 to infos.Count, so a gap in the keys throws KeyNotFoundException. When
        /// NextDb is null, ParseCostItem leaves the old cost in place.
        /// </summary>
        public void UpdataInfosStatus()
        {
            for (int i = 0; i < infos.Count; i++)
            {
                infos[(i + 1)].IsMaxLevel = infos[(i + 1)].Level >= MaxLevel;
                infos[i + 1].NextDb = DB.Get<MeridianLevelDB>(DBId.GetId(infos[i + 1].Type, infos[i + 1].Level + 1));
                ParseCostItem(infos[i + 1]);
            }
        }
        /// <summary>
        /// Adds a bead, or moves an existing one to the given level, then sets its level row, max
        /// flag and cost. A capped bead gets no NextDb and a zero count, but its CostItem is still
        /// taken from the first number of its current row's COST_item. That keeps the item id its
        /// HD node listens on, while CanCost stays false.
        /// </summary>
        public void UpdateInfo(int type, int level)
        {
            if (infos.TryGetValue(type, out var info))
            {
                info.Level = level;
                info.Db = DB.Get<MeridianLevelDB>(DBId.GetId(type, level));
            }
            else
            {
                info = new MeridianBeadInfo
                {
                    Type = type,
                    Level = level,
                    Db = DB.Get<MeridianLevelDB>(DBId.GetId(type, level)),
                };
                infos.Add(type, info);
            }

            info.IsMaxLevel = info.Level >= MaxLevel;
            if (info.IsMaxLevel)
            {
                info.NextDb = null;
                info.CostCount = 0;
                var str = info.Db.COST_item.ToIntArr('=');
                info.CostItem = str[0];
            }
            else
            {
                info.NextDb = DB.Get<MeridianLevelDB>(DBId.GetId(info.Type, info.Level + 1));
                ParseCostItem(info);
            }
        }
        /// <summary>
        /// Throws KeyNotFoundException for a type UpdateInfo has not added.
        /// </summary>
        public MeridianBeadInfo GetInfo(int type)
        {
            return infos[type];
        }
        /// <summary>
        /// ReachMaxLevel becomes true only when no bead is below its cap, which includes an empty
        /// dictionary. ReachMax also needs Stage &gt;= MaxStage. Call this after the beads are
        /// updated so the HD predicate sees current flags.
        /// </summary>
        public void JudgeUpStage()
        {
            foreach (var item in infos.Values)
            {
                if (!item.IsMaxLevel)
                {
                    ReachMaxLevel = false;
                    ReachMax = false;
                    return;
                }
            }
            ReachMaxLevel = true;
            ReachMax = Stage >= MaxStage;
        }
        /// <summary>
        /// Always true, so it never blocks the top HD node's predicate.
        /// </summary>
        public bool ReachMainDungeonLayerAndWave()
        {
            return true;
        }
        /// <summary>
        /// Picks the bead to move to after type. A bead that is below its cap and affordable keeps
        /// type. Otherwise the loop walks type+1, type+2 and so on, jumping to 1 at the first
        /// missing key, until it is back at type. An unaffordable bead looks for one that is below
        /// cap and affordable; a capped bead accepts any bead below cap. Example with beads 1 to 8,
        /// where 8 and 1 are capped and 2 is not: 9 is missing, so 1 is tried, then 2 is returned.
        /// If nothing matches, type is returned.
        /// </summary>
        public int MaxGetNextData(int type)
        {
            if (!infos.ContainsKey(type))
            {
                return type;
            }
            if (!infos[type].IsMaxLevel)
            {
                if (infos[type].CostCount > ManagedSingleton<BagData>.Ins.GetBagItemCount(infos[type].CostItem))
                {
                    var temp = type + 1;
                    while (temp != type)
                    {
                        if (!infos.ContainsKey(temp))
                        {
                            temp = 1;
                        }
                        else
                        {
                            if (!infos[temp].IsMaxLevel && infos[temp].CostCount <= ManagedSingleton<BagData>.Ins.GetBagItemCount(infos[temp].CostItem))
                            {
                                return temp;
                            }
                            temp++;
                        }
                    }
                    return type;
                }
                else
                {
                    return type;
                }
            }
            else
            {
                var temp = type + 1;
                while (temp != type)
                {
                    if (!infos.ContainsKey(temp))
                    {
                        temp = 1;
                    }
                    else
                    {
                        if (!infos[temp].IsMaxLevel)
                        {
                            return temp;
                        }
                        temp++;
                    }
                }
                return type;
            }

        }
        /// <summary>
        /// Counting from 1 until a key is missing, returns the first bead that can be upgraded now:
        /// below cap, affordable, and meeting both conditions. Failing that, it returns the first
        /// bead below cap, and failing that, 1.
        /// </summary>
        public int GetInitData()
        {
            var i = 1;
            for (; infos.ContainsKey(i); i++)
            {
                if (!infos[i].IsMaxLevel && infos[i].CanCost && infos[i].GetCondition1Status() && infos[i].GetCondition2Status())
                {
                    return i;
                }
            }
            i = 1;
            for (; infos.ContainsKey(i); i++)
            {
                if (!infos[i].IsMaxLevel)
                {
                    return i;
                }
            }
            return 1;
        }
        private bool registeredHD;
        /// <summary>
        /// Builds the HD tree once. A Meridian_Main node under the node from GetHDID(19L) is true
        /// when the last stage is not reached yet every bead is capped, and the listed events make
        /// it re-evaluate. Under it sit a group node and one node per bead, each true when its bead
        /// is affordable and both conditions hold. Only beads already in infos get a node, and each
        /// node watches the bag event of the CostItem the bead has at that moment.
        /// </summary>
        private void RegisterHD()
        {
            if (registeredHD) return;
            registeredHD = true;

            if (Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(SystemId.Meridian_Main)) == null)
            {
                var allJudgeUPNode = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(19L), HDManager.GetHDID(SystemId.Meridian_Main));
                allJudgeUPNode.SetFunc(() =>
                {
                    return !ReachMax && ReachMaxLevel && ReachMainDungeonLayerAndWave() && GetCondition3();
                });
                allJudgeUPNode.RegisterEvent(EventId.Meridian_InfoGet);
                allJudgeUPNode.RegisterEvent(EventId.Rune_Quality_Upgrade_Ok);
                allJudgeUPNode.RegisterEvent(EventId.Equip_PutOn_OK);
                allJudgeUPNode.RegisterEvent(EventId.Pet_Team_Change);
                allJudgeUPNode.RegisterEvent(EventId.CultivateCompleteOk);
                allJudgeUPNode.RegisterEvent(EventId.View_LevelChange);
            }

            if (Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(SystemId.Meridian_Main, SystemId.Meridian_Main)) == null)
            {
                Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(SystemId.Meridian_Main), HDManager.GetHDID(SystemId.Meridian_Main, SystemId.Meridian_Main));
            }

            // Each iteration's info is captured by its own lambda, so every node tests its own
            // bead.
            foreach (var info in infos.Values)
            {
                var hdkey = HDManager.GetHDID(SystemId.Meridian_Main, (long)info.Type);
                var node = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(SystemId.Meridian_Main, SystemId.Meridian_Main), hdkey, () =>
                {
                    return info.CanCost && info.GetCondition1Status() && info.GetCondition2Status();
                });
                node.RegisterEvent(EventId.Meridian_InfoGet);
                node.RegisterEvent(EventId.Meridian_Upgrade);
                node.RegisterEvent(EventId.Meridian_UpUp);
                node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.BagItemChangeEventKey, info.CostItem));
                node.FreshState();
            }
            Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(SystemId.Meridian_Main)).FreshState();

            // Raised last, after every node exists and has been refreshed.
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Meridian_HDINIT);
        }

        /// <summary>
        /// Splits NextDb.COST_item on '=' into item id and count; for example, 1001=5 gives item
        /// 1001 and count 5. With no NextDb, the old values stay.
        /// </summary>
        private void ParseCostItem(MeridianBeadInfo info)
        {
            if (info.NextDb != null)
            {
                var str = info.NextDb.COST_item.ToIntArr('=');
                info.CostItem = str[0];
                info.CostCount = str[1];
            }
        }

        /// <summary>
        /// Returns the numbers 1 to infos.Count, for example [1, 2, 3] for three beads, whatever
        /// keys the dictionary holds.
        /// </summary>
        public List<int> GetListNum()
        {
            List<int> list = new List<int>();
            for (int i = 1; i <= infos.Count; i++)
            {
                list.Add(i);
            }
            return list;
        }
        /// <summary>
        /// Builds a bead at the previous stage's level cap that is not stored in infos. At stage 0
        /// there is no previous stage, so the result is null.
        /// </summary>
        public MeridianBeadInfo GetLastInfo(int type)
        {
            if (Stage == 0)
            {
                return null;
            }
            var preDB = DB.Get<MeridianStageDB>(Stage - 1);
            MeridianBeadInfo beadInfo = new MeridianBeadInfo
            {
                Type = type,
                Level = preDB.maxLevel,
                Db = DB.Get<MeridianLevelDB>(DBId.GetId(Stage - 1, type, preDB.maxLevel)),
            };
            return beadInfo;
        }
        /// <summary>
        /// Always true, so it never blocks the top HD node's predicate.
        /// </summary>
        public bool GetCondition3()
        {
            return true;
        }
        /// <summary>
        /// The order in which IsCanFastUp tries bead types. Each type from 1 to 8 appears once, so
        /// infos must hold all eight.
        /// </summary>
        private int[] posarr = new int[8] { 1, 2, 5, 3, 6, 7, 4, 8 };
        /// <summary>
        /// Returns the first type, in posarr order, that is below cap, affordable and meeting both
        /// conditions, or 0 if none is. Every bead is checked against the bag count of bead 1's
        /// cost item, and rem stays 0, so each test is itemCount &gt;= CostCount.
        /// </summary>
        public int IsCanFastUp()
        {
            int rem = 0;
            var itemCount = ManagedSingleton<BagData>.Ins.GetBagItemCount(infos[1].CostItem);
            for (int i = 0; i < posarr.Length; i++)
            {
                var type = posarr[i];
                var info = infos[type];
                if (!info.IsMaxLevel && itemCount >= (info.CostCount + rem) && info.GetCondition1Status() && info.GetCondition2Status())
                {
                    return type;
                }
            }
            return 0;
        }
        List<int> FastUp = new List<int> ();
        private MerdianView view;
        /// <summary>
        /// Timer callback that sends one queued upgrade per call, first in first out. When the
        /// queue is empty, it removes itself from Timer and drops the view reference.
        /// </summary>
        public void FastUPUP()
        {
            if(FastUp.Count == 0)
            {
                Timer.Clear(FastUPUP);
                view = null;
                return;
            }
            var type = FastUp.First();
            FastUp.RemoveAt(0);
            if(view!=null)
                view.EquipClick(type);
            BaseRequester<MeridianRequester>.Ins.LevelUpgrade(type);
        }

        /// <summary>
        /// type is 1-based, so type 3 reads beadName[2]. With no stage row, or a type past the
        /// array's end, the result is an empty string.
        /// </summary>
        public string GetMerdianNameBgIdx(int type)
        {
            if (MeridianStageDB != null && MeridianStageDB.beadName.Length >= type)
            {
                return MeridianStageDB.beadName[type - 1];
            }
            else
            {
                return "";
            }
        }
    }
}
