/*
 * Keeps the player's actor roster and team layouts in memory, and derives stats, cooldowns and
 * notification checks from them. Initialize loads the slot, actor, level and star tables in a
 * fixed order. It creates one ActorInfo per table row, files each one by id, race, wuxing and
 * slot, and builds twelve empty main and assist teams of three cells. Server data enters through
 * SetActor, which marks an actor as owned by attaching its proto and, on the first load, places it
 * into the teams its bitmasks name; after that the add and remove methods edit the layouts one
 * cell at a time. The main team selection drives MainSkills, while the power getters read per-cell
 * values pushed in through SetTeamAttrData. HDManager nodes built during init call back into
 * CheckHD and CheckActorItemHD, and Clean resets the session state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AOT;
using HotUpdate.Event;
using Proto;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// Every actor in the ActorDB table exists here as an ActorInfo from Initialize onward, whether
    /// or not the player owns it. Ownership is marked only by a non-null proto, so the queries that
    /// mean "owned" filter on that field.
    /// </summary>
    public class ActorData : DataSingleton<ActorData>
    {
        /// <summary>
        /// Master lookup by actor id, filled once per ActorDB row in InitActorDB. The race, wuxing,
        /// slot and team structures hold these same ActorInfo instances, so an update made through
        /// SetActor is seen through all of them.
        /// </summary>
        private readonly Dictionary<int, ActorInfo> actorIdDict = new();
        /// <summary>
        /// Race id to actors. Keys 1 to 6 are created up front, so an ActorDB row with any other
        /// race makes InitActorDB throw.
        /// </summary>
        private readonly Dictionary<int, List<ActorInfo>> actorRaceDict = new();
        /// <summary>
        /// Wuxing id to actors, with keys 1 to 5 created up front in the same way.
        /// </summary>
        private readonly Dictionary<int, List<ActorInfo>> actorWuXingDict = new();
        /// <summary>
        /// Team id (0 to 11 after InitActorTeam) to three cells. A cell index is the actor's
        /// cellId, and an empty cell is null.
        /// </summary>
        private readonly Dictionary<int, ActorInfo[]> actorTeamDict = new();
        /// <summary>
        /// Assist layout per team, with the same shape as the main layout but indexed by each
        /// actor's assistCellId.
        /// </summary>
        private readonly Dictionary<int, ActorInfo[]> assistActorTeamDict = new();
        /// <summary>
        /// Slot id to every actor whose race is listed for that slot in actorSlotDBDict.
        /// </summary>
        private readonly Dictionary<int, List<ActorInfo>> actorCellDict = new();
        private Dictionary<int, ActorDB> actorDBDict;
        /// <summary>
        /// Level rows keyed by ActorKeyCode(group, level).
        /// </summary>
        private readonly Dictionary<int, ActorLvInfoDB> actorLvDBDict = new();
        /// <summary>
        /// Number of level rows seen per group. It equals the top level only when a group's levels
        /// run 1..n, each appearing once.
        /// </summary>
        private readonly Dictionary<int, int> actorMaxLvDBDict = new();
        /// <summary>
        /// Star rows keyed by ActorKeyCode(group, star), read by GetStarInfo.
        /// </summary>
        private readonly Dictionary<int, ActorStarInfoDB> actorStarDBDict = new();
        /// <summary>
        /// Row count per star group, used as the star cap by CheckHD and CheckActorCanUpStar, under
        /// the same 1..n assumption.
        /// </summary>
        private readonly Dictionary<int, int> actorMaxStarDBDict = new();


        /// <summary>
        /// Slot id to the race ids parsed from that slot's races field.
        /// </summary>
        private readonly Dictionary<int, List<int>> actorSlotDBDict = new ();
        /// <summary>
        /// Per slot, in table row order, the [layer, wave] pair that must be passed to open it.
        /// CellIsOpen indexes this list by cell, so row order must match cell numbering.
        /// </summary>
        private readonly List<int[]> cellOpenPass = new();
        /// <summary>
        /// Remembers which slots are open; once CellIsOpen stores true, that slot is not rechecked
        /// until Clean. Its length of 3 limits valid cell indices to 0..2.
        /// </summary>
        private readonly bool[] cellOpened = new bool[3];
        /// <summary>
        /// Scratch values overwritten on every ActorSort comparison.
        /// </summary>
        private BigInt aPower;
        private BigInt bPower;
        /// <summary>
        /// Team id to leader cell, filled from proto leader bits in UpdateActor or directly by
        /// SetLeaderCell.
        /// </summary>
        private readonly Dictionary<int, int> leaderSetDict = new();

        /// <summary>
        /// After SetMainTeamAndActor or SetMainTeam, this is the same array stored in
        /// actorTeamDict. Member changes made through TeamAddMember or TeamRemoveMember therefore
        /// show up here without reassigning it.
        /// </summary>
        public ActorInfo[] MainTeam { get; set; } = new ActorInfo[3];
        /// <summary>
        /// Per-cell power and attributes of the main team. It stays null until SetTeamAttrData
        /// first runs; in that state the getters below log an error and return zero, an empty value
        /// or null.
        /// </summary>
        public AttrInfo[] MainTeamAttr { get; set; }
        public bool[] MainActorIsDead { get; set; } = new bool[3];
        public ActorInfo MainActor { get; set; }
        /// <summary>
        /// Index into MainTeam and MainTeamAttr for the active actor.
        /// </summary>
        public int MainCell { get; private set; }
        /// <summary>
        /// Skill ids of MainActor parsed by SetMainSkills. The same list object is reused and
        /// refilled in place.
        /// </summary>
        public List<int> MainSkills { get; private set; } = new List<int>();
        public int MainTeamId { get; private set; }
        /// <summary>
        /// Zero when cleared; otherwise the server time at which SetActorUpOrDownCDStartTime was
        /// called without clearing.
        /// </summary>
        public long ActorUpOrDownCDStartTime { get; private set; }
        /// <summary>
        /// Zero when cleared; see SetActorSwitchCDEndTime for how the end time is derived.
        /// </summary>
        public long ActorSwitchCDEndTime { get; private set; }
        /// <summary>
        /// Extra seconds added to the configured switch cooldown, scaled by 1000 like the base
        /// value.
        /// </summary>
        public int ActorSwitchCDVariation { get; set; }

        /// <summary>
        /// Resets session state so that Initialize and later protos can rebuild it. cellOpenPass is
        /// emptied here because InitActorSlotInfoDB only appends to it.
        /// </summary>
        public override void Clean()
        {
            base.Clean();
            actorIdDict.Clear();
            actorRaceDict.Clear();
            actorWuXingDict.Clear();
            actorTeamDict.Clear();
            cellOpenPass.Clear();
            leaderSetDict.Clear();
            ActorSwitchCDEndTime = 0;
            MainActor = null;
            MainTeamAttr = null;
            if (MainTeam != null)
            {
                // Empties the three slots but keeps the array object.
                Array.Clear(MainTeam, 0, MainTeam.Length);
            }
            if (MainTeamAttr != null)
            {
                Array.Clear(MainTeamAttr, 0, MainTeamAttr.Length);
            }
            // Forgets every opened slot, so CellIsOpen evaluates dungeon progress again for the
            // next session.
            if (cellOpened != null)
            {
                Array.Clear(cellOpened, 0, cellOpened.Length);
            }
        }

        /// <summary>
        /// The order matters. Slot rows must exist before InitHd, because InitActorItemHd walks
        /// their keys, and before InitActorDB, because GetCellIdByRace reads them. InitHd must add
        /// the race and wuxing group nodes before InitActorDB hangs per-actor nodes beneath them.
        /// The ready event fires only after the level and star tables are loaded.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            InitActorSlotInfoDB();
            InitHd();
            InitActorDB();
            InitActorTeam();
            InitActorLvInfoDB();
            InitActorStarInfoDB();
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Actor_DataInit_Ok);
        }

        /// <summary>
        /// Parses the actor's activeSpells field, whose ids are joined by '=': "101=102" gives
        /// [101, 102]. int.Parse throws on an empty or non-numeric part, so the field must hold at
        /// least one id.
        /// </summary>
        public List<int> GetActorSkills(ActorInfo info)
        {
            var skills = new List<int>();
            foreach (var s in info.db.activeSpells.Split("="))
            {
                skills.Add(int.Parse(s));
            }
            return skills;
        }
        
        /// <summary>
        /// 设置当前队伍和演员信息
        /// </summary>
        /// <param name="teamId"></param>
        /// <param name="actorId"></param>
        public void SetMainTeamAndActor(int teamId, int actorId)
        {
            // Switching to a different team clears both cooldowns, and clearing the switch
            // cooldown also fires Actor_Change. Selecting the team that is already active keeps
            // both cooldowns. Both dictionary lookups below throw for an unknown team or actor id.
            if(MainTeamId != teamId)
            {
                SetActorUpOrDownCDStartTime(true);
                SetActorSwitchCDEndTime(true);
            }
            MainTeamId = teamId;
            MainTeam = actorTeamDict[teamId];
            MainActor = actorIdDict[actorId];
            // The active cell follows the actor's own cellId, not the position where it was found.
            MainCell = MainActor.cellId;
            SetMainSkills();
        }

        /// <summary>
        /// Selects the actor in the given cell of the current main team. If that cell is empty,
        /// MainActor becomes null and SetMainSkills returns early, so MainSkills keeps the previous
        /// actor's ids.
        /// </summary>
        public void SetMainActor(int cell)
        {
            MainCell = cell;
            MainActor = MainTeam[cell];
            SetMainSkills();
        }

        /// <summary>
        /// Only repoints MainTeam. Unlike SetMainTeamAndActor, it leaves MainTeamId, MainActor and
        /// the cooldowns unchanged.
        /// </summary>
        public void SetMainTeam(int id)
        {
            MainTeam = actorTeamDict[id];
        }

        /// <summary>
        /// Dereferences MainActor, so a main actor must be set before this is called.
        /// </summary>
        public bool IsMainTeamAndMainActor(int teamId, int cellId)
        {
            return MainTeamId == teamId && MainActor.cellId == cellId;
        }

        /// <summary>
        /// 获取出战演员的战力
        /// </summary>
        /// <returns></returns>
        public BigInt GetMainActorPower()
        {
            if(MainTeamAttr == null)
            {
                LogUtil.LogError("出战属性战力未初始化");
                return new BigInt(0);
            }
            // Reads the cell through the registered singleton instance rather than through this
            // object.
            var attr = MainTeamAttr[ManagedSingleton<ActorData>.Ins.MainCell];
            if (attr != null)
            {
                return attr.power;
            }

            return new BigInt(0);
        }
        
        /// <summary>
        /// 获取出战演员的最大战力
        /// </summary>
        /// <returns></returns>
        public BigInt GetMaxPower()
        {
            if(MainTeamAttr == null)
            {
                LogUtil.LogError("出战属性战力未初始化");
                return new BigInt(0);
            }
            
            // Starts at zero and only a strictly larger value replaces it, so if no cell has power
            // above zero the result stays zero.
            var power = new BigInt(0);
            for (int i = 0; i < MainTeamAttr.Length; i++)
            {
                // A cell counts only if MainTeamAttr has an entry for it and the main team still
                // holds an actor whose cellId equals that index. Attributes left behind by a
                // removed member are therefore skipped.
                if (MainTeamAttr[i] != null && GetActorByTeamCell(MainTeamId, i)!=null)
                {
                    if (MainTeamAttr[i].power > power)
                    {
                        power = MainTeamAttr[i].power;
                    }
                }
            }
            return power;
        }

        /// <summary>
        /// 获取某位演员的战力
        /// </summary>
        /// <returns></returns>
        public BigInt GetActorPowerByCell(int cell)
        {
            if (MainTeamAttr == null)
            {
                LogUtil.LogError("出战属性战力未初始化");
                return new BigInt(0);
            }

            // When SetTeamAttrData created the array, cell must be 0..2; larger values throw.
            var attr = MainTeamAttr[cell];
            if (attr != null)
            {
                return attr.power;
            }
            
            return new BigInt(0);
        }

        /// <summary>
        /// 获取出战演员的属性战力
        /// </summary>
        /// <returns></returns>
        public Attribute GetMainActorAttr()
        {
            if(MainTeamAttr == null)
            {
                LogUtil.LogError("出战属性战力未初始化");
                return new Attribute();
            }
            
            var attr = MainTeamAttr[MainCell];
            // An empty cell yields a new default Attribute instead of null, so callers never get
            // null here.
            if (attr!= null)
            {
                return attr.attrData;
            }
            
            return new Attribute();
        }
        
        /// <summary>
        /// 获取出战演员的属性战力
        /// </summary>
        /// <returns></returns>
        public AttrInfo GetMainActorAttrPower()
        {
            if (MainTeamAttr == null)
            {
                LogUtil.LogError("出战属性战力未初始化");
                return null;
            }

            // Unlike the getters above, this can return null for an empty cell.
            return MainTeamAttr[MainCell];
        }
        
        /// <summary>
        /// 获取出战演员中的最大属性战力
        /// </summary>
        /// <returns></returns>
        public AttrInfo GetMainMaxActorAttrPower()
        {
            if (MainTeamAttr == null)
            {
                LogUtil.LogError("出战属性战力未初始化");
                return null;
            }

            // Ties keep the lower cell index, because only a strictly greater power replaces the
            // current pick. Unlike GetMaxPower, this does not check that the cell still holds a
            // team member.
            AttrInfo info = null;
            for (int i = 0; i < MainTeamAttr.Length; i++)
            {
                if (MainTeamAttr[i] != null)
                {
                    if (info == null || MainTeamAttr[i].power>info.power)
                    {
                        info = MainTeamAttr[i];
                    }
                }
            }
            return info;
        }

        /// <summary>
        /// 从演员详情中取演员
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ActorInfo GetActorByActorId(int id)
        {
            // Returns null for ids that are not in ActorDB instead of throwing.
            if (actorIdDict.TryGetValue(id, out var actor))
            {
                return actor;
            }

            return null;
        }
        
        /// <summary>
        /// 从队伍中取演员
        /// </summary>
        /// <param name="teamId"></param>
        /// <returns></returns>
        public ActorInfo[] GetActorsByTeam(int teamId)
        {
            // Uses the indexer, so it throws KeyNotFoundException for a team id that was never
            // created; teams 0..11 exist after InitActorTeam.
            return actorTeamDict[teamId];
        }
        
        /// <summary>
        /// 从附体队伍中取演员
        /// </summary>
        /// <param name="teamId"></param>
        /// <returns></returns>
        public ActorInfo[] GetAssistActorsByTeam(int teamId)
        {
            // Throws for an unknown team id, in the same way as GetActorsByTeam.
            return assistActorTeamDict[teamId];
        }

        /// <summary>
        /// 从队伍格子中取演员
        /// </summary>
        /// <param name="teamId"></param>
        /// <param name="cellId"></param>
        /// <returns></returns>
        public ActorInfo GetActorByTeamCell(int teamId, int cellId)
        {
            // Matches on each member's stored cellId instead of indexing the array. Returns null
            // for an unknown team or an empty cell.
            if (actorTeamDict.TryGetValue(teamId, out var actors))
            {
                for (int i = 0, num = actors.Length; i < num; i++)
                {
                    if (actors[i] != null && actors[i].cellId == cellId)
                    {
                        return actors[i];
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 从种族中取演员
        /// </summary>
        /// <param name="race"></param>
        /// <returns></returns>
        public List<ActorInfo> GetActorsByRace(int race)
        {
            // Returns the dictionary's own list, so a caller that modifies it changes the index
            // itself. Unknown races give null.
            if (actorRaceDict.ContainsKey(race))
            {
                return actorRaceDict[race];
            }

            return null;
        }

        /// <summary>
        /// 获得种族列表
        /// </summary>
        /// <returns></returns>
        public List<int> GetRaceList()
        {
            // Lists the race keys created in InitActorDB, which are 1 to 6.
            return actorRaceDict.Keys.ToList();
        }

        /// <summary>
        /// 从五行中取演员
        /// </summary>
        /// <param name="wuxing"></param>
        /// <returns></returns>
        public List<ActorInfo> GetActorsByWuXing(int wuxing)
        {
            // Throws for wuxing ids outside the keys 1 to 5 created in InitActorDB.
            return actorWuXingDict[wuxing];
        }
        
        /// <summary>
        /// 根据种族查询是否有演员
        /// </summary>
        /// <param name="race"></param>
        /// <returns></returns>
        public bool CheckHaveActorByRace(int race)
        {
            // True when at least one actor of the race is owned, meaning it has a proto. Gives the
            // same answer as HasActorByRace.
            if (actorRaceDict.TryGetValue(race, out var actors))
            {
                var check = false;
                foreach (var actor in actors)
                {
                    if (actor.proto != null)
                    {
                        check = true;
                        break;
                    }
                }

                return check;
            }

            return false;
        }

        /// <summary>
        /// 根据演员组获取最大等级
        /// </summary>
        /// <param name="group"></param>
        /// <returns></returns>
        public int GetMaxLvByGroup(int group)
        {
            // Returns the row count tallied by InitActorLvInfoDB, and throws for a group with no
            // level rows.
            return actorMaxLvDBDict[group];
        }

        /// <summary>
        /// 根据演员组和星级获取星级信息
        /// </summary>
        /// <param name="group"></param>
        /// <param name="star"></param>
        /// <returns></returns>
        public ActorStarInfoDB GetStarInfo(int group, int star)
        {
            // Looks up the composite key: group 3 with star 5 reads key 30005. Throws
            // KeyNotFoundException if that star row does not exist.
            return actorStarDBDict[ActorKeyCode(group, star)];
        }

        /// <summary>
        /// 根据演员组获取最大星级
        /// </summary>
        /// <param name="group"></param>
        /// <returns></returns>
        public int GetMaxStarByGroup(int group)
        {
            // Throws for a group with no star rows.
            return actorMaxStarDBDict[group];
        }

        /// <summary>
        /// 获取演员随星级、等级变化的基础属性值
        /// </summary>
        /// <param name="actor"></param>
        /// <param name="_lv">0：读取卡牌人物数据，可变，否则使用该值，人物数据不变</param>
        /// <param name="_star">0：读取卡牌人物数据，可变，否则使用该值，人物数据不变</param>
        /// <returns></returns>
        public Dictionary<int, BigInt> GetFightAttr(ActorInfo actor, int _lv = 0, int _star = 0)
        {
            // A null actor yields an empty dictionary, so GetSumFightAttr sums it to zero.
            var fightDict = new Dictionary<int, BigInt>();
            if (actor == null)
            {
                return fightDict;
            }

            // Star selection: a nonzero _star wins; otherwise an owned actor uses its proto star
            // and an unowned one uses star 1. With _star 0 and proto.Star 4, the row for starGroup
            // and star 4 is used.
            int star = _star != 0 ? _star : actor.proto != null ? actor.proto.Star : 1;
            var starInfo = GetStarInfo(actor.db.starGroup, star);
            // Merges the star row's fight attributes by attribute id; an id that repeats is added
            // onto the existing entry.
            foreach (var kv in starInfo.FIGHT_ATTR_AttributeStruct)
            {
                if (fightDict.ContainsKey(kv.Key))
                {
                    fightDict[kv.Key] += kv.Value;
                }
                else
                {
                    fightDict[kv.Key] = kv.Value.Clone();
                }
            }

            return fightDict;
        }
        
        /// <summary>
        /// Totals an actor's fight attributes. It starts from the star-based values, adds the
        /// weapon spirit bound to this actor at that item's current level, then sums every
        /// attribute value into one BigInt. Ids are merged first, so a weapon attribute with the
        /// same id as a star attribute is added to it.
        /// </summary>
        public BigInt GetSumFightAttr(ActorInfo actor)
        {
            var fightDict = GetFightAttr(actor);
            // 武器在古神身上
            if (actor != null)
            {
                var weaponSpiritItemEntity = ManagedSingleton<WeaponSpiritData>.Ins.GetInfoByActorId(actor.db.id);
                if (weaponSpiritItemEntity != null)
                {
                    // The bound item's base row must be a WeaponSpiritDB; otherwise db is null and
                    // reading levelGroup throws.
                    var db = weaponSpiritItemEntity.itemBaseDB as WeaponSpiritDB;
                    var weaponSpiritAttrDict =ManagedSingleton<WeaponSpiritData>.Ins.GetAttrByLevel(db.levelGroup, weaponSpiritItemEntity.weaponSpiritProto.Level);
                    if (weaponSpiritAttrDict != null)
                    {
                        foreach (var kv in weaponSpiritAttrDict)
                        {
                            if (fightDict.ContainsKey(kv.Key))
                            {
                                fightDict[kv.Key] += kv.Value;
                            }
                            else
                            {
                                fightDict[kv.Key] = kv.Value.Clone();
                            }
                        }
                    }
                }
            }
            
            // The result is the plain total of all attribute values, with every attribute id
            // counted equally.
            var sum = new BigInt(0);
            foreach (var kv in fightDict)
            {
                sum.Add(kv.Value);
            }
            
            return sum;
        }

        /// <summary>
        /// 获取演员随星级、等级变化的成长属性值
        /// </summary>
        /// <param name="actor"></param>
        /// <param name="_lv">0：读取卡牌人物数据，可变，否则使用该值，人物数据不变</param>
        /// <param name="_star">0：读取卡牌人物数据，可变，否则使用该值，人物数据不变</param>
        /// <returns></returns>
        public Dictionary<int, BigInt> GetGrowthAttr(ActorInfo actor, int _lv = 0, int _star = 0)
        {
            // Uses the same star selection as GetFightAttr, but reads the growth attributes from
            // the star row.
            var growthDict = new Dictionary<int, BigInt>();
            if (actor == null)
            {
                return growthDict;
            }

            int star = _star != 0 ? _star : actor.proto != null ? actor.proto.Star : 1;
            var starInfo = GetStarInfo(actor.db.starGroup, star);
            foreach (var kv in starInfo.GROWTH_ATTR_AttributeStruct)
            {
                if (growthDict.ContainsKey(kv.Key))
                {
                    growthDict[kv.Key] += kv.Value;
                }
                else
                {
                    growthDict[kv.Key] = kv.Value.Clone();
                }
            }

            return growthDict;
        }
        
        /// <summary>
        /// Totals the growth attributes. Unlike GetSumFightAttr, no weapon spirit is added.
        /// </summary>
        public BigInt GetSumGrowthAttr(ActorInfo actor)
        {
            var growthDict = GetGrowthAttr(actor);
            var sum = new BigInt(0);
            foreach (var kv in growthDict)
            {
                sum.Add(kv.Value);
            }
            
            return sum;
        }

        /// <summary>
        /// 将演员服务器信息应用到本地实例
        /// </summary>
        /// <param name="proto"></param>
        /// <param name="isInit"></param>
        public void SetActor(ActorCardProto proto, bool isInit = false)
        {
            // Only actors already created from ActorDB are updated; an unknown id logs an error
            // and is dropped.
            if (actorIdDict.TryGetValue(proto.Id, out var actor))
            {
                UpdateActor(actor, proto);
                // With isInit, the actor is written into every team whose bit is set in its proto,
                // at its cellId, and into every assist team at its assistCellId. Teams that are
                // missing are created with three empty cells. Without isInit, the layouts are left
                // as they are.
                if (isInit)
                {
                    foreach (var teamId in actor.teamIds)
                    {
                        if (!actorTeamDict.TryGetValue(teamId, out var team))
                        {
                            actorTeamDict.Add(teamId, team = new ActorInfo[3]);
                        }
                        team[actor.cellId] = actor;
                    }
                    foreach (var teamId in actor.assistTeamIds)
                    {
                        if (!assistActorTeamDict.TryGetValue(teamId, out var team))
                        {
                            assistActorTeamDict.Add(teamId, team = new ActorInfo[3]);
                        }
                        team[actor.assistCellId] = actor;
                    }
                }
            }
            else
            {
                LogUtil.LogError($"DB中未包含id={proto.Id}的演员");
            }
        }

        /// <summary>
        /// Returns the first slot whose race list holds the race, in dictionary enumeration order,
        /// or -1 when no slot does. InitActorDB indexes actorCellDict with this result, so every
        /// actor's race must appear in some slot.
        /// </summary>
        public int GetCellIdByRace(int race)
        {
            foreach (var kv in actorSlotDBDict)
            {
                if (kv.Value.Contains(race))
                {
                    return kv.Key;
                }
            }

            return -1;
        }

        /// <summary>
        /// Returns the slot's own race list, or null for an unknown slot.
        /// </summary>
        public List<int> GetRacedByCell(int cell)
        {
            if (actorSlotDBDict.TryGetValue(cell, out var races))
            {
                return races;
            }

            return null;
        }

        /// <summary>
        /// Decodes a bitmask of up to 12 teams into team indices: 5 (binary 101) gives [0, 2]. Bits
        /// 12 and above are ignored, matching the teams 0..11 created by InitActorTeam.
        /// </summary>
        public static List<int> AnalysisTeamID(int teamId)
        {
            var teamIds = new List<int>();
            for (int i = 0; i < 12; i++)
            {
                if ((teamId & (1 << i)) != 0)
                {
                    teamIds.Add(i);
                }
            }

            return teamIds;
        }

        /// <summary>
        /// Places the actor in the cell, first removing this team from the previous occupant's
        /// teamIds. For the main team, the cell is announced even when the id is unknown and
        /// nothing changed.
        /// </summary>
        public void TeamAddMember(int teamId, int cell, int id)
        {
            var actor = GetActorByActorId(id);
            if (actor != null)
            {
                if (!actorTeamDict.TryGetValue(teamId, out var team))
                {
                    actorTeamDict.Add(teamId, team = new ActorInfo[3]);
                }

                if (team[cell] != null)
                {
                    team[cell].teamIds.Remove(teamId);
                    team[cell] = null;
                }

                team[cell] = actor;
                actor.teamIds.Add(teamId);
            }
            
            if(MainTeamId == teamId)
            {
                Singleton<EventModule>.Ins.TriggerEvent(EventId.Actor_AddMember_Main,null,cell);
            }
        }

        /// <summary>
        /// Repeats the replacement steps of TeamAddMember on the assist layout, without firing an
        /// event.
        /// </summary>
        public void AssistTeamAddMember(int teamId, int cell, int id)
        {
            var actor = GetActorByActorId(id);
            if (actor != null)
            {
                if (!assistActorTeamDict.TryGetValue(teamId, out var team))
                {
                    assistActorTeamDict.Add(teamId, team = new ActorInfo[3]);
                }

                if (team[cell] != null)
                {
                    team[cell].teamIds.Remove(teamId);
                    team[cell] = null;
                }

                team[cell] = actor;
                actor.teamIds.Add(teamId);
            }
        }

        //已上阵同类的怪物
        public ActorInfo GetTipsActor(int teamId, int id)
        {
            // Returns the first member of the team whose race has the same attackRangeType as the
            // given actor's race, or null. The given actor itself matches if it is already in the
            // team. A missing team is created empty as a side effect.
            var actor = GetActorByActorId(id);
            if (actor != null)
            {
                if (!actorTeamDict.TryGetValue(teamId, out var team))
                {
                    actorTeamDict.Add(teamId, team = new ActorInfo[3]);
                }

                foreach (var item in team)
                {
                    if (item != null &&DB.Get<RaceDB>(actor.db.race).attackRangeType == DB.Get<RaceDB>(item.db.race).attackRangeType)
                    {
                       return item;
                    }
                }
            }

            return null;
        }
        
        /// <summary>
        /// Uses the indexer, so an unknown team throws before the null checks. The main team's
        /// removal event fires whether or not the cell held anyone.
        /// </summary>
        public void TeamRemoveMember(int teamId, int cell)
        {
            var team = actorTeamDict[teamId];
            if (team != null && team[cell] != null)
            {
                team[cell].teamIds.Remove(teamId);
                team[cell] = null;
            }
            if(MainTeamId==teamId)
            {
                Singleton<EventModule>.Ins.TriggerEvent(EventId.Actor_RemoveMember_Main, null, cell);
            }
        }

        /// <summary>
        /// Assist counterpart of TeamRemoveMember, without an event; the team id is dropped from
        /// the removed actor's teamIds.
        /// </summary>
        public void AssistTeamRemoveMember(int teamId, int cell)
        {
            var team = assistActorTeamDict[teamId];
            if (team != null && team[cell]!=null)
            {
                team[cell].teamIds.Remove(teamId);
                team[cell] = null;
            }
        }
        
        /// <summary>
        /// Creates the three-cell array on first use, then updates an existing entry in place. An
        /// AttrInfo fetched earlier through GetMainActorAttrPower therefore reflects the new power
        /// and data.
        /// </summary>
        public void SetTeamAttrData(int cell,BigInt power, Attribute data)
        {
            if (MainTeamAttr == null)
            {
                MainTeamAttr = new AttrInfo[3];
            }
            if (MainTeamAttr[cell] == null)
            {
                MainTeamAttr[cell] = new AttrInfo(power,data);
            }
            else
            {
                MainTeamAttr[cell].power = power;
                MainTeamAttr[cell].attrData = data;
            }
        }

        /// <summary>
        /// With clear, zero is stored; otherwise the current server time is stored as the cooldown
        /// start.
        /// </summary>
        public void SetActorUpOrDownCDStartTime(bool clear = false)
        {
            if (clear)
            {
                ActorUpOrDownCDStartTime = 0;
            }
            else
            {
                ActorUpOrDownCDStartTime = Singleton<ServerTime>.Ins.Time;
            }
        }
        
        /// <summary>
        /// Clearing resets the end time to zero and fires Actor_Change. Otherwise the end is server
        /// time plus (actorChangeCD + ActorSwitchCDVariation) scaled by 1000. With a config value
        /// of 10 and a variation of 2, the end lies 12000 time units ahead.
        /// </summary>
        public void SetActorSwitchCDEndTime(bool clear = false)
        {
            if (clear)
            {
                ActorSwitchCDEndTime = 0;
                Singleton<EventModule>.Ins.TriggerEvent(EventId.Actor_Change);
            }
            else
            {
                ActorSwitchCDEndTime = Singleton<ServerTime>.Ins.Time + RoleUtils.SundryDb.actorChangeCD * 1000 + ActorSwitchCDVariation * 1000;
            }
        }

        /// <summary>
        /// 获取当前全部演员属性成长总和
        /// </summary>
        /// <returns></returns>
        public BigInt GetAllActorGrowthSumAttr()
        {
            // Totals growth attributes over owned actors only, each at its own proto star.
            var sum = new BigInt(0);
            foreach (var actor in actorIdDict.Values)
            {
                if(actor.proto!=null)
                {
                    sum.Add(GetSumGrowthAttr(actor));
                }
            }
            return sum;
        }

        /// <summary>
        /// 获取某种族中， 属性值最大的演员，同时返回属性值
        /// </summary>
        /// <param name="race"></param>
        /// <returns></returns>
        public ActorInfo GetMaxAttrActorByRace(int race, out BigInt attrValue, int exaltWuxing = 0, int[] limitRace = null, int limitWuxing = 0)
        {
            // race must be a key created in InitActorDB (1 to 6); any other value gives a null
            // list, and the loop throws.
            var actors = GetActorsByRace(race);
            ActorInfo maxActor = null;
            attrValue = new BigInt(0);
            foreach (var actor in actors)
            {
                if (actor.proto != null)
                {
                    // Owned actors whose race is in limitRace, or whose wuxing equals limitWuxing,
                    // are skipped. Every actor's wuxing is 1..5 after InitActorDB, so the default
                    // limitWuxing of 0 excludes nobody and the default exaltWuxing of 0 boosts
                    // nobody.
                    if (limitRace != null&& limitRace.Contains(actor.db.race))
                    {
                        continue;
                    }
                    if(actor.db.wuxing== limitWuxing)
                    {
                        continue;
                    }
                    var value = GetSumFightAttr(actor);
                    // An actor of the favored wuxing gains the mountain row's actorHurtPer on top
                    // of its fight sum.
                    if(actor.db.wuxing == exaltWuxing)
                    {
                        value += DB.Get<WuxingMountainDB>(WuxingMountainDB.GetId(exaltWuxing)).actorHurtPer;
                    }
                    // Ties go to the favored wuxing. Example: actor A sums 100, and actor B sums
                    // 90 but is favored with actorHurtPer 10; B reaches 100, ties A and replaces
                    // it. A non-favored actor is picked only if its value is above the starting
                    // zero.
                    if (attrValue < value  || (attrValue == value && actor.db.wuxing == exaltWuxing))
                    {
                        attrValue = value;
                        maxActor = actor;
                    }
                }
            }
            return maxActor;
        }

        /// <summary>
        /// 获取出战和附体组合队列
        /// </summary>
        /// <param name="teamId"></param>
        /// <returns></returns>
        public List<int> GetMainAndAssistActor(int teamId)
        {
            // Both indexers throw for a team that does not exist.
            var mainActors = GetActorsByTeam(teamId);
            var assistActors = GetAssistActorsByTeam(teamId);
            var ids = new List<int>();
            // Interleaves per cell, main before assist: main [A, empty, C] with assist [X, Y,
            // empty] gives the ids of [A, X, Y, C].
            for (int i = 0; i < 3;i++)
            {
                if(mainActors[i] != null)
                {
                    ids.Add(mainActors[i].db.id);
                }
                if (assistActors[i] !=  null)
                {
                    ids.Add(assistActors[i].db.id);
                }
            }
            return ids;
        }

        /// <summary>
        /// 获取队伍多余的演员列表
        /// </summary>
        /// <param name="teamId"></param>
        /// <returns></returns>
        public List<ActorInfo> GetExtraActorList(int teamId)
        {
            // Owned actors that are in neither the main nor the assist layout of the team,
            // strongest first by ActorSort.
            var ids = GetMainAndAssistActor(teamId);
            var actorlist = new List<ActorInfo>();
            foreach (var item in actorIdDict)
            {
                if(item.Value.proto!=null)
                {
                    if (!ids.Contains(item.Value.db.id))
                    {
                        actorlist.Add(item.Value);
                    }
                }
            }
            actorlist.Sort(ActorSort);
            return actorlist;
        }

        /// <summary>
        /// 获得当前可用2名附体演员列表
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public List<ActorInfo> GetCanAssistList(List<int> ids)
        {
            // Owned actors whose ids are not in the given list, strongest first. The size of the
            // result is not limited here.
            var actorlist = new List<ActorInfo>();
            foreach (var item in actorIdDict)
            {
                if (item.Value.proto != null)
                {
                    if (!ids.Contains(item.Value.db.id))
                    {
                        actorlist.Add(item.Value);
                    }
                }
            }
            actorlist.Sort(ActorSort);
            return actorlist;
        }

        /// <summary>
        /// Same computation as GetSumFightAttr: star fight attributes plus the bound weapon
        /// spirit's attributes, totalled into the single value that ActorSort ranks by.
        /// </summary>
        public BigInt GetSumAssistAttr(ActorInfo actor)
        {
            var fightDict = GetFightAttr(actor);
            // 武器在古神身上
            if (actor != null)
            {
                var weaponSpiritItemEntity = ManagedSingleton<WeaponSpiritData>.Ins.GetInfoByActorId(actor.db.id);
                if (weaponSpiritItemEntity != null)
                {
                    var db = weaponSpiritItemEntity.itemBaseDB as WeaponSpiritDB;
                    var weaponSpiritAttrDict = ManagedSingleton<WeaponSpiritData>.Ins.GetAttrByLevel(db.levelGroup, weaponSpiritItemEntity.weaponSpiritProto.Level);
                    if (weaponSpiritAttrDict != null)
                    {
                        foreach (var kv in weaponSpiritAttrDict)
                        {
                            if (fightDict.ContainsKey(kv.Key))
                            {
                                fightDict[kv.Key] += kv.Value;
                            }
                            else
                            {
                                fightDict[kv.Key] = kv.Value.Clone();
                            }
                        }
                    }
                }
            }

            var sum = new BigInt(0);
            foreach (var kv in fightDict)
            {
                sum.Add(kv.Value);
            }

            return sum;
        }

        /// <summary>
        /// Comparison for List.Sort that orders by GetSumAssistAttr, highest first: a sum of 500
        /// against 300 returns -1, putting the 500 actor first. Both sums are recomputed on every
        /// comparison and stored in the aPower and bPower fields.
        /// </summary>
        public int ActorSort(ActorInfo a, ActorInfo b)
        {
            aPower = GetSumAssistAttr(a);
            bPower = GetSumAssistAttr(b);
            if (aPower > bPower)
            {
                return -1;
            }
            else if (bPower > aPower)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// True when the team system is open, some owned actor sits outside the team, and an assist
        /// slot is either empty or holds an actor weaker than the strongest such outsider. The
        /// strongest outsider is list[0] because the list is sorted with the strongest first.
        /// </summary>
        public bool CheckIsMaxAssistTeamGroup(int teamId)
        {
            if (!Singleton<SystemOpener>.Ins.IsOpened(SystemId.TEAM))
            {
                return false;
            }
            // Throws for an unknown team id.
            var teams = GetAssistActorsByTeam(teamId);

            var list = GetExtraActorList(teamId);
            if (list.Count <= 0)
            {
                return false;
            }
            for (int i = 0; i < 3; i++)
            {
                if (teams[i] == null)
                {
                    return true;
                }

                if (this.ActorSort(list[0], teams[i]) < 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Ranks the candidates outside ids and asks the server to fill assist slots 0..2 in order
        /// of strength. The local layout is not changed by this method.
        /// </summary>
        public void FastPutOnAssistActor(List<int> ids, int teamid)
        {
            if (!Singleton<SystemOpener>.Ins.IsOpened(SystemId.TEAM))
            {
                return;
            }

            var teams = GetAssistActorsByTeam(teamid);
            
            var list = GetCanAssistList(ids);
            list.Sort(ActorSort);
            for (int i = 0; i < 3; i++)
            {
                if (list.Count > i)
                {
                    // A request is sent only where the slot is empty or holds a different actor.
                    // When there are fewer candidates than slots, each remaining occupied slot
                    // gets a removal request.
                    if (teams[i] == null || (teams[i]!=null && teams[i].db.id!=list[i].db.id))
                    {
                        BaseRequester<ActorRequester>.Ins.OnAddAssistActor(teamid, i, list[i].db.id);
                    }
                }
                else
                {
                    if (teams[i] != null)
                    {
                        BaseRequester<ActorRequester>.Ins.OnRemoveAssistActor(teamid, i);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the internal dictionary itself, so callers share it and can change it.
        /// </summary>
        public Dictionary<int, List<ActorInfo>> GetActorCellDict()
        {
            return actorCellDict;
        }
        
        /// <summary>
        /// 获取最大战力的演员
        /// </summary>
        /// <returns></returns>
        public ActorInfo GetMaxAttrActor()
        {
            // Picks the owned actor with the highest GetSumFightAttr. Ties keep the first actor
            // met in dictionary order, and only sums above zero are picked.
            ActorInfo maxActor = null;
            var value = new BigInt(0);
            foreach (var kv in actorIdDict)
            {
                if (kv.Value.proto != null)
                {
                    var totalValue = GetSumFightAttr(kv.Value);
                    if (value < totalValue)
                    {
                        value = totalValue;
                        maxActor = kv.Value;
                    }
                }
            }

            return maxActor;
        }

        /// <summary>
        /// An upgrade is possible when the actor is owned, is below its group's star cap, and the
        /// bag holds at least the next star row's costCount of its cost item. At star 2, the row
        /// for star 3 sets the price.
        /// </summary>
        public bool CheckActorCanUpStar(ActorInfo actor)
        {
            if (actor.proto == null)
                return false;
            if (actor.proto.Star >= GetMaxStarByGroup(actor.db.starGroup))
            {
                return false;   //已达到最高星级
            }


            long itemCount = ManagedSingleton<BagData>.Ins.GetBagItemCount(actor.db.cost);
            ActorStarInfoDB info = GetStarInfo(actor.db.starGroup, actor.proto.Star + 1);
            if (itemCount >= info.costCount)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A slot opens once the main dungeon has gone past layer passArray[0], or has reached that
        /// layer with MaxWave above passArray[1]. With a requirement of [3, 5], layer 4 opens,
        /// layer 3 wave 6 opens, and layer 3 wave 5 stays shut. cell must be 0..2.
        /// </summary>
        public bool CellIsOpen(int cell, bool passTip = false, bool actorTip = false, bool equipTip = false)
        {
            // An opened slot returns at once without rechecking; a shut result is stored too but
            // is evaluated again on the next call.
            if (cellOpened[cell])
            {
                return true;
            }

            var passArray = cellOpenPass[cell];
            var max = ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxLayer;
            var maxWave = ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxWave;
            bool open = false;
            if (passArray != null)
            {
                if(max > passArray[0])
                {
                    open = true;
                }
                else if(max == passArray[0])
                {
                    open = maxWave > passArray[1];
                }
                else
                {
                    open = false;
                }
            }
            // Each flag selects one localized tip shown while the slot is shut, so setting several
            // flags shows several tips.
            if (!open)
            {
                if (passTip)
                {
                    TipsUtils.OpenTips(string.Format(Singleton<Lang>.Ins.Get("通关主线关卡{0}-{1}后开启"),passArray[0], passArray[1]));
                }
                
                if (actorTip)
                {
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("该古神的槽位未开启，无法上阵"));
                }

                if (equipTip)
                {
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("未上阵对应古神，无法穿戴"));
                }
            }

            cellOpened[cell] = open;

            return open;
        }

        /// <summary>
        /// -1 means no leader has been recorded for the team.
        /// </summary>
        public int GetLeaderCell(int teamId)
        {
            if (leaderSetDict.TryGetValue(teamId, out var cell))
            {
                return cell;
            }

            return -1;
        }

        /// <summary>
        /// Overwrites any leader cell set from the proto.
        /// </summary>
        public void SetLeaderCell(int teamId, int cell)
        {
            leaderSetDict[teamId] = cell;
        }
        #region Private Methods
        /// <summary>
        /// Builds one ActorInfo per ActorDB row, files it under id, race, wuxing and slot, then
        /// registers its HDManager nodes. Race keys are 1..6 and wuxing keys 1..5. A row outside
        /// those ranges, or one whose race belongs to no slot (GetCellIdByRace gives -1), makes the
        /// dictionary indexers throw.
        /// </summary>
        private void InitActorDB()
        {
            actorDBDict = DB.GetAll<ActorDB>();
            actorRaceDict.Clear();
            for (int i = 1, num = 6; i <= num; i++)    //1-5 是种族id，6 音诗古神（先占位）
            {
                actorRaceDict.Add(i, new List<ActorInfo>());
            }

            actorWuXingDict.Clear();
            for (int i = 1, num = 5; i <= num; i++)    //1-5 是五行id
            {
                actorWuXingDict.Add(i, new List<ActorInfo>());
            }

            actorCellDict.Clear();
            foreach (var cell in actorSlotDBDict.Keys)
            {
                actorCellDict.Add(cell, new List<ActorInfo>());
            }

            actorIdDict.Clear();
            foreach (var kv in actorDBDict)
            {
                var info = new ActorInfo(kv.Value);
                // Capacity 12 matches the number of teams; UpdateActor replaces this list when a
                // proto arrives.
                info.teamIds = new List<int>(12);
                actorIdDict.Add(kv.Value.id, info);
                actorRaceDict[kv.Value.race].Add(info);
                actorWuXingDict[kv.Value.wuxing].Add(info);

                actorCellDict[GetCellIdByRace(kv.Value.race)].Add(info);
                RegisterHD(info);
            }
            foreach (var kv in actorRaceDict)
            {
                kv.Value.OrderBy(a=>a.db.quality).ToList();
            }
            foreach (var kv in actorWuXingDict)
            {
                kv.Value.OrderBy(a => a.db.quality).ToList();
            }
        }

        /// <summary>
        /// Creates teams 0 to 11 with three empty cells each, in both layouts. This is the same
        /// range AnalysisTeamID decodes.
        /// </summary>
        private void InitActorTeam()
        {
            actorTeamDict.Clear();
            for (int i = 0; i < 12; i++)
            {
                actorTeamDict.Add(i, new ActorInfo[3]);
            }

            assistActorTeamDict.Clear();
            for (int i = 0; i < 12; i++)
            {
                assistActorTeamDict.Add(i, new ActorInfo[3]);
            }
        }

        /// <summary>
        /// Files each level row under its composite key and counts the rows per group.
        /// </summary>
        private void InitActorLvInfoDB()
        {
            actorMaxLvDBDict.Clear();
            actorLvDBDict.Clear();
            foreach (var kv in DB.GetAll<ActorLvInfoDB>())
            {
                int group = kv.Value.group;
                int level = kv.Value.level;
                actorLvDBDict[ActorKeyCode(group, level)] = kv.Value;
                if (!actorMaxLvDBDict.ContainsKey(group))
                {
                    actorMaxLvDBDict[group] = 1;
                }
                else
                {
                    actorMaxLvDBDict[group]++;
                }

            }
        }

        /// <summary>
        /// Packs group and level into one key: group 12 with level 7 gives 120007. Keys stay
        /// distinct while the second value is below 10000.
        /// </summary>
        private int ActorKeyCode(int group, int level)
        {
            return group * 10000 + level;
        }

        /// <summary>
        /// Applies the same composite-key filing and per-group counting to the star rows.
        /// </summary>
        private void InitActorStarInfoDB()
        {
            actorMaxStarDBDict.Clear();
            actorStarDBDict.Clear();
            foreach (var kv in DB.GetAll<ActorStarInfoDB>())
            {
                int group = kv.Value.group;
                int star = kv.Value.star;
                actorStarDBDict[ActorKeyCode(group, star)] = kv.Value;
                if (!actorMaxStarDBDict.ContainsKey(group))
                {
                    actorMaxStarDBDict[group] = 1;
                }
                else
                {
                    actorMaxStarDBDict[group]++;
                }
            }
        }

        /// <summary>
        /// Parses each slot row. The races are joined by '=' ("1=2" gives [1, 2]), and the open
        /// condition is two '='-joined numbers for layer and wave; fewer than two parts throws.
        /// cellOpenPass is only appended to, so its positions follow the table's row order.
        /// </summary>
        private void InitActorSlotInfoDB()
        {
            actorSlotDBDict.Clear();
            foreach (var kv in DB.GetAll<ActorSlotInfoDB>())
            {
                var race = new List<int>(2);
                foreach (var r in kv.Value.races.Split("="))
                {
                    race.Add(int.Parse(r));
                }
                actorSlotDBDict.Add(kv.Key, race);
                var openArray = new int[2];
                var openStrArray= kv.Value.openCondition.Split("=");
                openArray[0] = openStrArray[0].ToInt();
                openArray[1] = openStrArray[1].ToInt();
                cellOpenPass.Add(openArray);
            }
        }

        /// <summary>
        /// Attaches the server proto, which marks the actor as owned, and replaces teamIds and
        /// assistTeamIds with lists decoded from the proto bitmasks. Every team whose bit is set in
        /// the leaders mask records this actor's cellId as its leader cell, so a later actor with
        /// the same bit overwrites an earlier one.
        /// </summary>
        private void UpdateActor(ActorInfo info, ActorCardProto proto)
        {
            if (proto != null)
            {
                info.proto = proto;
                info.teamIds = AnalysisTeamID(proto.Team.TeamID);
                info.assistCellId = proto.AssistTeam.Cell;
                info.assistTeamIds = AnalysisTeamID(proto.AssistTeam.TeamID);
                foreach (var team in AnalysisTeamID(proto.Team.Leaders))
                {
                    leaderSetDict[team] = info.cellId;
                }
            }
        }

        private void SetMainSkills()
        {
            // Refills MainSkills from MainActor's activeSpells, in the same '=' format as
            // GetActorSkills. A null MainActor leaves the list untouched.
            if (MainActor == null)
                return;
            MainSkills.Clear();
            foreach (var str in MainActor.db.activeSpells.Split("="))
            {
                MainSkills.Add(int.Parse(str));
            }
        }

        private void InitHd()
        {
            // Builds a fixed node tree: TEAM above ACTOR, and under ACTOR one group node per race
            // (type 1, ids 1..6) and one per wuxing (type 2, ids 1..5). RegisterHD later hangs
            // each actor under its race and wuxing groups, so these nodes must exist first.
            AOT.Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((long)SystemId.TEAM),
               HDManager.GetHDID((long)SystemId.ACTOR), null);

            AOT.Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((long)SystemId.ACTOR),
                HDManager.GetHDID((long)SystemId.ACTOR, 1, 1), null);

            AOT.Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((long)SystemId.ACTOR),
                HDManager.GetHDID((long)SystemId.ACTOR, 1, 2), null);

            AOT.Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((long)SystemId.ACTOR),
                HDManager.GetHDID((long)SystemId.ACTOR, 1, 3), null);

            AOT.Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((long)SystemId.ACTOR),
                HDManager.GetHDID((long)SystemId.ACTOR, 1, 4), null);

            AOT.Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((long)SystemId.ACTOR),
                HDManager.GetHDID((long)SystemId.ACTOR, 1, 5), null);

            AOT.Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((long)SystemId.ACTOR),
                HDManager.GetHDID((long)SystemId.ACTOR, 1, 6), null);

            AOT.Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((long)SystemId.ACTOR),
                HDManager.GetHDID((long)SystemId.ACTOR, 2, 1), null);

            AOT.Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((long)SystemId.ACTOR),
                HDManager.GetHDID((long)SystemId.ACTOR, 2, 2), null);

            AOT.Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((long)SystemId.ACTOR),
                HDManager.GetHDID((long)SystemId.ACTOR, 2, 4), null);

            AOT.Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((long)SystemId.ACTOR),
                HDManager.GetHDID((long)SystemId.ACTOR, 2, 5), null);

            AOT.Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((long)SystemId.ACTOR),
                HDManager.GetHDID((long)SystemId.ACTOR, 2, 3), null);

            //cell
            InitActorItemHd();
        }

        /// <summary>
        /// Adds one node per slot under TEAM, whose check is CheckActorItemHD for that slot, and
        /// registers it for the four actor events listed. Each lambda captures its own foreach
        /// variable, so every node checks its own slot.
        /// </summary>
        public void InitActorItemHd()
        {
            foreach (var cell in actorSlotDBDict.Keys)
            {
                var node = AOT.Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((long)SystemId.TEAM),
               HDManager.GetHDID((long)SystemId.ACTOR, 0, cell), () => { return CheckActorItemHD(cell); });
                node.RegisterEvent(EventId.Actor_GetAll_OK);
                node.RegisterEvent(EventId.Actor_Active_Broadcast);
                node.RegisterEvent(EventId.Actor_AddMember_OK);
                node.RegisterEvent(EventId.Actor_RemoveMember_OK);
            }
        }

        /// <summary>
        /// Registers the actor twice: once under its race group (type 1) and once under its wuxing
        /// group (type 2).
        /// </summary>
        private void RegisterHD(ActorInfo actor)
        {
            RegisterHD(1, actor.db.race, actor);
            RegisterHD(2, actor.db.wuxing, actor);
        }

        /// <summary>
        /// Creates the actor's node beneath the group node (type, type2), with CheckHD as its
        /// check. The node is registered for bag changes of its level-up and star cost items, for
        /// its own level and star upgrades, and for Actor_GetAll_OK. A child node whose check
        /// always returns true is registered for this actor's active broadcast event.
        /// </summary>
        private void RegisterHD(int type, int type2, ActorInfo actor)
        {
            var node = AOT.Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((long)SystemId.ACTOR,type,type2),
                HDManager.GetHDID((long)SystemId.ACTOR, type, type2, actor.db.id), () => { return CheckHD(actor); });
            node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.BagItemChangeEventKey, actor.db.levelUpCostItem));
            node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.BagItemChangeEventKey, actor.db.cost));
            node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.ActorLevelUpgradeEventKey, actor.db.id));
            node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.ActorStarUpgradeEventKey, actor.db.id));
            node.RegisterEvent(EventId.Actor_GetAll_OK);
            AOT.Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((long)SystemId.ACTOR, type, type2, actor.db.id),
                HDManager.GetHDID((long)SystemId.ACTOR, type, type2, actor.db.id, 1), () => { return true; })
                .RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.ActorActiveBroadcastKey, actor.db.id));
        }

        /// <summary>
        /// Applies the same rule as CheckActorCanUpStar: owned, below the star cap, and holding
        /// enough of the cost item for the next star row.
        /// </summary>
        public bool CheckHD(ActorInfo actor)
        {
            if (actor.proto == null)
                return false;

            if (actor.proto.Star < GetMaxStarByGroup(actor.db.starGroup))
            {
                ActorStarInfoDB info = GetStarInfo(actor.db.starGroup, actor.proto.Star + 1);
                if (ManagedSingleton<BagData>.Ins.GetBagItemCount(actor.db.cost) >= info.costCount)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 演员未上阵 且格子类其中一个演员在背包中拥有 显示红点
        /// </summary>
        /// <param name="cell"></param>
        /// <returns></returns>
        private bool CheckActorItemHD(int cell)
        {
            // Only open slots qualify; a shut slot returns false before any team check.
            if (!CellIsOpen(cell))
            {
                return false;
            }

            // Only team 0 is examined, and an occupied cell there gives false.
            if (GetActorByTeamCell(0, cell) != null)
            {
                return false;
            }

            // Each slot is paired with two races: slot 0 checks races 1 and 2, slot 1 checks 3 and
            // 4, and slot 2 checks 5 and 6.
            if (HasActorByRace(cell * 2 + 1))
            {
                return true;
            }
            if (HasActorByRace(cell * 2 + 2))
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// 根据种族查询是否有拥有的演员
        /// </summary>
        /// <param name="race"></param>
        /// <returns></returns>
        public bool HasActorByRace(int race)
        {
            // True as soon as one actor of the race has a proto; unknown races give false.
            if (actorRaceDict.TryGetValue(race, out var actors))
            {
                foreach (var actor in actors)
                {
                    if (actor.proto != null)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        #endregion
    }
}
