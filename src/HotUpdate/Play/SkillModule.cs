/*
 * Drives the local leader's active skills and shows every skill cast and hit that comes back.
 * Input entry points such as UseCommon, UseSkill and UseSkillPressDown first pass CanUse.
 * ExecuteData then wraps a spell in cast data that the leader's behavior runs, and
 * ProcessAttackTarget and DoSend later settle the target, blink and rush and hand the cast to
 * SkillRequester. Incoming cast results enter through SyncSkillCastInfo, which starts cooldowns,
 * shakes the camera and routes hits to ShowHurt or to per-caster animation wrappers kept in
 * aniWrappers. Skill slots and the skill system itself switch on through function-open events, and
 * Clean drops those subscriptions and empties the pools.
 */
using AOT;
using LitJson;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// One shared instance holds the leader's skill set and combo state. The skill properties are
    /// filled by SetSkills and read by the Use methods, so they stay null until SetSkills has run
    /// with a main actor.
    /// </summary>
    public class SkillModule : SystemSingleton<SkillModule>
    {
        /// <summary>
        /// 已开启的技能槽
        /// </summary>
        public bool[] OpenedSkillSlot { get; private set; } = new bool[4];
        /// <summary>
        /// 当前锁定的技能索引
        /// </summary>
        public int LockedSkillIndex { get; set; } = -1;
        /// <summary>
        /// 是否释放过普通技
        /// </summary>
        public bool ReleaseCommon { get; set; }
        /// <summary>
        /// Set only through SetChargingSkill; UseChargingSkill falls back to it when no charging
        /// delegate is installed.
        /// </summary>
        public Skill ChargingSkill { get; private set; }
        /// <summary>
        /// The entry of MainSkills whose Common flag is set; if several are flagged, the last one
        /// wins. UseCommon checks it for null, but SyncSkillCD dereferences it directly, so
        /// SetSkills must have found one before a CD sync.
        /// </summary>
        public Skill CommonSkill { get; private set; }
        /// <summary>
        /// Looked up from the main actor's crossSpell. Casts of this skill skip DoSend in
        /// ProcessAttackTarget and only compute a rush point.
        /// </summary>
        public Skill CrossSkill { get; private set; }
        /// <summary>
        /// SetSkills replaces this list with a new sorted instance, so anyone holding the old
        /// reference keeps the old contents.
        /// </summary>
        public List<Skill> Skills { get; private set; } = new List<Skill>();

        private UnitBase Leader => GlobalModule.SelfData.Unit;

        /// <summary>
        /// A single CastData taken once in InitSystem and reused as a probe: CanUse writes the
        /// skill and spell into it only to ask the state machine whether a cast could run, and it
        /// is never executed.
        /// </summary>
        private CastData castData;
        /// <summary>
        /// Combo memory for the common attack. CastSkill sets the index and time after a successful
        /// common cast and resets the index to -1 after any other skill; GetCommonSpellIndex reads
        /// both.
        /// </summary>
        private int prevCommonSpellIndex = -1;
        private float prevCommonSpellTime;
        private BigInt comboHurt = new BigInt(0);
        private Func<bool> useCommonDelegate;
        private Action useChargingDelegate;
        private float hurtOtherTime;
        private int comboCount;
        /// <summary>
        /// Animation wrappers grouped by caster guid. Released wrappers stay in these lists until a
        /// later Get, Add or Clear call returns them to the SkillAniWrapper pool.
        /// </summary>
        private Dictionary<long, List<SkillAniWrapper>> aniWrappers = new Dictionary<long, List<SkillAniWrapper>>();

        public override void Initialize()
        {
            // Base initialization runs first, then event and slot setup, then table loading, whose
            // completion triggers FinishDBLoaded.
            base.Initialize();
            InitSystem();
            LoadDB();
        }

        public override void Clean()
        {
            // Unsubscribes under the same condition InitSystem used to subscribe. When the system
            // is open and every slot is open, RemoveEventOnSystemFunctionOpen has already dropped
            // the function-open handler, so it is not removed twice.
            if (systemOpened)
            {
                Event.EventModule.Ins.RemoveEvent(Events.Self_Dead, OnSelfData);
                for (int i = 0, iMax = OpenedSkillSlot.Length; i < iMax; i++)
                {
                    if (!OpenedSkillSlot[i])
                    {
                        Event.EventModule.Ins.RemoveEvent(EventId.System_Function_Open, OnSystemFunctionOpen);
                        break;
                    }
                }
            }
            else
            {
                Event.EventModule.Ins.RemoveEvent(EventId.System_Function_Open, OnSystemFunctionOpen);
            }

            // Resets the per-session state so that a following InitSystem starts with all slots
            // closed and no combo in progress.
            Array.Clear(OpenedSkillSlot, 0, OpenedSkillSlot.Length);
            CommonSkill = null;
            Skills.Clear();
            ChargingSkill = null;
            prevCommonSpellIndex = -1;
            useCommonDelegate = null;
            useChargingDelegate = null;
            SkillAngry.Ins.Clear();
            ClearWrappers();
            base.Clean();
        }

        /// <summary>
        /// Marks a slot open and tells the main view using a 1-based slot number; for example,
        /// index 0 is sent as 1.
        /// </summary>
        private void OnOpenedSkillSlot(int index)
        {
            OpenedSkillSlot[index] = true;
            Event.EventModule.Ins.TriggerEvent(EventId.MainView_RefreshSkillSlotState, null, index + 1);
        }

        protected override void InitSystem()
        {
            Event.EventModule.Ins.WatchEvent(Events.Self_Dead, OnSelfData);
            Socket.SocketModule.Ins.AddResponser<SkillResponser>();
            // The probe used by CanUse is created here once, with its own GeneralCastData payload.
            castData = BehaviorFactory.Ins.TakeData<CastData>();
            castData.data = new GeneralCastData();
            if (SystemOpener.Ins.IsOpened(SystemId.SKILL_SLOTS1))
            {
                OnOpenedSkillSlot(0);
            }
            if (SystemOpener.Ins.IsOpened(SystemId.SKILL_SLOTS2))
            {
                OnOpenedSkillSlot(1);
            }
            if (SystemOpener.Ins.IsOpened(SystemId.SKILL_SLOTS3))
            {
                OnOpenedSkillSlot(2);
            }
            if (SystemOpener.Ins.IsOpened(SystemId.SKILL_SLOTS4))
            {
                OnOpenedSkillSlot(3);
            }
            if (SystemOpener.Ins.IsOpened(SystemId.SKILL))
            {
                OnInitSystem();
            }

            // systemOpened is read after the OnInitSystem call so it reflects what that call left.
            // The function-open handler is only needed while the skill system or some slot is
            // still closed.
            if (systemOpened)
            {
                for (int i = 0, imax = OpenedSkillSlot.Length; i < imax; i++)
                {
                    if (!OpenedSkillSlot[i])
                    {
                        Event.EventModule.Ins.WatchEvent(EventId.System_Function_Open, OnSystemFunctionOpen);
                        break;
                    }
                }
            }
            else
            {
                Event.EventModule.Ins.WatchEvent(EventId.System_Function_Open, OnSystemFunctionOpen);
            }
        }

        /// <summary>
        /// Reads every skill and spell table; each spell-type table is loaded into the shared
        /// SpellBaseDB group, so lookups by spell id work across all spell types.
        /// </summary>
        protected override void LoadDB()
        {
            LoadDB<SkillInfoDB>("Db/skillInfo.bytes");
            LoadDB<PassiveSkillInfoDB>("Db/passiveSkillInfo.bytes");
            LoadDB<SkillDescribeDB>("Db/skillDescribe.bytes", true);
            LoadGroupDB<SpellBaseDB, ObjectiveSpellDB>("Db/objectiveSpell.bytes", true, 30);
            LoadGroupDB<SpellBaseDB, PositionSpellDB>("Db/positionSpell.bytes", true, 30);
            LoadGroupDB<SpellBaseDB, DirectionSpellDB>("Db/directionSpell.bytes", true, 40);
            LoadGroupDB<SpellBaseDB, DashSpellDB>("Db/dashSpell.bytes", true);
            LoadGroupDB<SpellBaseDB, MoreDamageSpellDB>("Db/moreDamageSpell.bytes", true);
            LoadGroupDB<SpellBaseDB, ThuggerySpellDB>("Db/thuggerySpell.bytes", true);
            LoadGroupDB<SpellBaseDB, ThroughSpellDB>("Db/throughSpell.bytes", true);
            LoadGroupDB<SpellBaseDB, DartsSpellDB>("Db/dartsSpell.bytes", true);
            LoadGroupDB<SpellBaseDB, SummonSpellDB>("Db/summonSpell.bytes", true);
            LoadGroupDB<SpellBaseDB, MoreDirectionSpellDB>("Db/moreDirectionSpell.bytes", true);
            LoadGroupDB<SpellBaseDB, AnnularMoreDamageSpellDB>("Db/annularMoreDamageSpell.bytes", true);
            LoadGroupDB<SpellBaseDB, HaloSpellDB>("Db/haloSpell.bytes", true);
        }

        protected override void FinishDBLoaded()
        {
            base.FinishDBLoaded();
            // SkillData and SkillRequester are initialized only here, after the tables exist,
            // because skill lookups depend on them.
            SkillData.Ins.Initialize();
            SkillRequester.Ins.Initialize();
        }

        protected override void RemoveEventOnSystemFunctionOpen()
        {
            // Drops the function-open subscription only once the system and all four slots are
            // open; any closed slot keeps it alive.
            if (systemOpened)
            {
                for (int i = 0, iMax = OpenedSkillSlot.Length; i < iMax; i++)
                {
                    if (!OpenedSkillSlot[i])
                    {
                        return;
                    }
                }
                Event.EventModule.Ins.RemoveEvent(EventId.System_Function_Open, OnSystemFunctionOpen);
            }
        }

        protected override void OnSystemFunctionOpen(object data)
        {
            // The event payload is unboxed as an int system id. Ids other than the skill system
            // and the four slots fall through without action.
            switch ((int)data)
            {
                case SystemId.SKILL:
                    OnInitSystem();
                    RemoveEventOnSystemFunctionOpen();
                    break;
                case SystemId.SKILL_SLOTS1:
                    OnOpenedSkillSlot(0);
                    RemoveEventOnSystemFunctionOpen();
                    break;
                case SystemId.SKILL_SLOTS2:
                    OnOpenedSkillSlot(1);
                    RemoveEventOnSystemFunctionOpen();
                    break;
                case SystemId.SKILL_SLOTS3:
                    OnOpenedSkillSlot(2);
                    RemoveEventOnSystemFunctionOpen();
                    break;
                case SystemId.SKILL_SLOTS4:
                    OnOpenedSkillSlot(3);
                    RemoveEventOnSystemFunctionOpen();
                    break;
            }
        }

        /// <summary>
        /// Runs on Self_Dead and clears the cooldown of every skill of every non-null main-team
        /// actor. The flag passed to ClearCD is true only for the main actor.
        /// </summary>
        private void OnSelfData()
        {
            foreach (ActorInfo actor in ActorData.Ins.MainTeam)
            {
                if (actor != null)
                {
                    List<int> Skills = ActorData.Ins.GetActorSkills(actor);
                    foreach(int id in Skills)
                    {
                        Skill skill = ManagedSingleton<SkillData>.Ins.GetSkillByType(actor.db.race, id);
                        skill.ClearCD(actor == ActorData.Ins.MainActor);
                    }
                }
            }
        }

        /// <summary>
        /// Installs overrides that replace the normal common-attack and charging paths in UseCommon
        /// and UseChargingSkill; passing null restores the built-in handling.
        /// </summary>
        public void SetUseDelegate(Func<bool> common, Action charging)
        {
            useCommonDelegate = common;
            useChargingDelegate = charging;
        }

        public void SetSkills()
        {
            // With no main actor, the current skill set is left untouched.
            if (ActorData.Ins.MainActor == null) return;
            int race = ActorData.Ins.MainActor.db.race;
            List<int> SkillIds = ActorData.Ins.MainSkills;
            Skills.Clear();
            foreach (int typeId in SkillIds)
            {
                Skill skill = ManagedSingleton<SkillData>.Ins.GetSkillByType(race, typeId);
                // Each skill's spells are bound to the main actor's id before they are used.
                skill.InitSpellByActor(ActorData.Ins.MainActor.db.id);
                if (skill.Common)
                {
                    CommonSkill = skill;
                }
                else
                {
                    Skills.Add(skill);
                }
            }
            // The cross skill comes from the actor table rather than from MainSkills, and it is
            // looked up even when crossSpell does not appear among the main skills.
            CrossSkill = SkillData.Ins.GetSkillByType(race, ActorData.Ins.MainActor.db.crossSpell);
            // Orders slot skills by their configured type, so the slot order follows the table and
            // not the order of MainSkills.
            Skills = Skills.OrderBy(o => o.Info.type).ToList();
            // Resets the flag that lets a press-down interrupt a running common attack, and clears
            // any skill the Escrower had queued before handing it the new list.
            ReleaseCommon = false;
            Escrower.Ins.SetNextSkill(null);
            Escrower.Ins.SetSkills(Skills);
        }

        /// <summary>
        /// Re-binds the spells of slot skills only; the common and cross skills are not refreshed
        /// here.
        /// </summary>
        public void RefreshSkillSpell()
        {
            foreach (Skill skill in Skills)
            {
                skill.InitSpellByActor(ActorData.Ins.MainActor.db.id);
            }
        }

        public void SetChargingSkill(Skill skill)
        {
            ChargingSkill = skill;
        }

        public void UseCross(float rush)
        {
            if (CrossSkill != null)
            {
                // Writes the rush distance into the shared spell rows of the cross skill,
                // converting scene units to map coordinates. For example, a rush of 2 is stored as
                // 2 × 50 = 100.
                foreach (SpellBaseDB spell in CrossSkill.Spells)
                {
                    if (spell.rushType == RushType.CROSS)
                    {
                        spell.rush = rush * Defines.CoordLNPerUnit;
                    }
                }
                // Runs with no target and a zero position, so ProcessAttackTarget aims along the
                // facing or joystick direction.
                ExecuteData(CrossSkill, null, Vector3.zero);
            }
            else
            {
                LogUtil.LogError($"当前英雄未配置过场技能，actorId={ActorData.Ins.MainActor.db.id}");
            }
        }

        public bool UseCommon(UnitData targeter = null, bool tip = true)
        {
            if (CommonSkill == null)
            {
                return false;
            }
            // A registered delegate takes over completely and its result is returned; no CanUse or
            // CD sync runs on this path.
            if (useCommonDelegate != null)
            {
                return useCommonDelegate();
            }

            // Picks the combo step, and CanUse checks that exact spell's anger cost and state
            // rules.
            int spellIndex = GetCommonSpellIndex();
            if (CanUse(CommonSkill, tip, CommonSkill.Spells[spellIndex]))
            {
                // While the Escrower is running and the leader is mid-cast, the common attack is
                // queued instead of interrupting; the CD is still synced either way.
                if (Escrower.Ins.Running && Leader.State.IsCasting)
                {
                    Escrower.Ins.SetNextSkill(CommonSkill);
                }
                else
                {
                    ExecuteData(CommonSkill, targeter, Vector3.zero, spellIndex);
                }
                SyncSkillCD(CommonSkill.Spell.id, false);
                return true;
            }
            return false;
        }

        public void CastInterrupt(HeroData unit)
        {
            if (unit == null || unit.Unit == null)
            {
                return;
            }
            // Only a unit that is casting or readying a cast receives the interrupt behavior.
            if (unit.Unit.State.HasEffective(StateType.CASTING) || unit.Unit.State.HasEffective(StateType.CAST_READYING))
            {
                CastInterruptData behaviorData = BehaviorFactory.Ins.TakeData<CastInterruptData>();
                unit.Unit.Behavior.Execute(behaviorData);
            }
        }

        public int GetCommonSpellIndex()
        {
            // Picks the next combo step of the common skill. Within 1.5 s of the last common cast,
            // it moves to the first spell whose group value rises above the previous spell's
            // group, and it wraps to 0 past the end. With Groups [1,1,2,2,3]: previous index 1
            // gives 2; previous index 2 skips 3 (same group) and gives 4; previous index 4 gives
            // 0. Outside the window, or after a non-common skill reset the index to -1, it returns
            // 0.
            int spellIndex = 0;
            if (prevCommonSpellIndex != -1 && Time.time - prevCommonSpellTime <= 1.5f)
            {
                spellIndex = prevCommonSpellIndex + 1;
                while (true)
                {
                    if (spellIndex >= CommonSkill.Spells.Length)
                    {
                        spellIndex = 0;
                        break;
                    }
                    else if (CommonSkill.Groups[spellIndex] > CommonSkill.Groups[spellIndex - 1])
                    {
                        break;
                    }
                    ++spellIndex;
                }
            }
            return spellIndex;
        }

        public void UseChargingSkill(bool tip = true)
        {
            // A charging delegate takes precedence; otherwise the stored charging skill is pressed
            // down with the normal checks.
            if (useChargingDelegate != null)
            {
                useChargingDelegate();
            }
            else if (ChargingSkill != null)
            {
                UseSkillPressDown(ChargingSkill, tip);
            }
        }

        public bool UseSkillPressDown(Skill skill, bool tip = true)
        {
            // ignoreCasting lets CanUse accept the press while the leader is casting; the code
            // below decides whether that cast may be cut.
            if (CanUse(skill, tip, null, true))
            {
                if (Leader.State.IsCasting)
                {
                    // Only a cast whose last sent spell was a common attack (set in DoSend) is
                    // interrupted and the leader returned to idle. A running non-common cast makes
                    // the press fail.
                    if (ReleaseCommon)
                    {
                        SkillRequester.Ins.SelfCastInterrupt();
                        LeaderUtils.Idle();
                    }
                    else
                    {
                        return false;
                    }
                }
                ExecuteData(skill, null, Vector3.zero);
                SyncSkillCD(skill.Spell.id, false);
                return true;
            }
            return false;
        }

        public void UseSkillPressUp(Skill skill)
        {
            // Release of a ready-type skill: the readying or casting state is switched off, or the
            // leader is set idle, and the interrupt is then sent in both cases.
            if (skill.Spell.IsReadySkill)
            {
                StateMachine stateMachine = Leader.State;
                if (stateMachine.HasEffective(StateType.CASTING) || stateMachine.HasEffective(StateType.CAST_READYING))
                {
                    CastReadyingOffData data = BehaviorFactory.Ins.TakeData<CastReadyingOffData>();
                    Leader.Behavior.Execute(data);
                }
                else
                {
                    LeaderUtils.Idle();
                }
                SkillRequester.Ins.SelfCastInterrupt();
            }
        }

        public bool UseSkill(Skill skill, UnitData targeter, bool tip = false)
        {
            // Leader state is validated before the checks. The PK rule check below runs only for
            // this targeted overload.
            LeaderUtils.ValidateLeaderState();
            if (CanUse(skill, tip))
            {
                if (!SceneController.Ins.PkMode.CanCast(targeter, skill.Spell))
                {
                    if (tip)
                    {
                        TipsUtils.OpenTips(Lang.Ins.Get("目标无法攻击"));
                    }
                    return false;
                }
                // Charging spells ignore the target and aim from the facing; other spells read the
                // target's position, so targeter must be non-null on that path.
                if (skill.Spell.chargingTimes > 0)
                {
                    ExecuteData(skill, null, Vector3.zero);
                }
                else
                {
                    ExecuteData(skill, targeter, targeter.Unit.Body.Position3D);
                }
                SyncSkillCD(skill.Spell.id, false);
                return true;
            }
            return false;
        }

        public bool UseSkill(Skill skill, Vector3 position, bool tip = false)
        {
            if (CanUse(skill, tip))
            {
                // The positional overload does no PK-mode check and does not start the cooldown.
                ExecuteData(skill, null, position);
                return true;
            }
            return false;
        }

        public bool UseLinkSkill(Skill skill, ref int spellIndex, int mode)
        {
            // Continues a multi-spell skill from spellIndex through later spells of the same group
            // and writes back the last spell cast. A mode other than 0 casts at most one next
            // spell, and only if it has no animation clip. Mode 0 keeps casting consecutive spells
            // until it casts one that has a clip. For example, with Groups [1,1,1,2], spellIndex 0
            // and mode 0, spell 1 is cast; if it has no clip, spell 2 follows, and spell 3 stops
            // the chain because its group differs.
            if (spellIndex < 0)
                return false;

            int index = spellIndex + 1;
            while (index < skill.Spells.Length)
            {
                int group = skill.Groups[index];
                // Leaving the current group ends the chain with false, as does running past the
                // last spell.
                if (group != skill.Groups[spellIndex])
                {
                    return false;
                }

                SkillAniDB aniDB = DB.Get<SkillAniDB>(skill.Spells[index].GetAnimation(CommonUtil.GetAssetId(Leader)));
                if (mode != 0 && aniDB != null && !string.IsNullOrEmpty(aniDB.clip))
                {
                    return false;
                }
                // A spell short of anger stops the chain with a tip, even in the middle of it.
                if (SkillAngry.Ins.Angry < skill.Spells[index].angryToCast)
                {
                    TipsUtils.OpenTips(Lang.Ins.Get("怒气值不够,无法施放此技能"));
                    return false;
                }
                spellIndex = index;
                // Linked spells are cast with replaceAble false.
                ExecuteData(skill, null, Vector3.zero, index, false);
                if (mode != 0)
                {
                    return true;
                }
                if (mode == 0 && aniDB != null && !string.IsNullOrEmpty(aniDB.clip))
                {
                    return true;
                }
                ++index;
            }
            return false;
        }

        public bool CastSkill(BaseCastData data)
        {
            bool canCast = false;
            // Only skills owned by this module may cast: the common skill, the cross skill or a
            // member of Skills. Anything else returns false without calling Cast.
            if (data.skill != CommonSkill && data.skill != CrossSkill)
            {
                foreach (Skill skill in Skills)
                {
                    if (data.skill == skill)
                    {
                        canCast = true;
                        break;
                    }
                }
            }
            else
            {
                canCast = true;
            }
            if (canCast)
            {
                if (data.Cast())
                {
                    // A successful common cast records its step and time for GetCommonSpellIndex,
                    // and any other successful cast breaks the combo.
                    if (data.skill.Common)
                    {
                        prevCommonSpellIndex = data.spellIndex;
                        prevCommonSpellTime = Time.time;
                    }
                    else
                    {
                        prevCommonSpellIndex = -1;
                    }

                    // The ultimate's camera show runs once, on the first spell of the chain, and
                    // is passed the id of the chain's last spell.
                    if(data.skill.Ultimate && data.spell.id == data.skill.Spells[0].id)
                    {
                        CameraManager.Ins.SkillShow(data.caster, data.skill.Spells[data.skill.Spells.Length - 1].id);
                    }

                    canCast = true;
                }
                else
                {
                    canCast = false;
                }
            }
            return canCast;
        }

        public bool CanUse(Skill skill, bool tip = false, SpellBaseDB spell = null, bool ignoreCasting = false)
        {
            // Checks run in a fixed order and the first failure returns false; only some failures
            // show a tip, and only when tip is true. The order is spirit state, death, camera,
            // skill availability, passive type, loss of control, charging while rooted, casting,
            // unreplaceable behavior, anger, and finally the state machine probe.
            StateMachine stateMachine = Leader.State;
            if (stateMachine.HasEffective(StateType.SPIRITING))
            {
                if (tip)
                {
                    TipsUtils.OpenTips(Lang.Ins.Get("灵魂状态下无法进行该操作"));
                }
                return false;
            }
            // Passive skills never cast from here, and the skill's own CanUse flag and the camera
            // can veto silently.
            if (stateMachine.IsDead || !CameraManager.Ins.CameraCanCastSkill || !skill.CanUse || skill.SpellType == SpellType.Passive)
            {
                return false;
            }
            if (stateMachine.IsUncontrolled)
            {
                if (tip)
                {
                    TipsUtils.OpenTips(Lang.Ins.Get("正处于混乱不受控制状态下，无法主动施放技能"));
                }
                return false;
            }

            // With no spell given, the skill's current spell is checked; UseCommon passes its
            // combo step instead.
            if (spell == null)
            {
                spell = skill.Spell;
            }
            if (spell.chargingTimes > 0 && stateMachine.IsUnmovable)
            {
                if (tip)
                {
                    TipsUtils.OpenTips(Lang.Ins.Get("角色当前状态下无法施放此技能"));
                }
                return false;
            }

            AbsBehavior behavior = Leader.Behavior;
            // While casting, only a charging spell may continue, and only when the current
            // behavior allows its cast to be interrupted, unless ignoreCasting is set.
            if (stateMachine.HasEffective(StateType.CASTING) && !ignoreCasting)
            {
                if (spell.chargingTimes == 0 || !behavior.InterruptCastEnabled)
                {
                    return false;
                }
            }
            if (behavior.HasUnReplaceableData)
            {
                return false;
            }
            if (SkillAngry.Ins.Angry < spell.angryToCast)
            {
                if (tip)
                {
                    TipsUtils.OpenTips(Lang.Ins.Get("怒气值不够,无法施放此技能"));
                }
                return false;
            }
            // Fills the shared probe with this skill and spell so the state machine judges the
            // actual cast. The values remain in castData after the call.
            castData.data.skill = skill;
            castData.data.spell = spell;
            if (!stateMachine.CanExecute(castData))
            {
                if (tip)
                {
                    TipsUtils.OpenTips(Lang.Ins.Get("角色当前状态下无法施放此技能"));
                }
                return false;
            }
            return true;
        }

        private void ExecuteData(Skill skill, UnitData targeter, Vector3 position, int spellIndex = 0, bool replaceAble = true)
        {
            // Builds pooled cast data for one spell of the skill. spellIndex is stored as -1 for
            // single-spell skills, so CastSkill records -1 for them and GetCommonSpellIndex then
            // restarts at 0.
            SpellBaseDB spell = skill.Spells[spellIndex];
            BaseCastData data = CastDataFactory.Take(spell);
            data.caster = Leader;
            data.skill = skill;
            data.spell = spell;
            data.spellIndex = skill.Spells.Length > 1 ? spellIndex : -1;
            data.aniDB = DB.Get<SkillAniDB>(spell.GetAnimation(CommonUtil.GetAssetId(Leader)));
            // An animation row with an empty clip means no cast motion, so the cast happens
            // immediately and the data is released. A missing animation row goes through the
            // behavior path below.
            if (data.aniDB != null && string.IsNullOrEmpty(data.aniDB.clip))
            {
                CastSkill(data);
                data.Release();
                return;
            }

            // Otherwise the cast is handed to the leader's behavior as fresh CastData, distinct
            // from the shared probe, with the chosen target or position attached.
            CastData behaviorData = BehaviorFactory.Ins.TakeData<CastData>();
            behaviorData.data = data;
            behaviorData.replaceAble = replaceAble;
            data.SetAttackTarget(targeter, position);
            Leader.Behavior.Execute(behaviorData);
        }

        public bool ProcessAttackTarget(BaseCastData cast, ref UnitData target, ref Vector3 position)
        {
            IUnitBody body = cast.caster.Body;
            SpellBaseDB spell = cast.spell;
            Vector3 casterPosition = body.Position3D;
            // Resolves where a cast lands and may change both refs. A non-charging spell with
            // neither target nor position searches for a target using the PK mode. An out-of-range
            // target is dropped and the position is clamped to castRange along the new facing. For
            // example, with the caster at the origin facing +x, castRange 5 and a target at
            // distance 8 beyond GetRange, the position becomes (5, 0, 0).
            if (spell.chargingTimes <= 0 && target == null && position == Vector3.zero)
            {
                target = SceneController.Ins.PkMode.Search(spell);
            }
            if (target != null)
            {
                // The attack event fires for unlocked targets, or for any target whenever the
                // player has at least one pet.
                if (!target.Unit.Locked || GlobalModule.SelfData.Pets != null && GlobalModule.SelfData.Pets.Count > 0)
                {
                    Event.EventModule.Ins.TriggerEvent(Events.Skill_Attack, null, target);
                }
                position = target.Unit.Body.Position3D;
                body.SetForward(position - casterPosition);
                // Only heroes and boss monsters become the selected unit when they were not
                // selected already.
                if (!target.Selected)
                {
                    if (target.Type == Defines.Hero || (target.Type == Defines.Monster && (target as MonsterData).Db.type == Defines.Monster_Boss))
                    {
                        SceneController.Ins.SelectedUnit = target;
                    }
                }
                CameraManager.Ins.LockUnit(target.Unit, true);
                // The range test uses GetRange for the caster, but the clamp uses the table
                // castRange.
                if (Vector3.Distance(position, casterPosition) > spell.GetRange(cast.caster))
                {
                    position = casterPosition + body.Forward3D * spell.castRange;
                    target = null;
                }
            }
            else
            {
                //没有复活目标
                if (spell.revive > 0)
                {
                    TipsUtils.OpenTips(Lang.Ins.Get("没有复活目标,无法使用此技能"));
                    return false;
                }

                // Without a target, an explicit position sets the facing and is pulled back to
                // castRange; with no position, the joystick direction (when moving and not between
                // scenes) or the current facing gives a point at castRange.
                if (position != Vector3.zero)
                {
                    body.SetForward(position - body.Position3D);
                    if (Vector3.Distance(position, body.Position3D) > spell.castRange)
                    {
                        position = casterPosition + body.Forward3D * spell.castRange;
                    }
                }
                else
                {
                    if (SceneController.Ins.InputDetection.ControllingMove && !LeaderUtils.SceneTransiting)
                    {
                        body.SetForward(SceneController.Ins.InputDetection.DirectionInControl);
                    }
                    position = casterPosition + body.Forward3D * spell.castRange;
                }

                // A charging spell with no target re-locks the camera on whatever it already held.
                if (spell.chargingTimes > 0 && CameraManager.Ins.Locker != null)
                {
                    CameraManager.Ins.LockUnit(CameraManager.Ins.Locker, true);
                }
            }
            // Normal casts are sent out; the cross skill is never sent and only gets a rush point
            // along the facing, scaled by the distance written in UseCross.
            if (cast.skill != CrossSkill)
            {
                DoSend(cast, target, position);
            }
            else if (cast.spell.rushType == RushType.CROSS)
            {
                cast.rush = new Vector2(body.Position2D.x, body.Position2D.y) + Leader.Body.Forward2D * spell.rush;
            }
            return true;
        }

        private void DoSend(BaseCastData cast, UnitData target, Vector3 position)
        {
            IUnitBody body = cast.caster.Body;
            SpellBaseDB spell = cast.spell;
            // Sends the cast with the chosen point. When the spell has blink, a found blink point
            // is sent as a coordinate; otherwise a flag is sent instead, true when a blink was
            // attempted but found nothing and false for spells without blink.
            int skillId = cast.skill.Type;
            int spellIndex = cast.spellIndex;
            Vector2 blinkCoord = Vector2.zero;
            if (spell.blink > 0)
            {
                blinkCoord = GetBlinkPosition(spell, body.Position3D, position);
                if (blinkCoord == Vector2.zero)
                {
                    SkillRequester.Ins.CastSpell(skillId, spellIndex, MapTools.PositionToCoord(position), true);
                }
                else
                {
                    SkillRequester.Ins.CastSpell(skillId, spellIndex, MapTools.PositionToCoord(position), MapTools.PositionToCoord(blinkCoord));
                }
            }
            else
            {
                SkillRequester.Ins.CastSpell(skillId, spellIndex, MapTools.PositionToCoord(position), false);
            }

            // Remembers whether the last sent cast was a common attack; UseSkillPressDown relies
            // on this to decide if it may interrupt.
            ReleaseCommon = cast.skill.Common;
            // The rush starts from the blink point when one was found, otherwise from the caster.
            // If no rush point is found, the blink point (possibly zero) is stored as the cast's
            // rush.
            Vector2 rushPosition = CalculationRush(spell, blinkCoord == Vector2.zero ? new Vector2(body.Position2D.x, body.Position2D.y) : blinkCoord);
            cast.rush = rushPosition != Vector2.zero ? rushPosition : blinkCoord;
        }

        private Vector2 CalculationRush(SpellBaseDB spell, Vector2 position)
        {
            // Finds the farthest walkable rush point not blocked by walls, backing off 0.5 per
            // try. For example, a rush of 2 tries 2, 1.5, 1 and 0.5 before giving up. Vector2.zero
            // stands for no rush, including when the leader cannot move.
            if (spell.rush > 0 && !Leader.State.IsUnmovable)
            {
                float rush = spell.rush;
                Vector2 forward = Leader.Body.Forward2D;
                // Back-off rushes go opposite to the facing.
                if (spell.rushType == RushType.BACK_OFF)
                {
                    forward = -1 * forward;
                }
                do
                {
                    Vector2 rushTo = position + forward * rush;
                    if (MoveUtil.IsWalkable(rushTo) && WallLogicer.Ins.CheckAvailable(position, rushTo, false))
                    {
                        return rushTo;
                    }
                    else
                    {
                        rush -= 0.5f;
                    }
                } while (rush > 0);
            }
            return Vector2.zero;
        }

        private Vector2 GetBlinkPosition(SpellBaseDB spell, Vector3 position, Vector3 target)
        {
            // Returns the farthest reachable blink point, or Vector2.zero for none.
            if (spell.blink == 0 || Leader.State.IsUnmovable)
            {
                return Vector2.zero;
            }

            Vector2 forward;
            Vector2 mPosition = new Vector2(position.x, position.z);
            Vector2 mTarget = new Vector2(target.x, target.z);
            float dist = spell.blink;
            // Joystick blinks use the stick direction and fail when the stick is idle. Other types
            // use the facing and stop short of the target.
            if (spell.blinkType == BlinkType.ROCKER)
            {
                if(!SceneController.Ins.InputDetection.ControllingMove)
                {
                    return Vector2.zero;
                }
                forward = SceneController.Ins.InputDetection.DirectionInControl;
            }
            else
            {
                forward = Leader.Body.Forward2D;
                // ATTACK_RANG stops perfectRange short of the target; other types stop 1 unit
                // short. For example, blink 6, target distance 4 and perfectRange 1.5 give 2.5,
                // then tries of 2.5, 2, 1.5, 1 and 0.5.
                float dis = Vector2.Distance(mPosition, mTarget);
                if (spell.blinkType == BlinkType.ATTACK_RANG)
                {
                    dist = Mathf.Min(dis - spell.perfectRange, dist);
                }
                else
                {
                    dist = Mathf.Min(dis - 1f, dist);
                }
            }

            // A target already within the stop distance makes dist zero or negative, so no blink
            // is tried.
            if (dist > 0)
            {
                do
                {
                    Vector2 blinkTo = mPosition + forward * dist;
                    if (MoveUtil.IsWalkable(blinkTo) && WallLogicer.Ins.CheckAvailable(mPosition, blinkTo, false))
                    {
                        return blinkTo;
                    }
                    else
                    {
                        dist -= 0.5f;
                    }
                } while (dist > 0);
            }
            return Vector2.zero;
        }

        // - - - - - - - - - - - - SERVER - - - - - - - - - - - - 

        private bool IsFirstInSkillChain(Skill skill, int skillId)
        {
            // Returns true when any spell of the skill has this id.
            for (int i = 0, iMax = skill.Spells.Length; i < iMax; ++i)
            {
                if (skill.Spells[i].id == skillId)
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsEndInSkillChain(Skill skill, int skillId)
        {
            // Scans from the last spell to the first and returns true on the first matching id.
            for (int i = skill.Spells.Length - 1; i >= 0; --i)
            {
                if (skill.Spells[i].id == skillId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 同步技能CD
        /// </summary>
        /// <param name="skillId"></param>
        /// <param name="isServer">是否需要来自服务器的请求</param>
        private void SyncSkillCD(int skillId, bool isServer)
        {
            // Matching uses each skill's current spell id. Local calls (isServer false) start the
            // CD only if that id is among the skill's spells; server calls start it
            // unconditionally. Only the first slot skill with a matching id is considered.
            if (CommonSkill.Spell.id == skillId)
            {
                if (isServer || IsFirstInSkillChain(CommonSkill, skillId))
                {
                    CommonSkill.StartCD(isServer);
                }
            }
            else
            {
                for (int i = 0, iMax = Skills.Count; i < iMax; ++i)
                {
                    Skill skill = Skills[i];
                    if (skill.Spell.id == skillId)
                    {
                        if (!isServer && !IsFirstInSkillChain(skill, skillId))
                        {
                            break;
                        }
                        else
                        {
                            skill.StartCD(isServer);
                            break;
                        }
                    }
                }
            }
        }

        public void SyncSkillCastInfo(CastInfo info)
        {
            // The first branch handles casts by the focused leader hero; every other caster goes
            // to the else branch.
            if (info.caster != null && info.caster.Focused && info.caster is HeroData && (info.caster as HeroData).unitType == Defines.Leader)
            {
                // A leader cast that plays an animation starts the CD from the server side; a
                // non-animated ready skill ends the local readying state.
                if (info.playCastAni)
                {
                    SyncSkillCD(info.spell.id, true);
                }
                else if (info.spell.IsReadySkill && Leader.State.HasEffective(StateType.CAST_READYING))
                {
                    Leader.Behavior.Execute(BehaviorFactory.Ins.TakeData<CastReadyingOffData>());
                }

                if (info.aniDB != null)
                {
                    // Duel maps get no shake. With an animated cast, the shake runs only if the
                    // initial delay is at most four frames, 4 × 1/30 ≈ 0.133 s.
                    if (info.aniDB.shake != null && SceneModule.Ins.MapType != MapType.Duel)
                    {
                        if (!info.playCastAni || (info.playCastAni && info.spell.initialDelay <= Defines.PerFrameTime * 4))
                        {
                            CameraManager.Ins.StartShake(info.aniDB.shake.amplitude, info.aniDB.shake.frequency, info.aniDB.shake.duration);
                        }
                    }
                    if (info.spell.skillStrike)
                    {
                        EffectUtils.PlayEffect(2100040, Container.GetCanvas(UIRootType.SceneUI), Vector3.zero, null, null, true);
                    }
                    // No clip or no animation row means no motion to wait for, so the hits show at
                    // once and the info is released.
                    if (string.IsNullOrEmpty(info.aniDB.clip))
                    {
                        ShowHurt(info.hurts);
                        info.Release(false);
                        return;
                    }
                }
                else
                {
                    ShowHurt(info.hurts);
                    info.Release(false);
                    return;
                }
                // The leader's own cast motion already runs locally, so the result is matched to
                // the wrapper created for it; without one, it is processed like another unit's
                // cast.
                SkillAniWrapper wrapper = GetSkillAniWrapper(info);
                if (wrapper != null)
                {
                    wrapper.SyncSkillCastInfo(info);
                }
                else // 此时表示没有找到播放自身技能解释动作的wrapper
                {
                    info.ProcessOnOther();
                }
            }
            else
            {
                // Other casters: an empty clip shows the hits at once. An animated cast on an
                // active, loaded caster plays through a cloned info with a new wrapper; everything
                // else takes ProcessOnOther.
                if (info.aniDB != null && string.IsNullOrEmpty(info.aniDB.clip))
                {
                    ShowHurt(info.hurts);
                    info.Release(false);
                }
                else if (info.playCastAni && info.caster != null && info.caster.Actived && info.caster.Unit.Body.IsLoaded)
                {
                    CastData data = BehaviorFactory.Ins.TakeData<CastData>();
                    data.data = info.Clone();
                    data.data.wrapper = AddSkillAniWrapper(info);
                    info.caster.Unit.Behavior.Execute(data);
                }
                else
                {
                    info.ProcessOnOther();
                }
            }
        }

        public void ShowHurt(List<HurtInfo> hurts)
        {
            if (hurts != null && hurts.Count > 0)
            {
                // Shows every hit from last to first and then empties the list, so the same list
                // cannot be shown twice.
                for (int i = hurts.Count - 1; i >= 0; --i)
                {
                    ShowHurt(hurts[i]);
                }
                hurts.Clear();
            }
        }

        public void ShowHurt(HurtInfo info)
        {
            // A changed guid means the hurter reference no longer points at the unit that was hit,
            // so the hit is dropped.
            if (info.hurterId != info.hurter.Guid)
            {
                info.Release();
                return;
            }

            if (info.hurter.Unit.State.HasEffective(StateType.DEAD))
            {
                info.Release();
                return;
            }

            // Exactly one branch runs: repel, then passive effects, then shield, then a normal
            // hit.
            if (info.repel != Point.zero)
            {
                // A repel applies only when the hurter already stands on the repel coordinate. A
                // visible, loaded unit plays the repel behavior; otherwise its coordinate is set
                // directly.
                if (info.hurter.x == info.repel.x && info.hurter.y == info.repel.y)
                {
                    if (info.hurter.Actived && info.hurter.Unit.Body.IsLoaded)
                    {
                        RepelData behaviorData = BehaviorFactory.Ins.TakeData<RepelData>();
                        behaviorData.ser = info.ser;
                        behaviorData.position = MapTools.CoordToPosition(info.repel);
                        behaviorData.repelType = info.repelType;
                        behaviorData.imprisonmentEndTime = info.imprisonmentEndTime;
                        behaviorData.spell = info.spell;
                        info.hurter.Unit.Behavior.Execute(behaviorData);
                    }
                    else
                    {
                        info.hurter.Unit.Body.SetCoord(info.repel);
                    }
                }
                info.Release();
            }
            else if (info.passiveEffect != null)
            {
                int len = info.passiveEffect.Length;
                // Passive effects are shown only when the unit has a scene transform; the info is
                // released either way.
                if(info.hurter.Unit.Body.Trans)
                {
                    for (int i = 0; i < len; i++)
                    {
                        HurtPool.Ins.ShowPassiveEffect(info.hurter.Unit, info.passiveEffect[i]);
                    }
                }
                info.Release();
            }
            else if((info.type & HurtType.SHIELD_HP) > 0)
            {
                // For shield hits, the hurt value is passed as the buff id whose break animation
                // plays.
                ShowBuffBreakAni(info.hurter.Unit, info.hurt.ToInt());
                HurtPool.Ins.Show(info);
                info.Release();
            }
            else
            {
                // A normal hit is handed to the unit's hit behavior and is not released here.
                HitData behaviorData = BehaviorFactory.Ins.TakeData<HitData>();
                behaviorData.hurt = info;
                info.hurter.Unit.Behavior.Execute(behaviorData);
            }
        }

        public void ShowBuffBreakAni(UnitBase unit, int buffId)
        {
            // Units without a transform, buffs without a break animation and missing animation
            // rows show nothing.
            if (!unit.Body.Trans) return;
            BuffDB buffDB = DB.Get<BuffDB>(buffId);
            if (buffDB != null && buffDB.breakAni > 0)
            {
                BuffAniDB aniDB = DB.Get<BuffAniDB>(buffDB.breakAni);
                if (aniDB != null)
                {
                    Effect effect = EffectModule.Ins.Take();
                    effect.Parent = unit.Body.Trans;
                    // A configured duration of zero or less falls back to BuffAniDefaultDuration.
                    effect.Play(aniDB.asset, aniDB.duration <= 0 ? Defines.BuffAniDefaultDuration : aniDB.duration ,aniDB.binder, false, true);
                }
            }
        }

        public SkillAniWrapper GetSkillAniWrapper(CastInfo info)
        {
            // Returns the first live wrapper of the caster that accepts the info. Released
            // wrappers met during the scan go back to the pool and are removed, and the index and
            // bound are stepped back so that no entry is skipped.
            if (aniWrappers.TryGetValue(info.casterGuid, out List<SkillAniWrapper> wrappers))
            {
                for (int i = 0, iMax = wrappers.Count; i < iMax; ++i)
                {
                    if (wrappers[i].Released)
                    {
                        SkillAniWrapper.Restore(wrappers[i]);
                        wrappers.RemoveAt(i);
                        --i;
                        --iMax;
                        continue;
                    }
                    if (wrappers[i].CheckAdaptive(info))
                    {
                        return wrappers[i];
                    }
                }
            }
            return null;
        }

        public SkillAniWrapper AddSkillAniWrapper(UnitBase caster, SpellBaseDB spell)
        {
            if (aniWrappers.TryGetValue(caster.Guid, out List<SkillAniWrapper> wrappers))
            {
                // Walks backwards so that removals keep the remaining indices valid.
                for (int i = wrappers.Count - 1; i >= 0; --i)
                {
                    if (wrappers[i].Released)
                    {
                        SkillAniWrapper.Restore(wrappers[i]);
                        wrappers.RemoveAt(i);
                        continue;
                    }
                    // 当前施放的技能ID与正在施放的技能相同，但此技能释放的播放状态尚未结束，强制结束，解决自身技能状态与施法者的施法状态会造成动作冲突
                    if (wrappers[i].Spell != null && wrappers[i].Spell.id == spell.id && !wrappers[i].SyncedCastAni)
                    {
                        // The conflicting wrapper is released, returned to the pool and removed
                        // before the new one is added.
                        wrappers[i].Release();
                        SkillAniWrapper.Restore(wrappers[i]);
                        wrappers.RemoveAt(i);
                        continue;
                    }
                }
            }
            else
            {
                wrappers = new List<SkillAniWrapper>();
                aniWrappers.Add(caster.Guid, wrappers);
            }
            // A pooled wrapper is added to the caster's list and then initialized.
            SkillAniWrapper wrapper = SkillAniWrapper.Take();
            wrappers.Add(wrapper);
            wrapper.Initialize(caster, spell);
            return wrapper;
        }

        public SkillAniWrapper AddSkillAniWrapper(CastInfo info)
        {
            if (aniWrappers.TryGetValue(info.casterGuid, out List<SkillAniWrapper> wrappers))
            {
                // Only released wrappers are purged here; wrappers for the same spell are kept,
                // unlike in the overload that takes a caster and spell.
                for (int i = wrappers.Count - 1; i >= 0; --i)
                {
                    if (wrappers[i].Released)
                    {
                        SkillAniWrapper.Restore(wrappers[i]);
                        wrappers.RemoveAt(i);
                    }
                }
            }
            else
            {
                wrappers = new List<SkillAniWrapper>();
                aniWrappers.Add(info.casterGuid, wrappers);
            }
            SkillAniWrapper wrapper = SkillAniWrapper.Take();
            wrappers.Add(wrapper);
            wrapper.Initialize(info);
            return wrapper;
        }

        /// <summary>
        /// 清除指定目标释放技能形成的动作包装
        /// </summary>
        /// <param name="caster"></param>
        /// <param name="castActionFinished">施法动作是否完成的，如主角开启智能施法此参数需要为true</param>
        /// <param name="forceClearAll">强制全部清除</param>
        public void ClearWrappers(long caster, bool castActionFinished = false, bool forceClearAll = false)
        {
            // Without forceClearAll, each live wrapper releases only the animations tied to the
            // caster and may stay alive; only wrappers that end up released are pooled and
            // removed. The caster's entry is dropped once its list is empty.
            if (aniWrappers.TryGetValue(caster, out List<SkillAniWrapper> wrappers))
            {
                for (int i = wrappers.Count - 1; i >= 0; --i)
                {
                    if (!wrappers[i].Released)
                    {
                        if (forceClearAll)
                        {
                            wrappers[i].Release();
                        }
                        else
                        {
                            wrappers[i].ReleaseAnisAtReleaseCaster(castActionFinished);
                        }
                    }

                    if (wrappers[i].Released)
                    {
                        SkillAniWrapper.Restore(wrappers[i]);
                        wrappers.RemoveAt(i);
                    }
                }
                if (wrappers.Count == 0)
                {
                    aniWrappers.Remove(caster);
                }
            }
            // Hurt animations of the caster are cleared even when it has no wrappers.
            SkillHurtAni.Clear(caster);
        }

        public void ClearWrappers()
        {
            // Releases every live wrapper and returns all of them to the pool before the pools
            // themselves are cleared, so no wrapper stays referenced by this module.
            foreach (var kv in aniWrappers)
            {
                List<SkillAniWrapper> wrappers = kv.Value;
                for (int i = wrappers.Count - 1; i >= 0; --i)
                {
                    if (!wrappers[i].Released)
                    {
                        wrappers[i].Release();
                    }
                    SkillAniWrapper.Restore(wrappers[i]);
                }
                wrappers.Clear();
            }
            aniWrappers.Clear();
            // Clears the pools of hurt display, cast info, cast data, wrappers and each animation
            // kind; Clean relies on this for a full reset.
            HurtPool.Ins.Clear();
            HurtInfo.Clear();
            CastInfoFactory.Clear();
            CastDataFactory.Clear();
            SkillAniWrapper.Clear();
            SkillCastAni.Clear();
            SkillFlyAni.Clear();
            SkillHitAreaAni.Clear();
            SkillHurtAni.Clear();
            SkillDartsFlyAni.Clear();
            SkillMoreDirectionFlyAni.Clear();
        }

        /// <summary>
        /// 技能模块用到的常量
        /// </summary>
        private static class Defines
        {
            /// <summary>
            /// Local aliases of unit and monster type ids used in target and leader checks.
            /// </summary>
            public const int Hero = UnitType.HERO;
            public const int Monster = UnitType.MONSTER;
            public const int Monster_Boss = MonsterType.BOSS;
            public const int Leader = UnitType.LEADER;
            /// <summary>
            /// 每个场景单位对应的地图坐标数（表里的距离除以 50 得到场景单位）
            /// </summary>
            public const float CoordLNPerUnit = 50f;
            /// <summary>
            /// 一帧的时间（默认 30 帧）
            /// </summary>
            public const float PerFrameTime = 1f / 30f;
            /// <summary>
            /// 破 buff 动画没有配置时长时的默认时长（秒）
            /// </summary>
            public const float BuffAniDefaultDuration = 1f;
        }
    }
}
