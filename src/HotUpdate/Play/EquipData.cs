/*
 * Keeps the client-side state of every equipment entry in the equip table: level, strength, cost
 * figures parsed from the table, and where each piece is worn. Team equipment (equipType 0) sits
 * in per-team three-slot arrays indexed by a cell derived from its race. All other types share one
 * four-slot body array indexed by cell minus 3. Initialize builds the HD node keys, then
 * InitSlotEquip fills the lookup tables once actor data is ready and requests all equipment from
 * the server; later server and UI calls update levels and slots through the Set methods. Attribute
 * sums and best-choice searches rank entries for the HD conditions and the team-optimality checks.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using AOT;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public partial class EquipData : DataSingleton<EquipData>
    {
        /// <summary>
        /// Holds only team equipment (equipType 0), grouped by race; each EquipInfo here is the
        /// same instance held in equipIDDic and equipCellDict.
        /// </summary>
        Dictionary<int, List<EquipInfo>> equipRaceDict = new Dictionary<int, List<EquipInfo>>();
        /// <summary>
        /// Holds every entry grouped by its cell, so cells 0–2 hold team equipment and cells 3–6
        /// hold body equipment.
        /// </summary>
        Dictionary<int, List<EquipInfo>> equipCellDict = new Dictionary<int, List<EquipInfo>>();
        Dictionary<int, EquipInfo> equipIDDic = new Dictionary<int, EquipInfo>();
        /// <summary>
        /// Body slots for cells 3 to 6 at index cell - 3, so the cell-3 helmet lives at index 0.
        /// </summary>
        EquipInfo[] bodyEquipArray = new EquipInfo[4];
        /// <summary>
        /// Maps a team id to its three slots for cells 0–2; InitSlotEquip creates ids 0 to 11, and
        /// the indexer throws for any other id.
        /// </summary>
        Dictionary<int, EquipInfo[]> teamEquipDict = new Dictionary<int, EquipInfo[]>();
        Dictionary<int, EquipDB> equipDBDic;
        /// <summary>
        /// lvUpTempArr and mergeTempArr are held by reference between setQuickArr and the clear
        /// calls; the getters return null before any set and after clearing.
        /// </summary>
        List<int[]> lvUpTempArr;
        List<int[]> mergeTempArr;
        public override void Initialize()
        {
            // Read here because InitSlotEquip, which may run later from the event, iterates this
            // table.
            equipDBDic = DB.GetAll<EquipDB>();
            // InitHd must run first because RegisterHD, called from InitSlotEquip, uses the
            // per-cell sub30 keys that InitHd passes to AddNode.
            InitHd();
            // InitSlotEquip calls ActorData.Ins.GetCellIdByRace, so it waits for Actor_DataInit_Ok
            // when actor data is not ready yet.
            if (ActorData.Ins.Inited) InitSlotEquip();
            else Singleton<EventModule>.Ins.WatchEvent(EventId.Actor_DataInit_Ok, InitSlotEquip, 1);
        }
        public override void Clean()
        {
            // Emptying these matters for a later InitSlotEquip, which uses Dictionary.Add and
            // throws on keys already present.
            equipRaceDict.Clear();
            equipCellDict.Clear();
            equipIDDic.Clear();
            teamEquipDict.Clear();
            // The slots are nulled rather than reallocated, so an array returned earlier by
            // GetBodyEquip shows the cleared state.
            Array.Clear(bodyEquipArray, 0, bodyEquipArray.Length);
            base.Clean();
        }
        public void SetBodyEquip(int equipType, int equipId)
        {
            // An id that is not in equipIDDic returns null here, and nothing changes.
            EquipInfo equip = GetEquipById(equipId);
            if (equip != null)
            {
                equip.isPutOn = true;
                bodyEquipArray[EquipTypeToCell(equipType) - 3] = equip;
            }
        }
        public EquipInfo[] GetBodyEquip()
        {
            // Returns the live array, so callers see later slot changes, and any write by a caller
            // changes this state.
            return bodyEquipArray;
        }
        public EquipInfo GetBodyEquipByIndex(int idx)
        {
            return bodyEquipArray[idx];
        }

        /// <summary>
        /// Applies server values to one entry. AnalysisTeamID decodes teamId into the list of teams
        /// wearing the entry, and the entry is placed in each of those teams' arrays at its cell.
        /// The id must exist in equipIDDic, or the indexer throws.
        /// </summary>
        public void SetEquipSvrData(int id, int lv, int strength, int teamId = 0)
        {
            EquipInfo newEquipInfo = equipIDDic[id];
            newEquipInfo.lv = lv;
            newEquipInfo.strength = strength;

            // Replaces the teams list outright instead of merging it with the old one.
            newEquipInfo.teams = ActorData.AnalysisTeamID(teamId);
            foreach (var item in newEquipInfo.teams)
            {
                if (teamEquipDict[item].Length <= newEquipInfo.cell)
                {
                    LogUtil.LogError($"装备越界 length={teamEquipDict[item].Length} id={newEquipInfo.db.id}  cell={newEquipInfo.cell}");

                }
                teamEquipDict[item][newEquipInfo.cell] = newEquipInfo;
            }
            // After this call lv is at least 1, because ResetNumOfEquip raises level 0 to 1.
            ResetNumOfEquip(id);
        }

        /// <summary>
        /// An unknown team id gets a fresh empty three-slot array that is not stored, so writes to
        /// it are lost.
        /// </summary>
        public EquipInfo[] GetEquipByTeamId(int teamId)
        {
            if (teamEquipDict.ContainsKey(teamId))
            {
                return teamEquipDict[teamId];
            }
            else
            {
                return new EquipInfo[3];
            }
        }
        /// <summary>
        /// First searches the team's slots for an entry whose race has the same attackRangeType as
        /// info's race. If none matches, it looks for a body slot with the same equipType. Returns
        /// null when neither search matches.
        /// </summary>
        public EquipInfo GetEquip(int teamId, EquipInfo info)
        {
            if (teamEquipDict.ContainsKey(teamId))
            {

                var equips = teamEquipDict[teamId];
                foreach (var item in equips)
                {
                    if (item != null)
                    {
                        if (info.db.race == 0)
                        {
                            // With race 0 the team scan ends at the first non-null slot, and only
                            // the body-slot search remains.
                            break;
                        }
                        if (DB.Get<RaceDB>(info.db.race).attackRangeType == DB.Get<RaceDB>(item.db.race).attackRangeType)
                        {
                            return item;
                        }
                    }
                }
            }
            var bodyEquips = bodyEquipArray;
            foreach (var item in bodyEquips)
            {
                if (item != null)
                {
                    if (item.db.equipType == info.db.equipType)
                    {
                        return item;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Marks an entry as obtained: level 0 becomes level 1 with strength 0, and entries already
        /// at level 1 or above are left alone. A missing id throws at the indexer.
        /// </summary>
        void ResetNumOfEquip(int id)
        {
            EquipInfo info = equipIDDic[id];
            if (info != null)
            {
                if (info.lv == 0)
                {
                    info.lv = 1;
                    info.strength = 0;
                }
            }
        }
        /// <summary>
        /// Raises both the entry with id - 1 and the entry with id to at least level 1.
        /// </summary>
        public void SetEquipComposeSucc(int id)
        {
            ResetNumOfEquip(id - 1);
            ResetNumOfEquip(id);
        }
        /// <summary>
        /// For body equipment, the entry replaces the occupant of slot cell - 3 and the isPutOn
        /// flag moves to it. For team equipment, teamId is removed from the previous occupant's
        /// teams list and added to the new entry's list.
        /// </summary>
        public void SetEquipPutOn(int id, int teamId)
        {
            EquipInfo equipInfo = equipIDDic[id];
            if (equipInfo.db.equipType != 0)
            {
                if (bodyEquipArray[equipInfo.cell - 3] != null)
                {
                    bodyEquipArray[equipInfo.cell - 3].isPutOn = false;
                }
                equipInfo.isPutOn = true;
                bodyEquipArray[equipInfo.cell - 3] = equipInfo;
            }
            else
            {
                if (teamEquipDict.TryGetValue(teamId, out var teamEquipArray))
                {
                    if (teamEquipArray[equipInfo.cell] != null)
                    {
                        teamEquipArray[equipInfo.cell].teams.Remove(teamId);
                    }
                }
                equipInfo.teams.Add(teamId);
                if (teamEquipDict[teamId].Length <= equipInfo.cell)
                {
                    LogUtil.LogError($"装备越界 length={teamEquipDict[teamId].Length} id={equipInfo.db.id}  cell={equipInfo.cell}");

                }
                teamEquipDict[teamId][equipInfo.cell] = equipInfo;
            }
        }

        /// <summary>
        /// Clears the slot that the entry's cell maps to. For team equipment it removes teamId from
        /// whichever entry occupies that slot, and that entry can differ from id.
        /// </summary>
        public void SetEquipTakeOff(int id, int teamId)
        {
            EquipInfo equipInfo = equipIDDic[id];
            if (equipInfo.db.equipType != 0)
            {
                if (bodyEquipArray[equipInfo.cell - 3] != null)
                {
                    bodyEquipArray[equipInfo.cell - 3].isPutOn = false;
                }
                bodyEquipArray[equipInfo.cell - 3] = null;
            }
            else
            {
                if (teamEquipDict.TryGetValue(teamId, out var teamEquipArray))
                {
                    if (teamEquipArray[equipInfo.cell] != null)
                    {
                        teamEquipArray[equipInfo.cell].teams.Remove(teamId);
                    }
                }
                if (teamEquipDict[teamId].Length <= equipInfo.cell)
                {
                    LogUtil.LogError($"装备越界 length={teamEquipDict[teamId].Length} id={equipInfo.db.id}  cell={equipInfo.cell}");

                }
                teamEquipDict[teamId][equipInfo.cell] = null;
            }
        }

        /// <summary>
        /// Stores both lists by reference without copying them.
        /// </summary>
        public void setQuickArr(List<int[]> LvupArr, List<int[]> mergeArr)
        {
            lvUpTempArr = LvupArr;
            mergeTempArr = mergeArr;
        }
        public List<int[]> getLvupArr() { return lvUpTempArr; }
        public List<int[]> getMergeArr() { return mergeTempArr; }
        public void clearLvupArr() { lvUpTempArr = null; }
        public void clearMergeArr() { mergeTempArr = null; }
        /// <summary>
        /// Forces level 1 and strength 0, so the ResetNumOfEquip call that follows changes nothing.
        /// </summary>
        public void SetEquipActive(int id)
        {
            EquipInfo equipInfo = equipIDDic[id];
            equipInfo.lv = 1;
            equipInfo.strength = 0;
            ResetNumOfEquip(id);
        }
        /// <summary>
        /// If the entry is still at level 0, ResetNumOfEquip lifts it to level 1 and sets strength
        /// back to 0. The passed strength is kept only for entries that are already active.
        /// </summary>
        public void SetEquipStrengthUp(int id, int strength)
        {
            equipIDDic[id].strength = strength;
            ResetNumOfEquip(id);
        }
        /// <summary>
        /// Sets the level with no reset afterwards, so passing 0 leaves the entry inactive.
        /// </summary>
        public void SetEquipLvUp(int id, int lv)
        {
            equipIDDic[id].lv = lv;
        }
        /// <summary>
        /// Team equipment takes its cell from its race through ActorData; every other type maps to
        /// cells 3–6 through EquipTypeToCell.
        /// </summary>
        public int GetEquipCell(int equipType, int race)
        {
            if (equipType == 0)
            {
                return ActorData.Ins.GetCellIdByRace(race);
            }
            else
            {
                return EquipTypeToCell(equipType);
            }
        }
        void InitSlotEquip()
        {
            // Creates slot arrays for team ids 0–11; Add throws if Clean has not emptied
            // teamEquipDict since the last run.
            for (int i = 0; i < 12; i++)
            {
                teamEquipDict.Add(i, new EquipInfo[3]);
            }
            foreach (var item in equipDBDic)
            {
                // strengthCost and upgradeCost are each split on "=" into three integers: the item
                // id, the base amount, and a parameter or cap. int.Parse throws if a part is
                // missing or is not numeric.
                EquipInfo info = new EquipInfo() {
                    lv = 0,
                    strength = 0,
                    db = item.Value,
                    cell = item.Value.equipType == 0 ? ActorData.Ins.GetCellIdByRace(item.Value.race) : EquipTypeToCell(item.Value.equipType),
                    strengthCostId = int.Parse(item.Value.strengthCost.Split("=")[0]),
                    strengthCostNum = int.Parse(item.Value.strengthCost.Split("=")[1]),
                    strengthParam = int.Parse(item.Value.strengthCost.Split("=")[2]),
                    upgradeCostId = int.Parse(item.Value.upgradeCost.Split("=")[0]),
                    upgradeCostNum = int.Parse(item.Value.upgradeCost.Split("=")[1]),
                    maxUpgradeCostNum = int.Parse(item.Value.upgradeCost.Split("=")[2]),
                };
                // Keys come straight from the table dictionary, so Add sees no duplicates here.
                equipIDDic.Add(item.Key, info);
                RegisterHD(info);
                if (!equipCellDict.ContainsKey(info.cell))
                {
                    equipCellDict.Add(info.cell, new List<EquipInfo>());
                }
                // The list is created on first use of a cell, so GetEquipByCell returns this
                // shared list from then on.
                equipCellDict[info.cell].Add(info);

                // Only team equipment goes into the race index; body equipment can be found by
                // cell only.
                if (info.db.equipType == 0)
                {
                    if (!equipRaceDict.ContainsKey(info.db.race))
                    {
                        equipRaceDict.Add(info.db.race, new List<EquipInfo>());
                    }
                    equipRaceDict[info.db.race].Add(info);
                }
            }
            // The request for all equipment goes out only after equipIDDic and teamEquipDict are
            // filled, and SetEquipSvrData indexes both directly.
            EquipRequester.Ins.Initialize();
        }

        /// <summary>
        /// Returns the stored list itself, so callers must not modify it; a cell with no entries
        /// yields a new empty list.
        /// </summary>
        public List<EquipInfo> GetEquipByCell(int cell)
        {
            if (equipCellDict.TryGetValue(cell, out var list))
            {
                return list;
            }
            return new List<EquipInfo>();
        }
        /// <summary>
        /// Same contract as GetEquipByCell, keyed by race and covering team equipment only.
        /// </summary>
        public List<EquipInfo> GetEquipByRace(int race)
        {
            if (equipRaceDict.TryGetValue(race, out var list))
            {
                return list;
            }
            return new List<EquipInfo>();
        }
        public EquipInfo GetEquipById(int id)
        {
            if (equipIDDic.ContainsKey(id))
            {
                return equipIDDic[id];
            }
            return null;
        }
        /// <summary>
        /// Computes strengthCostNum × (strengthParam / 10000)^strength, truncated to long. For
        /// example, 100 with strengthParam 11000 and strength 2 gives 100 × 1.1² = 121; at strength
        /// 0 the cost is strengthCostNum itself.
        /// </summary>
        public long GetNeedGold(EquipInfo info)
        {
            return (long)(info.strengthCostNum * Math.Pow(info.strengthParam / 10000d, info.strength));
        }
        /// <summary>
        /// Grows linearly with the next level and is capped. With upgradeCostNum 5 at lv 3 it gives
        /// 5 × 4 = 20, and a maxUpgradeCostNum of 15 caps that at 15.
        /// </summary>
        public int GetNeedMatNum(EquipInfo info)
        {
            return Math.Min(info.upgradeCostNum * (info.lv + 1), info.maxUpgradeCostNum);
        }
        /// <summary>
        /// For each attribute key, adds three tables: the initial value, growth × (lv − 1), and
        /// strength growth × strength. For example, lv 3 with strength 2 gives init + 2 × growth +
        /// 2 × strengthGrowth. A null entry returns an empty dictionary.
        /// </summary>
        public Dictionary<int, BigInt> GetGrowthAttrValue(EquipInfo equipInfo)
        {
            Dictionary<int, BigInt> dic = new Dictionary<int, BigInt>();
            if (equipInfo == null)
            {
                return dic;
            }
            // Levels 0 and 1 both give n = 0, so only the initial and strength parts count at
            // those levels.
            int n = equipInfo.lv > 0 ? equipInfo.lv - 1 : 0;
            if (equipInfo.db.GROWTH_INIT_AttributeStruct != null)
            {
                foreach (var item in equipInfo.db.GROWTH_INIT_AttributeStruct)
                {
                    if (dic.ContainsKey(item.Key))
                    {
                        dic[item.Key] += item.Value;
                    }
                    else
                    {
                        // The first value for a key is stored as a clone, not as the table's own
                        // instance.
                        dic[item.Key] = item.Value.Clone();
                    }
                }
            }
            if (equipInfo.db.GROWTH_AttributeStruct != null)
            {
                foreach (var item in equipInfo.db.GROWTH_AttributeStruct)
                {
                    if (dic.ContainsKey(item.Key))
                    {
                        dic[item.Key] += item.Value * n;
                    }
                    else
                    {
                        dic[item.Key] = item.Value * n;
                    }
                }
            }
            if (equipInfo.db.STRENGTH_GROWTH_AttributeStruct != null)
            {
                foreach (var item in equipInfo.db.STRENGTH_GROWTH_AttributeStruct)
                {
                    if (dic.ContainsKey(item.Key))
                    {
                        dic[item.Key] += item.Value * equipInfo.strength;
                    }
                    else
                    {
                        dic[item.Key] = item.Value * equipInfo.strength;
                    }
                }
            }
            return dic;
        }
        /// <summary>
        /// Uses the same three-part sum as GetGrowthAttrValue, but reads the FIGHT tables.
        /// </summary>
        public Dictionary<int, BigInt> GetFightAttrValue(EquipInfo equipInfo)
        {
            Dictionary<int, BigInt> dic = new Dictionary<int, BigInt>();
            if (equipInfo == null)
            {
                return dic;
            }
            int n = equipInfo.lv > 0 ? equipInfo.lv - 1 : 0;
            if (equipInfo.db.FIGHT_INIT_AttributeStruct != null)
            {
                foreach (var item in equipInfo.db.FIGHT_INIT_AttributeStruct)
                {
                    if (dic.ContainsKey(item.Key))
                    {
                        dic[item.Key] += item.Value;
                    }
                    else
                    {
                        dic[item.Key] = item.Value.Clone();
                    }
                }
            }
            if (equipInfo.db.FIGHT_AttributeStruct != null)
            {
                foreach (var item in equipInfo.db.FIGHT_AttributeStruct)
                {
                    if (dic.ContainsKey(item.Key))
                    {
                        dic[item.Key] += item.Value * n;
                    }
                    else
                    {
                        dic[item.Key] = item.Value * n;
                    }
                }
            }
            if (equipInfo.db.STRENGTH_FIGHT_AttributeStruct != null)
            {
                foreach (var item in equipInfo.db.STRENGTH_FIGHT_AttributeStruct)
                {
                    if (dic.ContainsKey(item.Key))
                    {
                        dic[item.Key] += item.Value * equipInfo.strength;
                    }
                    else
                    {
                        dic[item.Key] = item.Value * equipInfo.strength;
                    }
                }
            }
            return dic;
        }
        /// <summary>
        /// Adds every attribute value of every active entry (lv &gt; 0) into one BigInt, ignoring
        /// attribute keys.
        /// </summary>
        public BigInt GetAllEquipGrowthSumAttr()
        {
            BigInt value = new BigInt(0);
            foreach (EquipInfo p in equipIDDic.Values)
            {
                if (p.lv > 0)
                {
                    var attrList = GetGrowthAttrValue(p);
                    foreach (var item in attrList)
                    {
                        value.Add(item.Value);
                    }
                }
            }
            return value;
        }
        /// <summary>
        /// Collapses the fight attributes into one total, which is used to rank entries against
        /// each other.
        /// </summary>
        public BigInt GetCompareAttrValue(EquipInfo equipInfo)
        {
            var attrList = GetFightAttrValue(equipInfo);
            BigInt value = new BigInt(0);
            foreach (var item in attrList)
            {
                value += item.Value;
            }
            return value;
        }
        /// <summary>
        /// Cells 3, 4 and 5 map to helmet, armor and necklace; any other cell, including team cells
        /// 0–2, gives Ring.
        /// </summary>
        public int CellToEquipType(int cell)
        {
            EquipType equipType = EquipType.Ring;
            if (cell == 3)
            {
                equipType = EquipType.Helmet;
            }
            else if (cell == 4)
            {
                equipType = EquipType.Armor;
            }
            else if (cell == 5)
            {
                equipType = EquipType.Necklace;
            }
            return (int)equipType;
        }
        /// <summary>
        /// Works as the inverse of CellToEquipType; unknown types also fall through to cell 6.
        /// </summary>
        public int EquipTypeToCell(int equipType)
        {
            switch (equipType)
            {
                case (int)EquipType.Helmet: return 3;
                case (int)EquipType.Armor: return 4;
                case (int)EquipType.Necklace: return 5;
                case (int)EquipType.Ring: return 6;
            }
            return 6;
        }
        /// <summary>
        /// For team cell c the candidate races are 2c+1 and 2c+2, so cell 1 gives races 3 and 4.
        /// Each race scores (10000 + all actor growth + its best actor) × (10000 + all equipment
        /// growth + its best equipment), and the higher-scoring race wins if it has an actor.
        /// </summary>
        public void GetMaxGroupByCell(int cell, out ActorInfo actor, out EquipInfo equip, out BigInt sumAttr, int exaltWuxing = 0, int[] limitRace = null, int limitWuxing = 0)
        {
            BigInt actorAllAttr = ActorData.Ins.GetAllActorGrowthSumAttr();
            BigInt equipAllAttr = GetAllEquipGrowthSumAttr();
            var actorByMax1 = ActorData.Ins.GetMaxAttrActorByRace(cell * 2 + 1, out var maxActorValue1, exaltWuxing, limitRace, limitWuxing);
            var actorByMax2 = ActorData.Ins.GetMaxAttrActorByRace(cell * 2 + 2, out var maxActorValue2, exaltWuxing, limitRace, limitWuxing);
            var equips1 = GetMaxEquipByRace(cell * 2 + 1, out var maxEquipValue1);
            var equips2 = GetMaxEquipByRace(cell * 2 + 2, out var maxEquipValue2);
            var sum1 = (10000 + actorAllAttr + maxActorValue1) * (10000 + equipAllAttr + maxEquipValue1);
            var sum2 = (10000 + actorAllAttr + maxActorValue2) * (10000 + equipAllAttr + maxEquipValue2);

            // Equal sums make flag false, so a tie goes to the second race.
            var flag = sum1 > sum2;

            // If the higher-scoring race has no actor, the later branches fall back to the other
            // race. If neither race has an actor, every output is null or zero.
            if (flag && actorByMax1 != null)
            {
                actor = actorByMax1;
                equip = equips1;
                sumAttr = sum1;
            }
            else if (!flag && actorByMax2 != null)
            {
                actor = actorByMax2;
                equip = equips2;
                sumAttr = sum2;
            }
            else if (actorByMax1 == null && actorByMax2 != null)
            {
                actor = actorByMax2;
                equip = equips2;
                sumAttr = sum2;
            }
            else if (actorByMax1 != null && actorByMax2 == null)
            {
                actor = actorByMax1;
                equip = equips1;
                sumAttr = sum1;
            }
            else
            {
                actor = null;
                equip = null;
                sumAttr = new BigInt(0);
            }
        }
        /// <summary>
        /// For each race in RaceDB, keeps the active entry with the highest quality, and the first
        /// one found wins a tie; a race with no active entry maps to null.
        /// </summary>
        public Dictionary<int, EquipInfo> GetMaxQualityEquip()
        {
            Dictionary<int, EquipInfo> res = new Dictionary<int, EquipInfo>();
            foreach (var key in DB.GetAll<RaceDB>().Keys)
            {
                int currentQuality = -1;
                EquipInfo maxEquip = null;
                foreach (var equipInfo in GetEquipByRace(key))
                {
                    if (equipInfo.lv > 0)
                    {
                        if (currentQuality == -1 || equipInfo.db.quality > currentQuality)
                        {
                            maxEquip = equipInfo;
                            currentQuality = equipInfo.db.quality;
                        }
                    }
                }
                res.Add(key, maxEquip);
            }
            return res;
        }
        public EquipInfo GetMaxEquipByCell(int cell, out BigInt attrValue)
        {
            return GetEquipInfo(GetEquipByCell(cell), out attrValue);
        }
        public EquipInfo GetMaxEquipByRace(int race, out BigInt attrValue)
        {
            return GetEquipInfo(GetEquipByRace(race), out attrValue);
        }

        /// <summary>
        /// Picks the active entry with the highest GetCompareAttrValue, and a tie goes to the
        /// larger db.id. Returns null with attrValue 0 when no entry is active.
        /// </summary>
        EquipInfo GetEquipInfo(List<EquipInfo> equips, out BigInt attrValue)
        {
            EquipInfo maxEquip = null;
            attrValue = new BigInt(0);
            foreach (var equipInfo in equips)
            {
                if (equipInfo.lv > 0)
                {
                    BigInt value = GetCompareAttrValue(equipInfo);
                    if (maxEquip == null || attrValue < value)
                    {
                        maxEquip = equipInfo;
                        attrValue = value;
                    }
                    else if (attrValue == value)
                    {
                        if (maxEquip.db.id < equipInfo.db.id)
                        {
                            maxEquip = equipInfo;
                        }
                    }
                }
            }
            return maxEquip;
        }

        public bool CheckCanMerge()
        {
            return false;
        }
        public bool CheckCanUpgrade()
        {
            return false;
        }

        /// <summary>
        /// Returns true only when, for every open team cell 0–2, the team already holds the actor
        /// and equipment that GetMaxGroupByCell picks. Cells with no best choice pass, and the
        /// comparison is by reference.
        /// </summary>
        public bool CheckIsMaxTeamGroup(int teamId, int exaltWuxing = 0, int[] limitRace = null, int limitWuxing = 0)
        {
            var equips = teamEquipDict[teamId];
            var actors = ActorData.Ins.GetActorsByTeam(teamId);
            for (int i = 0; i < 3; i++)
            {
                if (ActorData.Ins.CellIsOpen(i))
                {
                    GetMaxGroupByCell(i, out var actorByMax, out var equip, out var sumAttr, exaltWuxing, limitRace, limitWuxing);
                    if ((actorByMax != null && actors[i] == null) || (actorByMax != null && actorByMax != actors[i]))
                    {
                        return false;
                    }
                    if ((equip != null && equips[i] == null) || (equip != null && equip != equips[i]))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Returns false when the actor's race is in race or its wuxing equals wuxing, and true
        /// otherwise.
        /// </summary>
        bool Filter(ActorInfo actor, int[] race, int wuxing)
        {
            if (race != null)
            {
                if (race.Contains(actor.db.race))
                {
                    return false;
                }
            }
            if (actor.db.wuxing == wuxing)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs the same check for body cells 3–6, comparing each slot with GetMaxEquipByCell.
        /// </summary>
        public bool CheckIsMaxBodyEquipGroup()
        {
            for (int i = 0; i < 4; i++)
            {
                EquipInfo equip = GetMaxEquipByCell(i + 3, out var maxEquipValue);
                if ((equip != null && bodyEquipArray[i] == null) || equip != null && equip != bodyEquipArray[i])
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Calls AddNode for the sub30 key under key 10. Then, for each of cells 0–6, it adds a
        /// per-cell sub30 key and a cell node whose condition is CheckEquipItemHD. It also adds one
        /// node whose condition is CheckAutoButtonHD, and registers the listed events on each node.
        /// </summary>
        public void InitHd()
        {
            Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(10), HDManager.GetHDID((int)SubSystemDefine.sub30));
            for (int i = 0; i < 7; i++)
            {
                Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((int)SubSystemDefine.sub30), HDManager.GetHDID((int)SubSystemDefine.sub30, i));
                // The for-loop variable is shared across iterations, so the lambda captures this
                // copy to keep each node's own cell.
                int cellIndex = i;
                var node = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(10), HDManager.GetHDID(10, 0, i), () => {
                    return CheckEquipItemHD(cellIndex);
                });
                node.RegisterEvent(EventId.Call_Ok);
                node.RegisterEvent(CoreEventCode.Scene_FirstEnter);
                node.RegisterEvent(EventId.Equip_Strength_OK);
                node.RegisterEvent(EventId.Equip_LvUp_OK);
                node.RegisterEvent(EventId.Equip_PutOn_OK);
                node.RegisterEvent(EventId.Equip_TakeOff_OK);
            }
            var node1 = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(10), HDManager.GetHDID(10, 0, 0, 0), CheckAutoButtonHD);
            node1.RegisterEvent(EventId.Actor_Change_Ok);
            node1.RegisterEvent(EventId.Actor_LevelUpgrade_OK);
            node1.RegisterEvent(EventId.Actor_RemoveMember_Main);
            node1.RegisterEvent(EventId.Actor_TramChange_Ok);
            node1.RegisterEvent(EventId.Actor_StarUpgrade_OK);
            node1.RegisterEvent(EventId.Actor_AddMember_OK);
            node1.RegisterEvent(CoreEventCode.Scene_FirstEnter);
            node1.RegisterEvent(EventId.Equip_PutOn_OK);
            node1.RegisterEvent(EventId.Equip_TakeOff_OK);
            node1.RegisterEvent(EventId.WeaponSpirit_PutOnOk);
            node1.RegisterEvent(EventId.WeaponSpirit_TakeOffOk);
            node1.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.BagItemTypeChangeEventKey, 9));
            node1.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.BagItemTypeChangeEventKey, 10));
        }
        /// <summary>
        /// Adds one node per entry under its cell's sub30 key, with CheckEquipHD as the condition
        /// and events for changes to its upgrade material and to its cell.
        /// </summary>
        void RegisterHD(EquipInfo equip)
        {
            var node = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((int)SubSystemDefine.sub30, equip.cell), HDManager.GetHDID((int)SubSystemDefine.sub30, equip.cell, equip.db.id), () =>
            {
                return CheckEquipHD(equip);
            });

            node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.BagItemChangeEventKey, equip.upgradeCostId));
            node.RegisterEvent(EventId.Equip_Quick_OK);
            node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.EquipCellActiveEventKey, equip.cell));
            node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.EquipCellPutOnEventKey, equip.cell));
            node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.EquipCellLvUpEventKey, equip.cell));
            node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.EquipCellStrengthEventKey, equip.cell));
            node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.EquipCellComposeEventKey, equip.cell));
        }
        /// <summary>
        /// Returns true only for an active entry that is the best choice for its race or cell and
        /// is not the one currently worn. Team equipment counts only when the main team's actor in
        /// that cell has the entry's race.
        /// </summary>
        bool CheckEquipHD(EquipInfo equip)
        {
            if (equip == null || equip.lv == 0)
            {
                return false;
            }
            EquipInfo on = null;
            if (equip.db.equipType == 0)
            {
                if (ActorData.Ins.MainTeam[equip.cell] != null && ActorData.Ins.MainTeam[equip.cell].db.race == equip.db.race)
                {
                    if (teamEquipDict.TryGetValue(ActorData.Ins.MainTeamId, out var use))
                    {
                        if (teamEquipDict[ActorData.Ins.MainTeamId].Length <= equip.cell)
                        {
                            LogUtil.LogError($"装备越界 length={teamEquipDict[ActorData.Ins.MainTeamId].Length} id={equip.db.id}  cell={equip.cell}");

                        }
                        on = use[equip.cell];
                    }
                    var needValue = GetMaxEquipByRace(equip.db.race, out var needAttr);
                    if (needValue != null && (on == null || on.db.id != needValue.db.id) && needValue.db.id == equip.db.id)
                    {
                        return true;
                    }
                }
            }
            else
            {
                on = bodyEquipArray[equip.cell - 3];
                var needValue = GetMaxEquipByCell(equip.cell, out var needAttr);
                if (needValue != null)
                {
                    if (on == null || on.db.id != needValue.db.id)
                    {
                        if (needValue.db.id == equip.db.id)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;

        }
        /// <summary>
        /// Returns true when either the main team or the body slots differ from the best choices.
        /// </summary>
        bool CheckAutoButtonHD()
        {
            if (!CheckIsMaxTeamGroup(ActorData.Ins.MainTeamId))
            {
                return true;
            }
            if (!CheckIsMaxBodyEquipGroup())
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 判断穿戴按钮hd
        /// </summary>
        bool CheckEquipItemHD(int cell)
        {
            // A team cell needs the cell to be open, an empty slot in team 0, and, for race 2c+1
            // or 2c+2, both an active entry and an actor of that race. A body cell needs an empty
            // slot and any active entry in the cell.
            if (cell < 3)
            {
                if (!ActorData.Ins.CellIsOpen(cell))
                {
                    return false;
                }
                if (GetEquipByTeamId(0)[cell] != null)
                {
                    return false;
                }
                int race = cell * 2 + 1;
                if (HasEquipByRace(race) && ActorData.Ins.HasActorByRace(race))
                {
                    return true;
                }
                race = cell * 2 + 2;
                if (HasEquipByRace(race) && ActorData.Ins.HasActorByRace(race))
                {
                    return true;
                }
                return false;
            }
            if (GetBodyEquip()[cell - 3] != null)
            {
                return false;
            }
            return HasEquipByCell(cell);
        }
        /// <summary>
        /// 判断指定种族是否有已激活装备
        /// </summary>
        public bool HasEquipByRace(int race)
        {
            List<EquipInfo> list = GetEquipByRace(race);
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].lv > 0)
                {
                    return true;
                }
            }
            return false;
        }

        bool HasEquipByCell(int cell)
        {
            List<EquipInfo> list = GetEquipByCell(cell);
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].lv > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Counts equipment on the main team and in the body slots whose equipType matches type (-1
        /// matches any) and whose quality is at least qua, then compares that count with num. For
        /// example, type -1, qua 3, num 2 is met by any two worn pieces of quality 3 or more.
        /// </summary>
        public bool IsConditionOk(int type, int num, int qua)
        {
            int hasCount = 0;
            var teamEquip = teamEquipDict[ActorData.Ins.MainTeamId];
            foreach (var item in teamEquip)
            {
                if (item != null)
                {
                    if (type == -1 || type == item.db.equipType)
                    {
                        if (item.db.quality >= qua)
                        {
                            hasCount++;
                        }
                    }
                }
            }
            foreach (var item in bodyEquipArray)
            {
                if (item != null)
                {
                    if (type == -1 || type == item.db.equipType)
                    {
                        if (item.db.quality >= qua)
                        {
                            hasCount++;
                        }
                    }
                }
            }
            return hasCount >= num;
        }
    }
}
