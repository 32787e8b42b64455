/*
 * Keeps the client's pet state: one PetInfo per PetDB entry, a per-level skill id table, three
 * fixed-size teams and, for each team, the smallest pet id placed in it. Initialize must run
 * before anything else, because it builds every table, parses the cell-opening conditions and
 * registers the HD nodes, either at once or when the pet system opens. The server handlers then
 * write into this state through SetLevel, HandleUpgrade, SetTeamInfo, RemoveTeamInfo and
 * SetRecord. Those calls raise the events that the HD node predicates are registered on. Clean
 * drops the pet, team and list tables, and after that GetPetInfo and GetSkill fall back to reading
 * the config directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AOT;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class PetAbsData : DataSingleton<PetAbsData>
    {
        public PetAbsData() { } 

        #region 本地数据表

        /// <summary>
        /// Keyed by the key of the PetDB dictionary, and it holds the same PetInfo instances as
        /// lstPetInfo, so a level or team change made through one is seen through the other.
        /// </summary>
        private Dictionary<int, PetInfo> dicPetInfo;                                  //存储所有的静态宠物配置表
        /// <summary>
        /// For each team this holds the smallest DB.id among its members, or int.MaxValue when the
        /// team is empty; it compares ids only.
        /// </summary>
        private Dictionary<int, int> dicWeakestInTeam;                       // 战斗队伍上最弱的战力体
        /// <summary>
        /// For each team, an array indexed by team cell, where null marks an empty cell.
        /// </summary>
        private Dictionary<int, PetInfo[]> dicTeamInfo;

        // 宠物技能
        private Dictionary<int, int[]> dicSkillInfo; // <宠物id, 各个等级的技能id>
        /// <summary>
        /// After Initialize this is sorted by quality and then by id, both ascending.
        /// </summary>
        private List<PetInfo> lstPetInfo;
        public const int TEAM_NUM = 3;                                      //队伍数量
        public const int TEAM_CELL_NUM = 3;                       //队伍里可站的宠物数量

        /// <summary>
        /// Passed to HDManager.GetHDID to get the node that the pet entry node hangs under.
        /// </summary>
        private const long PET_ENTRY_PARENT_HD = 11;              //宠物入口节点的父节点

        // 开启技能格子的 宠物id和等级
        private List<int[]> cellOpenPass;               //开启技能格子的 宠物id和等级

        #endregion

        #region public method

        public override void Initialize()
        {
            base.Initialize();
            dicPetInfo = new Dictionary<int, PetInfo>();
            lstPetInfo = new List<PetInfo>();
            dicTeamInfo = new Dictionary<int, PetInfo[]>();

            dicSkillInfo = new Dictionary<int, int[]>();
            dicWeakestInTeam = new Dictionary<int, int>();
            for (int i = 0; i < TEAM_NUM; i++)
            {
                // Every team starts with three empty cells and int.MaxValue as its smallest id, so
                // the first pet placed always replaces the sentinel in SetTeamInfo.
                dicTeamInfo.Add(i, new PetInfo[3]);
                dicWeakestInTeam.Add(i, int.MaxValue);
            }

            Dictionary<int, PetDB> all = DB.GetAll<PetDB>();
            foreach (KeyValuePair<int, PetDB> item in all)
            {
                PetInfo petInfo = new PetInfo(item.Value);
                dicPetInfo.Add(item.Key, petInfo);

                lstPetInfo.Add(petInfo);
                // The array has one slot per level up to maxLevel, at index level-1; a level with
                // no PetSkillDB row keeps 0.
                dicSkillInfo.Add(item.Key, new int[petInfo.DB.maxLevel]);
            }

            var techList = DB.GetAll<PetSkillDB>();
            foreach (KeyValuePair<int, PetSkillDB> item in techList)
            {
                // If a PetSkillDB row's petID has no PetDB entry this throws KeyNotFoundException,
                // and a level above maxLevel or below 1 throws IndexOutOfRangeException.
                dicSkillInfo[item.Value.petID][item.Value.level - 1] = item.Key;
            }
            
            // For example, quality 2 with id 5 sorts before quality 3 with id 1, and two pets of
            // quality 2 with ids 7 and 4 come out as 4, 7.
            lstPetInfo.Sort((p1, p2) =>
            {
                if (p1.DB.quality != p2.DB.quality)
                {
                    return p1.DB.quality - p2.DB.quality;
                }
                else
                {
                    return p1.DB.id - p2.DB.id;
                }
            });

            cellOpenPass = new List<int[]>();
            // The condition string is "layer=wave" pairs joined by "_"; for example "3=5_10=0"
            // parses to {3,5} and {10,0}, and entry i is the condition for team cell i. A piece
            // without "=" throws at pp[1].
            string[] cells = RoleUtils.SundryDb.petCellCondition.Split("_");
            for (int i = 0; i < cells.Length; ++i)
            {
                int[] item = new int[2];
                string[] pp = cells[i].Split("=");
                item[0] = pp[0].ToInt();
                item[1] = pp[1].ToInt();
                cellOpenPass.Add(item);
            }

            // If the pet system is already open, the nodes are registered now; otherwise
            // OnSystemOpen waits for the open event.
            if (Singleton<SystemOpener>.Ins.IsOpened((int)SystemId.Pet, false))
            {
                RegisterHD();
            }
            else
            {
                Singleton<EventModule>.Ins.WatchEvent(EventId.System_Function_Open, OnSystemOpen, 1);
            }
        }

        /// <summary>
        /// Returns the HD id of child i under the pet system node, the same id scheme RegisterHD
        /// uses for child 0, child 1 and each pet id.
        /// </summary>
        public long GetSystemId(long i)
        {
            return HDManager.GetHDID((long)SystemId.Pet, i);
        }
        
        void OnSystemOpen(object data)
        {
            // The event data is unboxed as int, and events for other systems are ignored.
            if ((int)data == (int)SystemId.Pet)
            {
                RegisterHD();
            }
        }

        private void RegisterHD()
        {
    
            // 宠物入口节点
            Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(PET_ENTRY_PARENT_HD), HDManager.GetHDID((long)SystemId.Pet));

            // Child 0 is true while any pet can upgrade or compose; its predicate is re-checked on
            // the bag, get-all, activation and level events registered below.
            HDNode record = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((long)SystemId.Pet), HDManager.GetHDID((long)SystemId.Pet, 0), () =>
            {
                return lstPetInfo.Find(i => i.CanUpgrade || i.CanCompose) != null;
            });
            record.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.BagItemTypeChangeEventKey, (int)ItemType.PetItem));
            record.RegisterEvent(EventId.Pet_GetAll_Ok);
            record.RegisterEvent(EventId.Pet_Active);
            record.RegisterEvent(EventId.Pet_Level_Update);

            // 宠物队伍部署节点
            HDNode team = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((long)SystemId.Pet), HDManager.GetHDID((long)SystemId.Pet, 1), () =>
            {
                // Only team 0 is checked: the predicate is true when some empty cell is open by
                // dungeon progress and some active pet is not yet on a team.
                bool hasSpace = false;
                for (int i = 0; i < dicTeamInfo[0].Length; ++i)
                {
                    if (dicTeamInfo[0][i] == null)
                    {
                        if (CellIsOpen(i))
                        {
                            hasSpace = true;
                            break;
                        }
                    }
                }

                return hasSpace && lstPetInfo.Find(i => i.IsActive && !i.IsPutOn) != null;
            });
            team.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.BagItemTypeChangeEventKey, (int)ItemType.PetItem));
            team.RegisterEvent(EventId.Pet_GetAll_Ok);
            team.RegisterEvent(EventId.Pet_Active);
            team.RegisterEvent(EventId.Pet_Team_Change);
            // Registered because CellIsOpen depends on main dungeon progress, so an empty cell can
            // open without any pet change.
            team.RegisterEvent(EventId.MainDungeon_Data_Change);

            // Each pet then gets its own child node, whose HD id is derived from the pet's DB id.
            foreach(var petInfo in lstPetInfo)
            {
                RegisterHD(petInfo);
            }
        }

        /// <summary>
        /// A cell opens only once the best main dungeon progress is strictly past its condition.
        /// With condition {3,5}: layer 4 is open, layer 3 wave 6 is open, layer 3 wave 5 is closed,
        /// and layer 2 is closed. A cell index beyond the parsed list throws.
        /// </summary>
        public bool CellIsOpen(int cell, bool hasTip = false)
        {
            int[] condition = cellOpenPass[cell];
            int mainLevel = ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxLayer;
            int mainWave = ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxWave;

            bool isOpen = false;
            if (condition != null)
            {
                if (mainLevel > condition[0])
                {
                    isOpen = true;
                }
                else if (mainLevel == condition[0])
                {
                    isOpen = mainWave > condition[1];
                }
                else
                {
                    isOpen = false;
                }
            }

            // With hasTip, a closed cell shows a tip that names the required layer and wave.
            if (hasTip && !isOpen)
            {
                TipsUtils.OpenTips(string.Format(Singleton<Lang>.Ins.Get("通关主线关卡{0}-{1}后开启"), condition[0], condition[1]));
            }

            return isOpen;
        }

        private void RegisterHD(PetInfo petInfo) // 宠物节点
        {
            HDNode node = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((long)SystemId.Pet), HDManager.GetHDID((long)SystemId.Pet, petInfo.DB.id), () =>
            {
                return petInfo != null && (petInfo.CanUpgrade || petInfo.CanCompose);
            });

            // Besides the shared pet events, this node is re-checked when the bag count of this
            // pet's upgrade cost item changes.
            node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.BagItemChangeEventKey, petInfo.UpgradeNeedCostId));
            node.RegisterEvent(EventId.Pet_GetAll_Ok);
            node.RegisterEvent(EventId.Pet_Active);
            node.RegisterEvent(EventId.Pet_Level_Update);
        }
        #endregion

        //最弱的宠物
        public PetInfo GetWeakInfo(int teamId)
        {
            // The table is null before Initialize.
            if (dicWeakestInTeam == null) { return null; }

            if (dicWeakestInTeam.ContainsKey(teamId))
            {
                // The stored value is a pet id resolved through GetPetInfo, so the int.MaxValue of
                // an empty team gives null unless that key exists in dicPetInfo.
                return GetPetInfo(dicWeakestInTeam[teamId]);
            }

            return null;
        }

        /// <summary>
        /// An id missing from dicPetInfo throws KeyNotFoundException. The default level 1 is what
        /// activation uses. The method returns true only when the level actually changed, and it
        /// raises Pet_Level_Update only in that case and when invokeUpdate is set.
        /// </summary>
        public bool SetLevel(int id, int lev = 1, bool invokeUpdate = true)
        {
            bool change = false;
            if (dicPetInfo[id].Level != lev)
            {
                dicPetInfo[id].Level = lev;
                change = true;
            }

            if (change && invokeUpdate)
            {
                Singleton<EventModule>.Ins.TriggerEvent(EventId.Pet_Level_Update, null, new List<int>() { id }, false);
            }

            return change;
        }

        public bool HandleUpgrade(Dictionary<int, int> ids)
        {
            bool hasNewWeakPet = false;
            if (ids == null || ids.Count == 0) { return hasNewWeakPet; }

            // Levels are applied silently, so that many changes raise one Pet_Level_Update below
            // instead of one per pet.
            foreach (KeyValuePair<int, int> val in ids)
            {
                if (SetLevel(val.Key, val.Value, false))
                {
                    if (!hasNewWeakPet)
                    {
                        hasNewWeakPet = true;
                    }
                }
            }

            if (hasNewWeakPet)
            {
                // The event carries every key of ids, including pets whose level did not change.
                Singleton<EventModule>.Ins.TriggerEvent(EventId.Pet_Level_Update, null, ids.Keys.ToList(), false);
            }

            return hasNewWeakPet;
        }

        public void HandleCompose(Dictionary<int, int> dic)
        {
            // Levels are not touched here; the method only raises Pet_OnCompose once when the
            // dictionary is non-empty.
            if (dic == null || dic.Count == 0) { return; }

            Singleton<EventModule>.Ins.TriggerEvent(EventId.Pet_OnCompose, null, null, false);
        }

        public void SetTeamInfo(int id, int teamId, int teamCell, bool invokeUpdate = true)
        {
            // A teamId at or past the team count is ignored. A negative teamCell updates only the
            // pet's own team info and leaves every cell untouched.
            if (teamId >= dicTeamInfo.Count) { return; }

            int changeNum = 0;
            PetInfo oldTeamPet = null;
            if (teamCell >= 0)
            {
                oldTeamPet = dicTeamInfo[teamId][teamCell];        // 相同位置的旧宠物

                // Placing the same pet again in the same cell skips eviction; a different pet is
                // removed first, which also recomputes the team's smallest id.
                if (oldTeamPet != null && oldTeamPet.DB.id != id)  // 位置上的宠物发生了变化
                {
                    changeNum = RemoveTeamInfo(teamId, teamCell, false) ? (changeNum + 1) : changeNum;       // 将位置上的旧宠物离开队伍(状态值更新)
                }
            }

            // PetInfo.SetTeamInfo returning true counts as a change, and a change from either step
            // lets the events below fire.
            changeNum = dicPetInfo[id].SetTeamInfo(teamId, teamCell) ? (changeNum + 1) : changeNum; // 将新宠物所处的队伍更新

            if (teamCell >= 0)
            {
                dicTeamInfo[teamId][teamCell] = dicPetInfo[id];    // 将此位置的宠物更新为新宠物
            }

            if (changeNum > 0)
            {
                // The smallest id only ever decreases here. For example, with team 0 at 7, adding
                // id 3 gives 3, while adding id 9 leaves it at 3.
                if (dicWeakestInTeam[teamId] > id)
                {
                    dicWeakestInTeam[teamId] = id;
                }

                Singleton<EventModule>.Ins.TriggerEvent(EventId.Pet_Team_Change, null, null, false);
                if (invokeUpdate)
                {
                    Singleton<EventModule>.Ins.TriggerEvent(EventId.Pet_Team_Change, null, null, false);
                }
            }
        }

        /// <summary>
        /// An empty cell returns false and raises nothing. Otherwise the pet's cell becomes -1, the
        /// slot is cleared and the smallest id is rebuilt from the remaining members.
        /// </summary>
        public bool RemoveTeamInfo(int teamId, int teamCell, bool invokeUpdate = true)
        {
            bool change = false;
            if (dicTeamInfo[teamId][teamCell] != null)  // 如果队伍中有这个位置的宠物
            {
                change = true;
                // For a team holding ids 2, 5 and 8, removing 2 resets the value to int.MaxValue,
                // and the scan below then finds 5; removing 8 leaves 2 in place.
                if (dicWeakestInTeam[teamId] == dicTeamInfo[teamId][teamCell].DB.id)
                {
                    dicWeakestInTeam[teamId] = int.MaxValue;
                }

                dicTeamInfo[teamId][teamCell].SetTeamInfo(teamId, -1);
                dicTeamInfo[teamId][teamCell] = null;

                for (int ii = 0; ii < dicTeamInfo[teamId].Length; ++ii)
                {
                    if (dicTeamInfo[teamId][ii] != null && dicWeakestInTeam[teamId] > dicTeamInfo[teamId][ii].DB.id)
                    {
                        dicWeakestInTeam[teamId] = dicTeamInfo[teamId][ii].DB.id;
                    }
                }

                Singleton<EventModule>.Ins.TriggerEvent(EventId.Pet_Team_Change, null, null, false);
            }

            return change;
        }

        public PetInfo[] GetTeamInfo(int teamId)
        {
            // The live array is returned, so a caller that writes into it changes the team state
            // directly.
            return dicTeamInfo[teamId];
        }

        public PetInfo GetPetInfo(int id)
        {
            // After Clean, a throwaway PetInfo at level 1 is built from config on every call and
            // is not stored.
            if (dicPetInfo == null)
                return new PetInfo(DB.Get<PetDB>(id), 1);   //case:GM 避免因为转生重置数据 重新构造一次

            if (!dicPetInfo.ContainsKey(id)) { return null; }

            return dicPetInfo[id];
        }

        public int GetSkill(int id, int level)
        {
            if (dicSkillInfo == null)
                return NoOpenGetSkill(id, level);   //case: GM 避免因为转生重置数据 重新构造
            
            // A level above maxLevel gives -1, a level below 1 throws IndexOutOfRangeException,
            // and a level without a skill row gives 0.
            if (dicSkillInfo[id].Length < level) { return -1; }
            return dicSkillInfo[id][level - 1];
        }

        public int NoOpenGetSkill(int id, int level)
        {
            // Used when the skill table is null; it scans every PetSkillDB row for a match on both
            // pet and level, and returns -1 if none matches.
            var skillList = DB.GetAll<PetSkillDB>();
            
            foreach (var item in skillList.Values)
            {
                if (id == item.petID && level == item.level)
                {
                    return item.id;
                }
            }

            return -1;
        }

        public List<PetInfo> GetAll()
        {
            // The shared sorted list itself is returned, not a copy.
            return lstPetInfo;
        }

        //返回 <属性id，属性值>
        public Dictionary<int, BigInt> GetAllHoldPetAttr()
        {
            // Only active pets contribute. Each attribute adds its initial value plus (level-1)
            // times its growth; for example, initial 100, growth 20 and level 5 give 100 + 4*20 =
            // 180. Keys below zero are skipped.
            Dictionary<int, BigInt> attr = new Dictionary<int, BigInt>();
            foreach (PetInfo petInfo in dicPetInfo.Values)
            {
                if (petInfo.IsActive)
                {
                    PetDB petDb = DB.Get<PetDB>(petInfo.DB.id);
                    foreach (var item in petDb.GROWTH_INIT_AttributeStruct1)
                    {
                        if (item.Key < 0) continue;
                        if (!attr.ContainsKey(item.Key))
                        {
                            attr.Add(item.Key, new BigInt(0L));
                        }


                        attr[item.Key] += item.Value + (petInfo.Level - 1) * petDb.GROWTH_AttributeStruct1[item.Key];
                    }
                }
            }

            return attr;
        }

        #region 宠物更新记录

        public List<PetRecord> UpgradeRecord { get; private set; } = new List<PetRecord>();
        public List<PetRecord> ComposeRecord { get; private set; } = new List<PetRecord>();

        public void ClearUpgradeRecord()
        {
            UpgradeRecord.Clear();
        }

        /// <summary>
        /// This must run before HandleUpgrade, because OldNum reads each pet's current level. An id
        /// with no PetInfo leaves petInfo null, and reading Level then throws.
        /// </summary>
        public void SetRecord(Dictionary<int, int> dicUpgrade, Dictionary<int, int> dicCompose)
        {
            UpgradeRecord.Clear();
            ComposeRecord.Clear();
            if (dicUpgrade != null)
            {
                foreach (var val in dicUpgrade)
                {
                    int id = val.Key;
                    PetInfo petInfo = GetPetInfo(id);
                    
                    UpgradeRecord.Add(new PetRecord
                    {
                        Id = id, OldNum = petInfo.Level,NewNum = val.Value});
                }
            }

            if (dicCompose != null)
            {
                foreach (var val in dicCompose)
                {
                    // Compose records have no prior value, so OldNum is -1.
                    ComposeRecord.Add(new PetRecord { Id = val.Key, OldNum = -1, NewNum = val.Value });
                }
            }
        }

        #endregion

        /// <summary>
        /// dicSkillInfo, dicWeakestInTeam, cellOpenPass and both record lists are kept.
        /// </summary>
        public override void Clean()
        {
            dicPetInfo?.Clear();
            dicPetInfo = null;
            dicTeamInfo?.Clear();
            dicTeamInfo = null;
            lstPetInfo?.Clear();
            lstPetInfo = null;

            base.Clean();
        }

        public bool IsPutUpOk(int qua, int num)
        {
            // Counts the main team's pets at or above quality qua. For qualities 3, 5 and an empty
            // cell with qua 4, n is 1, so num 1 passes and num 2 fails.
            PetInfo[] petInfos = GetTeamInfo(ManagedSingleton<ActorData>.Ins.MainTeamId);
            int n = 0;
            if (petInfos == null || petInfos.Length == 0) return false;
            for (int i = 0; i < petInfos.Length; i++)
            {
                if (petInfos[i] != null && petInfos[i].DB.quality >= qua)
                {
                    n++;
                }
            }

            return n >= num;
        }
    }
}
