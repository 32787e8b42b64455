/*
 * Holds one skill's configuration rows, its resolved spell chain and its cooldown in server
 * milliseconds. InitSkill parses conditions and costs, then calls InitSpell. InitSpell builds
 * Spells and Groups and calls InitReduceCD, which derives Cd from the first spell minus the
 * accumulated reductions and then calls InitCD to apply any stored start time. ReduceCD updates
 * the reduction tables and defers that recomputation with Timer.CallLater. StartCD, RefreshCD and
 * ClearCD set CdEndTime, which InCD and CanUse compare against server time.
 */
using AOT;
using HotUpdate.Event;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 技能
    /// </summary>
    public class Skill
    {
        /// <summary>
        /// 人物种族
        /// </summary>
        public int Race { get; protected set; }
        /// <summary>
        /// 技能类型
        /// </summary>
        public int Type { get; protected set; }
        /// <summary>
        /// 技能cd
        /// </summary>
        public int Cd { get; protected set; }
        /// <summary>
        /// 续接技能
        /// </summary>
        public bool IsCounterSkill { get { return Info != null && Info.invertType > 0; } }
        /// <summary>
        /// 技能等级
        /// </summary>
        public int Level { get; protected set; }
        /// <summary>
        /// 冷却结束时间
        /// </summary>
        public long CdEndTime { get; protected set; }
        /// <summary>
        /// 是否已激活
        /// </summary>
        public bool IsActive { get { return Level > 0; } }
        /// <summary>
        /// 普通攻击
        /// </summary>
        public bool Common { get; private set; }
        /// <summary>
        /// 大招
        /// </summary>
        public bool Ultimate { get; private set; }
        /// <summary>
        /// 当前释放技能
        /// </summary>
        public SpellBaseDB Spell { get; private set; }
        /// <summary>
        /// 所有组合技
        /// </summary>
        public SpellBaseDB[] Spells { get; private set; }
        /// <summary>
        /// 分组
        /// </summary>
        public int[] Groups { get; private set; }
        /// <summary>
        /// 技能触发类型
        /// </summary>
        public int SpellType
        {
            get
            {
                // Uses the loaded spell's own type when there is one, otherwise the value stored
                // through the setter.
                return Spell == null ? spellType : Spell.Type;
            }
            protected set
            {
                spellType = value;
            }
        }
        /// <summary>
        /// 技能信息
        /// </summary>
        public SkillInfoDB Info { get; protected set; }
        /// <summary>
        /// 下一等级技能信息
        /// </summary>
        public SkillInfoDB NextInfo { get; protected set; }
        /// <summary>
        /// 技能描述信息
        /// </summary>
        public SkillDescribeDB Describe { get; protected set; }
        /// <summary>
        /// 是否处于冷却中
        /// </summary>
        public bool InCD
        {
            get
            {
                return ServerTime.Ins.Time < CdEndTime;
            }
        }
        /// <summary>
        /// 可以释放
        /// </summary>
        public bool CanUse { get { return IsActive && !InCD && PermitUse; } }
        /// <summary>
        /// 允许释放? 临时控制
        /// </summary>
        public bool PermitUse { get; set; } = true;
        /// <summary>
        /// 前置技能列表
        /// </summary>
        public List<int[]> PreSkill { get; set; }
        /// <summary>
        /// 费用消耗Id
        /// </summary>
        public int CostId { get; set; } = -1;
        /// <summary>
        /// 费用消耗数
        /// </summary>
        public int CostCount { get; set; }
        /// <summary>
        /// CD时间缩减，单位毫秒
        /// </summary>
        private Dictionary<int, int> reduceCdMs;

        /// <summary>
        /// Percent reductions held as fractions of the spell's base cd and keyed by source type
        /// like reduceCdMs: a source replaces its own entry, while different sources add up.
        /// </summary>
        private Dictionary<int, float> reduceCdPrecent;

        /// <summary>
        /// 类型
        /// </summary>
        private int spellType;

        /// <summary>
        /// 冷却初始时间
        /// </summary>
        protected long initCdStartTime;

        public Skill() { }
        public Skill(int race, int type, int level)
        {
            this.Race = race;
            this.Type = type;
            this.Level = level;
            // Levels of 0 or below still load level-1 data so Info exists, while Level stays as
            // given and IsActive reports false.
            InitSkill(race, type, level <= 0 ? 1 : level);
            Common = Info.common;
            Ultimate = Info.ultimate;
        }

        public void InitSpellByActor(int actorId)
        {
            if (string.IsNullOrEmpty(Info.spells))
            {
                return;
            }
            string[] prams;
            string spell = string.Empty;
            // Entries are read from last to first, and the first one whose weapon spirit id is
            // worn by actorId wins. Entries without '#' are logged and skipped; entries that do
            // not split into exactly two parts are ignored.
            if (IsActive && Info.unlockAndReplaceSpell != null)
            {
                for (int i = Info.unlockAndReplaceSpell.Length - 1; i >= 0; i--)
                {
                    if (string.IsNullOrEmpty(Info.unlockAndReplaceSpell[i]))
                    {
                        continue;
                    }
                    if (!Info.unlockAndReplaceSpell[i].Contains("#"))
                    {
                        LogUtil.LogError("技能升级设置格式错误：" + Info.unlockAndReplaceSpell[i]);
                        continue;
                    }
                    prams = Info.unlockAndReplaceSpell[i].Split('#');
                    if (prams.Length == 2)
                    {
                        if (ManagedSingleton<WeaponSpiritData>.Ins.IsPutOn(prams[0].ToInt(), actorId))
                        {
                            spell = prams[1];
                            break;
                        }
                    }
                }
            }
            // With no matching entry, the default Info.spells is used.
            if (string.IsNullOrEmpty(spell))
            {
                spell = string.IsNullOrEmpty(spell) ? Info.spells : spell;
            }
            // Rebuilds Spells, Groups, Spell and Cd for the chosen string.
            InitSpell(spell);
        }

        public virtual void StartCD(bool triggerEvent = true)
        {
            if (IsActive && Spell != null && Cd > 0)
            {
                CdEndTime = ServerTime.Ins.Time + Cd;
                // The buffer reduction is a fraction of the base Spell.cd, not of the already
                // reduced Cd: Spell.cd 10000, Cd 8000 and buffer 0.1 give an end 7000 ms from now.
                if (Spell != null && GlobalModule.SelfData.Buffer.ReduceCD > 0)
                {
                    CdEndTime -= (int)(Spell.cd * GlobalModule.SelfData.Buffer.ReduceCD);
                }
                if (triggerEvent)
                {
                    EventModule.Ins.TriggerEvent(Events.Skill_StartCD, null, this);
                }
            }
        }
        /// <summary>
        /// 清除cd
        /// </summary>
        public void ClearCD(bool triggerEvent = false)
        { 
            // Skill_StartCD is raised only when a running cooldown is actually cleared; listeners
            // then read a CdEndTime of 0.
            if (triggerEvent && CdEndTime <= ServerTime.Ins.Time)
            {
                triggerEvent = false;
            }
            CdEndTime = 0;
            if (triggerEvent)
            {
                EventModule.Ins.TriggerEvent(Events.Skill_StartCD, null, this);
            }
        }
        /// <summary>
        /// 替换技能
        /// </summary>
        public bool Replace(int level)
        {
            Level = level;
            // Millisecond reductions survive a level change unless the skill is being deactivated,
            // while percent reductions are always dropped before reloading.
            if (level <= 0)
            {
                reduceCdMs = null;
            }
            reduceCdPrecent = null;
            if (InitSkill(Race, Type, level <= 0 ? 1 : level))
            {
                return true;
            }
            return false;
        }

        public virtual bool Replace(int level, long cdStartTime)
        {
            if (Replace(level))
            {
                // The InitCD reached through Replace(level) has already run, so this start time
                // waits for the next InitCD call, such as the deferred one after ReduceCD.
                initCdStartTime = cdStartTime;
                return true;
            }
            return false;
        }
        /// <summary>
        /// cd改变
        /// </summary>
        public void RefreshCD(long cdStartTime)
        {
            // A start of 0 is accepted and gives a CdEndTime equal to Cd; unlike StartCD, no
            // buffer reduction is applied.
            if (Spell != null && Cd > 0 && cdStartTime >= 0)
            {
                CdEndTime = cdStartTime + Cd;
                EventModule.Ins.TriggerEvent(Events.Skill_StartCD, null, this);
            }
        }

        public virtual void ReduceCD(int type, int reduce)
        {
            // A positive value stores or overwrites this source's entry. Zero or below removes the
            // entry, and an empty table goes back to null. Only an actual change schedules a
            // recompute.
            if (reduce > 0)
            {
                reduceCdMs ??= new Dictionary<int, int>();
                reduceCdMs[type] = reduce;
                // Recomputing Cd, and with it InitCD, is deferred through Timer.CallLater instead
                // of running here.
                Timer.CallLater(InitReduceCD);
            }
            else if (reduceCdMs != null && reduceCdMs.Remove(type))
            {
                if (reduceCdMs.Count == 0)
                {
                    reduceCdMs = null;
                }
                Timer.CallLater(InitReduceCD);
            }
        }

        public virtual void ReduceCD(int type, float precent)
        {
            if (precent > 0)
            {
                reduceCdPrecent ??= new Dictionary<int, float>();
                reduceCdPrecent[type] = precent;
                Timer.CallLater(InitReduceCD);
            }
            else if (reduceCdPrecent != null && reduceCdPrecent.Remove(type))
            {
                if (reduceCdPrecent.Count == 0)
                {
                    reduceCdPrecent = null;
                }
                Timer.CallLater(InitReduceCD);
            }
        }


        /// <summary>
        /// 获取消耗数量：回收消耗
        /// </summary>
        public int GetCostCount()
        {
            // Example: CostCount 10, upgradeSpellCostPer 5 and Level 3 give 10 + 2 * 5 = 20; Level
            // 1 gives the base 10.
            return CostId <= 0 ? 0 : CostCount + (Level - 1) * Info.upgradeSpellCostPer;
        }
        /// <summary>
        /// 获取描述参数
        /// </summary>
        public List<string> GetDescribeParam(int level)
        {
            if (string.IsNullOrEmpty(Info.describeParam) || string.IsNullOrEmpty(Info.describeParamB))
            {
                LogUtil.LogError("这个技能信息参数错误了：" + Describe.id);
                return null;
            }
            var listDes = new List<string>();
            var param1 = Info.describeParam.ToFloatList('_');
            var param2 = Info.describeParamB.ToFloatList('_');
            if (param1.Count != param2.Count)
            {
                LogUtil.LogError("这个技能信息参数错误了：" + Describe.id);
                return null;
            }
            for (var i = 0; i < param1.Count; i++)
            {
                // Example: describeParam 100_5, describeParamB 10_1 and level 3 give 120 and 7.
                float value = param1[i] + (level - 1) * param2[i];
                listDes.Add(value.ToString());
            }
            return listDes;
        }
        /// <summary>
        /// 初始化技能
        /// </summary>
        protected virtual bool InitSkill(int race, int type, int level)
        {
            // Info always comes from the level-1 row; the level only selects NextInfo at level +
            // 1.
            this.Info = DB.Get<SkillInfoDB>(DBId.GetId(race, type, 1));
            if (Info == null)
            {
                LogUtil.LogError($"未找到指定技能信息，race={race}，type={type}，level={level}");
                return false;
            }
            NextInfo = DB.Get<SkillInfoDB>(DBId.GetId(race, type, level + 1));
            this.Describe = DB.Get<SkillDescribeDB>(Info.describe);
            // A skill without spells still counts as loaded. Spells, Groups and Spell are cleared
            // and true is returned, while Cd is left as it was.
            if (string.IsNullOrEmpty(this.Info.spells))
            {
                this.Spells = null;
                this.Groups = null;
                this.Spell = null;
                LogUtil.LogError($"技能spells为空：{type}，{level}");
                return true;
            }
            if (!string.IsNullOrEmpty(this.Info.condition))
            {
                this.PreSkill = new List<int[]>();
                string[] conditions = this.Info.condition.Split('_');
                for (int i = 0; i < conditions.Length; i++)
                {
                    // Each '_' entry becomes an int array split on '='.
                    PreSkill.Add(conditions[i].ToIntArr('='));
                }
            }
            if (!string.IsNullOrEmpty(this.Info.COST_item))
            {
                this.CostId = this.Info.COST_item.ToIntArr('=')[0];
                this.CostCount = this.Info.COST_item.ToIntArr('=')[1];
            }
            InitSpell();
            return true;
        }
        /// <summary>
        /// 初始化CD
        /// </summary>
        protected virtual void InitCD()
        {
            // The start time stored by Replace(level, cdStartTime) is applied once and then
            // cleared. With Cd 0 it is cleared without changing CdEndTime.
            if (initCdStartTime > 0)
            {
                if (Cd > 0)
                {
                    CdEndTime = initCdStartTime + Cd;
                }
                initCdStartTime = 0;
            }
        }
        /// <summary>
        /// 初始化技能
        /// </summary>
        private void InitSpell(string _spellstr = "")
        {
            string spellStr = string.IsNullOrEmpty(_spellstr) ? Info.spells : _spellstr;
            if (string.IsNullOrEmpty(spellStr))
            {
                return;
            }
            List<int> groups = new List<int>();
            List<SpellBaseDB> spells = new List<SpellBaseDB>();
            // Each '_' segment is one group, and each '=' id inside it is one spell: 101=102_201
            // gives Spells 101, 102, 201 and Groups 0, 0, 1.
            string[] strs = spellStr.Split('_');
            string[] subs;
            int id;
            for (int i = 0; i < strs.Length; i++)
            {
                subs = strs[i].Split('=');
                for (int j = 0; j < subs.Length; j++)
                {
                    id = subs[j].ToInt();
                    spells.Add(DB.Get<SpellBaseDB>(id));
                    groups.Add(i);
                }
            }
            // lockPassiveType is a '='-separated list parallel to the flattened spells, so a
            // single value without '=' is ignored.
            if (IsActive && !string.IsNullOrEmpty(Info.lockPassiveType) && Info.lockPassiveType.Contains("="))
            {
                int[] passiveLock = Info.lockPassiveType.ToIntArr('=');
                if (passiveLock.Length > 0) 
                {
                    // A length mismatch is logged and every spell is kept.
                    if (passiveLock.Length != groups.Count)
                    {
                        LogUtil.LogError("锁定技能设置未与其技能相对应");
                    }
                    else
                    {
                        // index advances only over kept entries because RemoveAt shifts the rest
                        // down. An entry of 0 is always kept. With lock 0=7=0 and passive 7 not
                        // learned, the example above keeps 101 and 201 with Groups 0 and 1.
                        var index = 0;
                        for (int i = 0; i < passiveLock.Length; i++)
                        {
                            if (passiveLock[i] == 0 || ManagedSingleton<SkillData>.Ins.IsLearnedPassiveSkill(Race, passiveLock[i]))
                            {
                                index++;
                            }
                            else
                            {
                                groups.RemoveAt(index);
                                spells.RemoveAt(index);
                            }
                        }
                    }
                }             
            }
            Spells = spells.ToArray();
            Groups = groups.ToArray();
            // Spell is null if every spell was locked out, since Spells would then be empty.
            Spell = Spells.Length > 0 ? Spells[0] : null;
            InitReduceCD();
        }

        private void InitReduceCD()
        {
            if (this.Spell == null)
            {
                return;
            }
            // Cd restarts from the spell's base cd on each call, so reductions never compound.
            this.Cd = Mathf.Max(0, Spell.cd);
            if (this.Cd == 0)
            {
                // Cd 0 returns before InitCD, so a stored start time stays pending.
                return;
            }
            var reduceCt = 0;
            if (reduceCdMs != null)
            {
                foreach (var item in reduceCdMs)
                {
                    reduceCt += item.Value;
                }
            }
            if (reduceCdPrecent != null)
            {
                foreach (var item in reduceCdPrecent)
                {
                    // Example: Spell.cd 10000 with one 1000 ms entry and one 0.15 entry gives 1000
                    // + 1500 = 2500, so Cd becomes 7500. Each percent term is truncated
                    // separately.
                    reduceCt += (int)(Spell.cd * item.Value);
                }
            }
            Cd = Mathf.Max(0, Cd - reduceCt);
            InitCD();
        }

    }
}
