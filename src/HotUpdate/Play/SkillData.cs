/*
 * Holds every skill of every race, built once from the active and passive skill tables, and
 * answers the game's queries about it. Initialize first hooks the skill menu and per-race tabs
 * into the red-dot tree, then builds one Skill per race, type and kind, putting display-area "3"
 * skills into GrowSkills with a red-dot node. Most lookups scan one race's list in a straight line
 * and take the first match by Type. Skill-point totals per race sit beside the skills, and level
 * changes, cooldowns, resets and refundable points all go through the per-race lists; Clean
 * empties all of it.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.Play;
using UnityEngine;


namespace HotUpdate.Play
{
    public class SkillData : DataSingleton<SkillData>
    {
        /// <summary>
        /// Each race's list holds every active and passive skill of that race, in table order, with
        /// at most one entry per type for each kind.
        /// </summary>
        private readonly Dictionary<int /* race */, List<Skill>> skills = new Dictionary<int, List<Skill>>();
        /// <summary>
        /// Subset of the race lists whose description's showArea contains "3"; these share the same
        /// Skill instances as the race lists.
        /// </summary>
        public Dictionary<int, List<Skill>> GrowSkills { get; private set; } = new Dictionary<int, List<Skill>>();
        public Dictionary<int, List<Skill>> MasterSkills { get; private set; } = new Dictionary<int, List<Skill>>();

        /// <summary>
        /// Keyed by race; InitSkill adds a 0 entry for each race that has at least one skill, and
        /// SetSkillPoint only overwrites entries that already exist.
        /// </summary>
        public Dictionary<int, int> SkillPoint { get; private set; } = new Dictionary<int, int>();

        /// <summary>
        /// InitHd runs first; the grow-skill nodes that InitSkills adds use the per-race tab node
        /// it creates as their parent.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            InitHd();
            InitSkills();
        }

        public override void Clean()
        {
            SkillPoint.Clear();
            skills.Clear();
            MasterSkills.Clear();
            GrowSkills.Clear();
            base.Clean();
        }

        /// <summary>
        /// Returns the first skill of the race whose Type matches, or null when the race or the
        /// type is unknown.
        /// </summary>
        public Skill GetSkillByType(int race, int type)
        {
            if (skills.TryGetValue(race, out List<Skill> skillList))
            {
                Skill info = null;
                foreach (var item in skillList)
                {
                    if (item.Type == type)
                    {
                        info = item;
                        break;
                    }
                }
                return info;
            }

            return null;
        }

        /// <summary>
        /// Same scan as GetSkillByType, but it matches the skill's invertType from its Info row
        /// instead of its own Type.
        /// </summary>
        public Skill GetInverSkill(int race, int type)
        {
            if (skills.TryGetValue(race, out List<Skill> skillList))
            {
                Skill info = null;
                foreach (var item in skillList)
                {
                    if (item.Info.invertType == type)
                    {
                        info = item;
                        break;
                    }
                }
                return info;
            }

            return null;
        }

        /// <summary>
        /// Keeps skills with a type below 2000 that are neither counter nor common skills. An
        /// unknown race gives null, while a known race with no match gives an empty list.
        /// </summary>
        public List<Skill> GetActiveSkills(int race)
        {
            if (skills.TryGetValue(race, out List<Skill> skillList))
            {
                List<Skill> res = new List<Skill>();
                foreach (var item in skillList)
                {
                    bool check1 = item.Type < 2000;
                    bool check2 = item.IsCounterSkill == false;
                    bool check3 = item.Common == false;
                    if (check1 && check2 && check3)
                    {
                        res.Add(item);
                    }
                }
                return res;
            }

            return null;
        }

        /// <summary>
        /// A common skill counts as learned only above level 1, so its starting level does not
        /// count. Any other skill counts once it is active.
        /// </summary>
        public bool HasLearnedSkill(int race)
        {
            if (skills.TryGetValue(race, out List<Skill> skillList))
            {
                bool res = false;
                foreach (var item in skillList)
                {
                    if (item.Common)
                    {
                        if (item.Level > 1)
                        {
                            res = true;
                            break;
                        }
                    }
                    else
                    {
                        if (item.IsActive)
                        {
                            res = true;
                            break;
                        }
                    }
                }
                return res;
            }

            return false;
        }

        public bool IsLearnedPassiveSkill(int race, int type)
        {
            // Callers pass the raw table type; it is converted the same way InitSkill converts
            // passive types before storing them, so the comparison lines up.
            type = PassiveSkill.GetType(type);
            if (skills.TryGetValue(race, out List<Skill> skillList))
            {
                bool res = false;
                foreach (var item in skillList)
                {
                    if (item.Type == type)
                    {
                        res = item.IsActive;
                        break;
                    }
                }
                return res;
            }

            return false;
        }

        /// <summary>
        /// Sets every skill of the race back to level 0 through Skill.Replace. No level-change
        /// event is raised, unlike the Replace overload below.
        /// </summary>
        public void ResetSkill(int race)
        {
            if (skills.TryGetValue(race, out List<Skill> skillList))
            {
                foreach (var item in skillList)
                {
                    item.Replace(0);
                }
            }
        }

        /// <summary>
        /// Adds up the upgrade cost of every level a resetable skill has reached, from its current
        /// level down to 1. Level 1 is left out for common skills and for skills marked free.
        /// Example: a resetable, non-common, non-free skill at level 3 returns the costs of levels
        /// 3, 2 and 1; a common one at level 3 returns only the costs of levels 3 and 2.
        /// </summary>
        public int GetReturnSkillPoint(int race)
        {
            int point = 0;
            if (skills.TryGetValue(race, out List<Skill> skillList))
            {
                foreach (var item in skillList)
                {
                    for (int i = item.Level; i >= 1; --i)
                    {
                        if (item.Info.resetable == 1)
                        {
                            if (!item.Common && item.Info.free != 1 || i != 1)
                            {
                                SkillInfoDB infoDb;
                                // Passive rows are keyed by the real type from GetRealType, not
                                // the converted type stored on the skill, so the DB id must be
                                // built from it.
                                if (item is PassiveSkill)
                                    infoDb = DB.Get<PassiveSkillInfoDB>(DBId.GetId(race, PassiveSkill.GetRealType(item.Type), i));
                                else
                                    infoDb = DB.Get<SkillInfoDB>(DBId.GetId(race, item.Type, i));
                                point += infoDb.upgradeSpellPointCost;
                            }
                        }
                    }
                }
            }


            return point;
        }

        /// <summary>
        /// Passes 0 as the cooldown start time to every skill of every race.
        /// </summary>
        public void ClearSkillCD()
        {
            foreach (var item in skills)
            {
                foreach (var item2 in item.Value)
                {
                    item2.RefreshCD(0);
                }
            }
        }

        public void ClearSkillCD(int race)
        {
            if (skills.TryGetValue(race, out List<Skill> skillList))
            {
                foreach (var item in skillList)
                {
                    item.RefreshCD(0);
                }
            }
        }

        /// <summary>
        /// Raises the level-change event keyed by the skill's Info id before the level changes, and
        /// returns false when the race or type is not found. Red-dot nodes registered on that key
        /// re-check when the event fires.
        /// </summary>
        public bool Replace(int race, int type, int level)
        {
            if (skills.TryGetValue(race, out List<Skill> skillList))
            {
                bool success = false;
                foreach (var item in skillList)
                {
                    if (item.Type == type)
                    {
                        Singleton<EventModule>.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.SkillLevelChangeEventKey, item.Info.id));
                        success = item.Replace(level);
                        break;
                    }
                }

                return success;
            }

            return false;
        }

        /// <summary>
        /// Sets the level and the cooldown start together. Unlike the three-argument overload, it
        /// raises no level-change event.
        /// </summary>
        public bool Replace(int race, int type, int level, long cdStartTime)
        {
            if (skills.TryGetValue(race, out List<Skill> skillList))
            {
                bool success = false;
                foreach (var item in skillList)
                {
                    if (item.Type == type)
                    {
                        success = item.Replace(level, cdStartTime);
                        break;
                    }
                }

                return success;
            }

            return false;
        }

        /// <summary>
        /// Returns true as soon as a skill of that type is found, whatever RefreshCD does with the
        /// time.
        /// </summary>
        public bool RefreshCD(int race, int type, long cdStartTime)
        {
            if (skills.TryGetValue(race, out List<Skill> skillList))
            {
                var success = false;
                foreach (var item in skillList)
                {
                    if (item.Type == type)
                    {
                        item.RefreshCD(cdStartTime);
                        success = true;
                        break;
                    }
                }

                return success;
            }

            return false;
        }

        /// <summary>
        /// A race with no entry in SkillPoint is ignored, but the point-change event is raised in
        /// every case.
        /// </summary>
        public void SetSkillPoint(int race, int poin)
        {
            if (SkillPoint.ContainsKey(race))
                SkillPoint[race] = poin;

            Singleton<EventModule>.Ins.TriggerEvent(EventId.Skill_Piont_Change);
        }

        /// <summary>
        /// Returns 0 for a race with no entry rather than throwing.
        /// </summary>
        public int GetSkillPoint(int race)
        {
            if (SkillPoint.TryGetValue(race, out var point))
                return point;
            else
                return 0;
        }

        /// <summary>
        /// Maps each of the six races to its point currency; any other race gives 0.
        /// GetRaceByCurrencyId is the exact reverse mapping.
        /// </summary>
        public int GetCurrencyIdByRace(int race)
        {
            int id = 0;
            switch (race)
            {
                case (int)RaceType.WuLian:
                    id = (int)CurrencyType.WuLianPoint;
                    break;
                case (int)RaceType.YingLuo:
                    id = (int)CurrencyType.YingLuoPoint;
                    break;
                case (int)RaceType.ChangQiang:
                    id = (int)CurrencyType.ChangQiangPoint;
                    break;
                case (int)RaceType.LingWu:
                    id = (int)CurrencyType.LingWuPoint;
                    break;
                case (int)RaceType.TianYan:
                    id = (int)CurrencyType.TianYanPoint;
                    break;
                case (int)RaceType.FaXiang:
                    id = (int)CurrencyType.FaXiangPoint;
                    break;
            }

            return id;
        }

        /// <summary>
        /// Returns 0 for a currency that is not one of the six race point currencies.
        /// </summary>
        public int GetRaceByCurrencyId(int currencyId)
        {
            int race = 0;
            switch (currencyId)
            {
                case (int)CurrencyType.WuLianPoint:
                    race = (int)RaceType.WuLian;
                    break;
                case (int)CurrencyType.YingLuoPoint:
                    race = (int)RaceType.YingLuo;
                    break;
                case (int)CurrencyType.ChangQiangPoint:
                    race = (int)RaceType.ChangQiang;
                    break;
                case (int)CurrencyType.LingWuPoint:
                    race = (int)RaceType.LingWu;
                    break;
                case (int)CurrencyType.TianYanPoint:
                    race = (int)RaceType.TianYan;
                    break;
                case (int)CurrencyType.FaXiangPoint:
                    race = (int)RaceType.FaXiang;
                    break;
            }

            return race;
        }

        /// <summary>
        /// Each PreSkill entry is read as index 1 = required skill type and index 2 = minimum
        /// level, looked up in the same race. All entries must be met. A skill with no PreSkill
        /// list can always be activated.
        /// </summary>
        public bool CanActive(Skill skill)
        {
            if (skill.PreSkill == null)
                return true;
            foreach (var item in skill.PreSkill)
            {
                var skillData = GetSkillByType(skill.Race, item[1]);

                if (skillData.Level < item[2])
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Requires an Info row, a hero level of at least upgradeMinHeroLevel, and enough points
        /// for upgradeSpellPointCost. The point check is skipped when the race has no SkillPoint
        /// entry.
        /// </summary>
        public bool CanStudy(Skill skill)
        {
            var info = skill.Info;
            if (info == null)
                return false;

            var level = GlobalModule.SelfData.level;

            if (info.upgradeMinHeroLevel > level)
                return false;

            if (SkillPoint.TryGetValue(skill.Race, out var point))
            {
                if (point < info.upgradeSpellPointCost)
                    return false;
            }

            // A nonzero actorId ties the skill to an actor; the actor must exist and have a proto
            // loaded.
            if (skill.Info.actorId != 0)
            {
                //check actor
                var target = ManagedSingleton<ActorData>.Ins.GetActorByActorId(skill.Info.actorId);
                if (target == null || target.proto == null)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Links the skill menu node to the race node, then adds one Skill_Tab_Skill node per
        /// RaceDB key under the race node. Grow-skill nodes later attach under those tabs.
        /// </summary>
        private void InitHd()
        {
            Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((long)RedDotId.Skill_Menu), HDManager.GetHDID((long)RedDotId.Skill_Race));

            foreach (var item in DB.GetAll<RaceDB>())
            {
                Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((long)RedDotId.Skill_Race), HDManager.GetHDID((long)RedDotId.Skill_Tab_Skill, item.Key));
            }
        }

        private void InitSkills()
        {
            // The active table can have several rows per race and type, and InitSkill keeps only
            // the first.
            foreach (var item in DB.GetAll<SkillInfoDB>())
            {
                InitSkill(item.Value.race, item.Value.type);
            }

            // The duplicate check matches on the skill kind, so a passive skill sharing a type
            // number with an active one still gets built.
            foreach (var item in DB.GetAll<PassiveSkillInfoDB>())
            {
                InitSkill(item.Value.race, item.Value.type, true);
            }
        }

        private void InitSkill(int race, int type, bool isPassive = false)
        {
            // A type appears only once per race even when the table has one row for each level;
            // the race's skill list is checked for it.
            if (IsSkillBuilt(race, isPassive ? PassiveSkill.GetType(type) : type, isPassive))
                return;

            // New skills start at level 0. The passive constructor receives the converted type,
            // the same value IsSkillBuilt was checked against.
            Skill skill;
            if (!isPassive)
                skill = new Skill(race, type, 0);
            else
                skill = new PassiveSkill(race, PassiveSkill.GetType(type), 0);

            // Creating the list and the zero point entry here means a race shows up in skills and
            // SkillPoint only if it has at least one skill row.
            if (!skills.TryGetValue(race, out var skillList))
                skills.Add(race, skillList = new List<Skill>());

            if (!SkillPoint.TryGetValue(race, out var value))
                SkillPoint.Add(race, 0);

            skillList.Add(skill);

            // Skills without a description stay in the race list but never join GrowSkills. This
            // also keeps CheckGrowSkillHD from reaching a null Describe.
            if (skill.Describe == null)
                return;
            if (skill.Describe.showArea.Contains("3"))
            {
                if (!GrowSkills.TryGetValue(race, out var skills1))
                    GrowSkills.Add(race, skills1 = new List<Skill>());
                skills1.Add(skill);
                RegisterGrowSkillHD(skill);
            }

        }

        /// <summary>
        /// Compares both the kind (passive or not) and the type, so an active and a passive skill
        /// with the same type number can live side by side.
        /// </summary>
        private bool IsSkillBuilt(int race, int type, bool isPassive)
        {
            if (!skills.TryGetValue(race, out var skillList))
                return false;
            foreach (var item in skillList)
            {
                if ((item is PassiveSkill) == isPassive && item.Type == type)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Adds a node keyed by race and type under the race's tab. Its callback re-runs
        /// CheckGrowSkillHD when any of the registered events fires: the cost item changing in the
        /// bag, this skill's level changing, the hero level changing, a skill being obtained, or
        /// the skill system opening.
        /// </summary>
        private void RegisterGrowSkillHD(Skill skill)
        {
            var node = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((long)RedDotId.Skill_Tab_Skill, skill.Race),
                       HDManager.GetHDID((long)RedDotId.Skill_Tab_Skill, skill.Race, skill.Type), () =>
                       {
                           return CheckGrowSkillHD(skill);
                       });
            node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.BagItemChangeEventKey, skill.CostId));
            node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.SkillLevelChangeEventKey, skill.Info.id));
            node.RegisterEvent(EventId.View_LevelChange);
            node.RegisterEvent(EventId.Skill_Get_OK);
            node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.SystemFunctionOpenKey, (int)SystemNumberType.Skill));
        }

        /// <summary>
        /// Like RegisterGrowSkillHD, but the node sits under the race's active-skill branch. It
        /// listens for skill-point changes instead of bag changes, because CheckMasterSkillHD tests
        /// points, not items.
        /// </summary>
        private void RegisterMasterSkillHD(Skill skill)
        {
            var node = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((long)RedDotId.Skill_Tab_Skill, skill.Race, (int)SkillType.Active),
            HDManager.GetHDID((long)RedDotId.Skill_Tab_Skill, skill.Race, (int)SkillType.Active, skill.Type), () =>
            {
                return CheckMasterSkillHD(skill);
            });
            node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.SkillLevelChangeEventKey, skill.Info.id));
            node.RegisterEvent(EventId.Skill_Piont_Change);
            node.RegisterEvent(EventId.View_LevelChange);
            node.RegisterEvent(EventId.Skill_Get_OK);
            node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.SystemFunctionOpenKey, (int)SystemNumberType.Skill));
        }

        /// <summary>
        /// Shows a red dot only while the skill system is open and the skill is below its best
        /// level. The bag must also hold at least GetCostCount of the cost item when CostId is
        /// positive, and the hero must meet the upgrade level. Example: bestLevel 5 at level 5
        /// gives false at once.
        /// </summary>
        public bool CheckGrowSkillHD(Skill skill)
        {
            if (!Singleton<SystemOpener>.Ins.IsOpened((int)SystemNumberType.Skill))
                return false;
            if (skill.Describe.bestLevel <= skill.Level)
                return false;
            if (skill.CostId > 0)
            {
                int itemId = skill.CostId;
                int count = skill.GetCostCount();
                var num1 = ManagedSingleton<BagData>.Ins.GetBagItemCount(itemId);
                if (num1 < count)
                    return false;
            }
            var info = skill.Info;
            if (info == null)
                return false;

            var level = GlobalModule.SelfData.level;
            if (info.upgradeMinHeroLevel > level)
                return false;
            return true;
        }

        /// <summary>
        /// Combines the system-open check with CanStudy (hero level, points, actor) and CanActive
        /// (prerequisite skill levels). All three must pass.
        /// </summary>
        public bool CheckMasterSkillHD(Skill skill)
        {
            if (!Singleton<SystemOpener>.Ins.IsOpened((int)SystemNumberType.Skill))
                return false;
            if (!CanStudy(skill))
            {
                return false;
            }

            if (!CanActive(skill))
            {
                return false;
            }

            return true;
        }
    }

}
