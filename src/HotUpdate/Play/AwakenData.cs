/*
 * Keeps the client-side state of the awaken system: the current stage and one AwakenBeadInfo per
 * bead type. Setting Stage loads that stage's config, its bead level cap and, below the final
 * stage, the main-dungeon layer and wave needed to move on. UpdateInfo then fills or refreshes
 * each bead from level config rows whose ids are built from the current Stage, so Stage has to be
 * set first. JudgeUpStage turns the beads' max-level flags into the ReachMaxLevel and ReachMax
 * flags. RegisterHD, run once through InitedAllInfo, builds red-dot nodes whose conditions read
 * these flags, the dungeon progress and GetCondition3.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AOT;
using HotUpdate.Event;
using DG.Tweening;
using HotUpdate;
using Proto;

namespace HotUpdate.Play
{
    public class AwakenData : DataSingleton<AwakenData>
    {
        /// <summary>
        /// Keyed by bead type. GetInitData, GetListNum and the wrap in MaxGetNextData all treat the
        /// keys as 1, 2, 3 and so on, so GetInitData's scans stop at the first missing key.
        /// </summary>
        private Dictionary<int, AwakenBeadInfo> infos;
        /// <summary>
        /// Makes RegisterHD add its nodes once. Clean resets it together with infos.
        /// </summary>
        private bool registeredHD;
        private int mStage;
        public int Stage
        {
            get { return mStage; }
            // Setting Stage does not recompute existing beads: their Db and NextDb keep the ids
            // built from the stage that was in effect when UpdateInfo last ran for them.
            set
            {
                mStage = value;
                Singleton<SystemOpener>.Ins.Check(SystemOpeningType.Awaken, mStage);

                AwakenStageDB = DB.Get<AwakenStageDB>(value);
                MaxLevel = AwakenStageDB.maxLevel;

                // Below the final stage, the first two integers of the stage dungeon's openLayer
                // become the required layer and wave. For example [5,3] gives layer 5 and wave 3.
                // At MaxStage there is no next stage, so both are 0.
                if (value < MaxStage)
                {
                    AwakenMountainDB datasz=DB.Get<AwakenMountainDB>(AwakenStageDB.dungeonId);
                    int[] szcondition = datasz.openLayer.ToIntArr();
                    UpStageLayer = szcondition[0];
                    UpStageWave = szcondition[1];
                }
                else
                    UpStageLayer = UpStageWave = 0;
            }
        }

        public AwakenStageDB AwakenStageDB { get; private set; }
        public int MaxLevel { get; private set; }
        public int MaxStage { get; private set; }

        /// <summary>
        /// ReachMax and ReachMaxLevel are written only by JudgeUpStage, so they stay stale until it
        /// runs again after an update. ReachMaxStage below is computed on every read.
        /// </summary>
        public bool ReachMax { get; private set; }
        public bool ReachMaxLevel { get; private set; }
        public bool ReachMaxStage { get { return Stage >= MaxStage; } }

        public int UpStageLayer { get; private set; }
        public int UpStageWave { get; private set; }
        public bool UpStageSucceed { get; set; }


        public override void Initialize()
        {
            base.Initialize();
            infos = new Dictionary<int, AwakenBeadInfo>();
            // Stages are numbered from 0, so the last stage is the row count minus one. With 10
            // stage rows, MaxStage is 9.
            MaxStage = DB.GetCount<AwakenStageDB>()-1;
        }

        public override void Clean()
        {
            base.Clean();
            infos = null;
            registeredHD = false;
        }


        /// <summary>
        /// Meant to run after every bead has gone through UpdateInfo, because RegisterHD creates
        /// one child node per bead that exists at that moment, and it never runs again while
        /// registeredHD is set.
        /// </summary>
        public void InitedAllInfo()
        {
            RegisterHD();
        }

        /// <summary>
        /// Updates the bead in place if it exists, so anything holding the same AwakenBeadInfo sees
        /// the new level. Otherwise it adds a new bead. Example: with MaxLevel 10, level 10 marks
        /// the bead maxed and clears its next row and cost, while level 9 loads the level-10 row as
        /// NextDb and reads the cost from it.
        /// </summary>
        public void UpdateInfo(int type, int level)
        {
            AwakenBeadInfo info;
            if (infos.TryGetValue(type, out info))
            {
                info.Level = level;
                info.Db = DB.Get<AwakenLevelDB>(DBId.GetId(Stage, type, level));
            }
            else
            {
                infos.Add(type, info = new AwakenBeadInfo
                {
                    Type = type,
                    Level = level,
                    Db = DB.Get<AwakenLevelDB>(DBId.GetId(Stage, type, level)),
                });
            }

            info.IsMaxLevel = info.Level >= MaxLevel;
            if (info.IsMaxLevel)
            {
                info.NextDb = null;
                info.CostItem = info.CostCount = 0;
                return;
            }

            info.NextDb = DB.Get<AwakenLevelDB>(DBId.GetId(Stage, info.Type, info.Level + 1));
            // If the next row has no COST_item, ParseCostItem changes nothing and the earlier
            // CostItem and CostCount stay.
            ParseCostItem(info);
        }

        /// <summary>
        /// Uses the dictionary indexer, so an unknown type throws KeyNotFoundException instead of
        /// returning null.
        /// </summary>
        public AwakenBeadInfo GetInfo(int type)
        {
            return infos[type];
        }

        /// <summary>
        /// A single bead below its level cap clears both flags. Only when every bead is maxed,
        /// which includes the case of an empty dictionary, does ReachMaxLevel become true, and
        /// ReachMax additionally needs the final stage.
        /// </summary>
        public void JudgeUpStage()
        {
            foreach (AwakenBeadInfo info in infos.Values)
            {
                if (!info.IsMaxLevel)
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
        /// Progress counts only if it is strictly past the required point. With layer 5 and wave 3
        /// required: MaxLayer 6 passes, layer 5 with MaxWave 4 passes, and layer 5 with wave 3
        /// fails.
        /// </summary>
        public bool ReachMainDungeonLayerAndWave()
        {
            return ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxLayer > UpStageLayer || ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxLayer == UpStageLayer && ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxWave > UpStageWave;
        }

        /// <summary>
        /// Chooses which bead type to show. An unknown type is returned as is. A non-maxed bead the
        /// bag can pay for returns itself. Otherwise the search moves forward through the types,
        /// and when it reaches a type that is not a key it wraps to 1. It looks for an affordable
        /// non-maxed bead, or for any non-maxed bead if the starting one is maxed. If nothing fits,
        /// the starting type comes back. Example with types 1 to 4, starting at 3: it checks 4,
        /// wraps at 5 to 1, checks 2, and stops at 3.
        /// </summary>
        public int MaxGetNextData(int type)
        {
            if (!infos.ContainsKey(type))
            {
                return type;
            }
            else
            {
                if (!infos[type].IsMaxLevel)
                {
                    if (infos[type].CostCount > ManagedSingleton<BagData>.Ins.GetBagItemCount(infos[type].CostItem))
                    {
                        int typeNumber = type + 1;
                        while (typeNumber != type)
                        {
                            if (!infos.ContainsKey(typeNumber))
                            {
                                typeNumber = 1;
                            }
                            else
                            {
                                if (!infos[typeNumber].IsMaxLevel && infos[typeNumber].CostCount <= ManagedSingleton<BagData>.Ins.GetBagItemCount(infos[typeNumber].CostItem))
                                {
                                    return typeNumber;
                                }

                                typeNumber += 1;
                            }
                        }

                        return type;
                    }

                    return type;
                }
                else
                {
                    int typeNumber = type + 1;
                    while (typeNumber != type)
                    {
                        if (!infos.ContainsKey(typeNumber))
                        {
                            typeNumber = 1;
                        }
                        else
                        {
                            if (!infos[typeNumber].IsMaxLevel)
                            {
                                return typeNumber;
                            }

                            typeNumber += 1;
                        }
                    }

                    return type;
                }
            }
        }

        /// <summary>
        /// Returns the lowest type that is both below its cap and affordable. Failing that, it
        /// returns the lowest type below its cap. If all beads are maxed, or there is no bead of
        /// type 1, it returns 0.
        /// </summary>
        public int GetInitData()
        {
            int i = 1;
            while (infos.ContainsKey(i))
            {
                if (!infos[i].IsMaxLevel && ManagedSingleton<BagData>.Ins.GetBagItemCount(infos[i].CostItem) >= infos[i].CostCount)
                    return i;
                i += 1;
            }

            i = 1;
            while (infos.ContainsKey(i))
            {
                if (!infos[i].IsMaxLevel)
                    return i;
                i += 1;
            }

            return 0;
        }

        /// <summary>
        /// The parent node for system 19 lights up when all beads are maxed, the stage is not
        /// final, the dungeon progress is reached and GetCondition3 holds. Each bead's child node
        /// lights up while that bead CanCost. The listed events make the nodes re-evaluate.
        /// </summary>
        private void RegisterHD()
        {
            if (registeredHD)
            {
                return;
            }

            registeredHD = true;
            HDNode node_awaken = Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(19), true);
            node_awaken.SetFunc(() => { return !ReachMax && ReachMaxLevel && ReachMainDungeonLayerAndWave()&& GetCondition3(); });
            node_awaken.RegisterEvent(EventId.Awaken_InfoGet);
            node_awaken.RegisterEvent(EventId.Dungenon_Finished);
            node_awaken.RegisterEvent(EventId.Rune_Quality_Upgrade_Ok);
            node_awaken.RegisterEvent(EventId.Equip_PutOn_OK);
            node_awaken.RegisterEvent(EventId.Pet_Team_Change);
            node_awaken.RegisterEvent(EventId.CultivateCompleteOk);
            node_awaken.RegisterEvent(EventId.View_LevelChange);
            node_awaken.RegisterEvent(EventId.MainDungeon_Data_Change);

            foreach (AwakenBeadInfo info in infos.Values)
            {
                // The foreach variable is captured per iteration, so each lambda reads its own
                // bead. UpdateInfo changes that same object in place, so the condition follows
                // later levels.
                HDNode node = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(19), HDManager.GetHDID(19, info.Type), () => { return info.CanCost; });
                node.RegisterEvent(EventId.Awaken_InfoGet);
                node.RegisterEvent(EventId.Awaken_Upgrade);
                // Listens for bag changes of the cost item this bead had when the node was
                // registered.
                node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.BagItemChangeEventKey, info.CostItem));
                node.FreshState();
            }

            node_awaken.FreshState();
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Awaken_HDINIT);
        }

        /// <summary>
        /// The first two integers of COST_item are stored as the cost item id and the count.
        /// </summary>
        private void ParseCostItem(AwakenBeadInfo info)
        {
            if (info.NextDb != null && info.NextDb.COST_item != null)
            {
                int[] temp = info.NextDb.COST_item.ToIntArr();
                info.CostItem = temp[0];
                info.CostCount = temp[1];
            }
        }

        /// <summary>
        /// Returns 1 up to the bead count. For example, four beads give [1,2,3,4]. This is used as
        /// the cell data list in AwakenVictory.
        /// </summary>
        public List<int> GetListNum()
        {
            List<int> theNumbers = new List<int>();
            for (int i = 1; i <= infos.Count; i++)
            {
                theNumbers.Add(i);
            }

            return theNumbers;
        }

        /// <summary>
        /// Builds a new, unstored bead that shows the given type at the previous stage's level cap.
        /// Its cost fields stay 0. At stage 0 there is no previous stage, so it returns null.
        /// </summary>
        public AwakenBeadInfo GetLastInfo(int type)
        {
            if (Stage == 0)
            {
                return null;
            }
            AwakenStageDB lastData = DB.Get<AwakenStageDB>(Stage - 1);
            AwakenBeadInfo info = new AwakenBeadInfo();
            info.Type = type;
            info.Level = lastData.maxLevel;
            info.Db = DB.Get<AwakenLevelDB>(DBId.GetId(Stage - 1, type, lastData.maxLevel));
            return info;
        }

        /// <summary>
        /// Adds up only the first attribute entry of each bead's current row, grouped by attribute
        /// key, and then adds the first attribute of the current stage. Example: two beads with key
        /// 1 at 100 and 50, plus a stage value of 20 for key 1, give {1: 170}.
        /// </summary>
        public Dictionary<int, BigInt> GetPreInfosAtt()
        {
            Dictionary<int, BigInt> resultDictionary = new Dictionary<int, BigInt>();
            foreach (AwakenBeadInfo info in infos.Values)
            {
                if (info.Level == 0 && info.Db.ATTR_AttributeStruct.Count == 0)
                {
                    continue;
                }

                KeyValuePair<int, BigInt> attr = info.Db.ATTR_AttributeStruct.First();
                if (resultDictionary.ContainsKey(attr.Key))
                {
                    resultDictionary[attr.Key] = resultDictionary[attr.Key] + attr.Value;
                }
                else
                {
                    resultDictionary.Add(attr.Key, attr.Value);
                }
            }

            if (AwakenStageDB.ATTR_AttributeStruct == null || AwakenStageDB.ATTR_AttributeStruct.Count == 0)
            {
                return resultDictionary;
            }

            KeyValuePair<int, BigInt> stageAttr = AwakenStageDB.ATTR_AttributeStruct.First();
            if (resultDictionary.ContainsKey(stageAttr.Key))
            {
                resultDictionary[stageAttr.Key] = resultDictionary[stageAttr.Key] + stageAttr.Value;
            }
            else
            {
                resultDictionary.Add(stageAttr.Key, stageAttr.Value);
            }

            return resultDictionary;
        }

        /// <summary>
        /// Shows the current stage's first attribute value and, next to it, the next stage's value,
        /// or "Max" at MaxStage. The attribute name comes from the next stage when one exists,
        /// otherwise from the current stage. It stays null if neither supplies one.
        /// </summary>
        public string GetAttDes()
        {
            string firstAttrValue = "0";
            string nextAttrValue = "0";
            string attrName = null;

            if (AwakenStageDB.ATTR_AttributeStruct!=null&&AwakenStageDB.ATTR_AttributeStruct.Count!=0)
            {
                firstAttrValue =AttrUtils.GetAttrValueStr(AwakenStageDB.ATTR_AttributeStruct.First().Key, AwakenStageDB.ATTR_AttributeStruct.First().Value);
                attrName = AttrUtils.GetAttrNameByConfig(AwakenStageDB.ATTR_AttributeStruct.Keys.First());
            }
            else
                firstAttrValue = "0";
            if (Stage == MaxStage)
            {
                nextAttrValue = "Max";
            }
            else
            {
                AwakenStageDB nextAwakenStageDB = DB.Get<AwakenStageDB>(Stage + 1);
                nextAttrValue = AttrUtils.GetAttrValueStr(nextAwakenStageDB.ATTR_AttributeStruct.First().Key, nextAwakenStageDB.ATTR_AttributeStruct.First().Value);
                attrName = AttrUtils.GetAttrNameByConfig(nextAwakenStageDB.ATTR_AttributeStruct.Keys.First());

            }

            return Singleton<Lang>.Ins.Get("{0}效果：{1}{2}(+{3})", Singleton<Lang>.Ins.DBGet(AwakenStageDB.titleColorName), attrName, firstAttrValue, nextAttrValue);
        }

        /// <summary>
        /// Checks the extra requirement from the current stage's dungeon config, chosen by
        /// targettype. Unknown types pass. Case 2 needs a layer strictly above targetCount. Case 4
        /// adds one to the rune layer, so with targetCount 10 a rune layer of 9 already passes.
        /// </summary>
        public bool GetCondition3()
        {
            AwakenMountainDB data=DB.Get<AwakenMountainDB>(AwakenStageDB.dungeonId);
            switch (data.targettype)
            {
                case 1:
                    return data.targetCount <= GlobalModule.SelfData.level;
                case 2:
                    IDungeonInfo info = ManagedSingleton<DungeonData>.Ins.GetDungeonInfo(data.targetID);
                    return info != null && info.Layer > data.targetCount;
                case 3:
                    return data.targetCount <= ManagedSingleton<CultivateData>.Ins.GetAllLevel();
                case 4:
                    return ManagedSingleton<RuneData>.Ins.Layer+1 >= data.targetCount;
                case 5:
                    return ManagedSingleton<EquipData>.Ins.IsConditionOk(data.targetID,data.targetCount,data.extraArg);
                case 6:
                    return ManagedSingleton<PetAbsData>.Ins.IsPutUpOk(data.targetID, data.targetCount);
                case 7:
                    return ManagedSingleton<AwakenEquipData>.Ins.IsConditionOk(data.targetID, data.targetCount,data.extraArg);
                default:
                    return true;
            }
        }

        /// <summary>
        /// Wraps every AwakenTabDB row, in the order the dictionary enumerates them.
        /// </summary>
        public List<AwakenTabInfo> GetTab()
        {
            List<AwakenTabInfo> infoList = new List<AwakenTabInfo>();
            Dictionary<int, AwakenTabDB> listData=DB.GetAll<AwakenTabDB>();
            foreach (var tabDB in listData)
            {
                var data = new AwakenTabInfo();
                data.id = tabDB.Value.id;
                data.db=tabDB.Value;
                infoList.Add(data);
                
            }
            
            return infoList;
        }
    }
    
    
    
    
    /// <summary>
    /// Holds the state of one bead type: Db is the row for its current level, NextDb the row for
    /// the next level (null at the cap), and CostItem and CostCount are the price of that next
    /// level.
    /// </summary>
    public class AwakenBeadInfo
    {
        public int Type { get; set; }
        public AwakenLevelDB Db { get; set; }
        public AwakenLevelDB NextDb { get; set; }
        public int CostItem { get; set; }
        public int CostCount { get; set; }
        /// <summary>
        /// Reads the bag on every access. It is false at the cap. Otherwise an exact match is
        /// enough: with a cost of 5 and 5 items in the bag, it returns true.
        /// </summary>
        public bool CanCost { get { return !IsMaxLevel && !(ManagedSingleton<BagData>.Ins.GetBagItemCount(CostItem) < CostCount); } }
        public int Level;
        public bool IsMaxLevel { get; set; }
    }

    public class AwakenTabInfo    {
        public int id;
        public AwakenTabDB db;
    }
    
    }
