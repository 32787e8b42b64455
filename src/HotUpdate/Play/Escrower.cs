/*
 * Drives the local player's auto-battle. Once Start succeeds it caches the player's data, state
 * machine and behavior, and it listens to load, state-change and camera events. On each trigger it
 * checks whether the unit can act, picks a skill, and either walks toward a target or casts. When
 * the unit is blocked or no skill is ready, it polls again on a 1-second or 0.1-second timer, and
 * a separate 1-second timer calls GodProtectModule's UseCallGodProtect. Stop undoes the timers,
 * flags and event watches, and drag input on the scene stops the loop and restarts it when the
 * drag ends.
 */
using System;
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using UnityEngine;

namespace HotUpdate.Play
{
    public class Escrower : Singleton<Escrower>
    {
        public bool LockedMove { get; set; } = false;    // 屏蔽寻路锁定, 截止(強制脫機)
        
        public bool ShieldMove { get; set; }    // 允许屏蔽挂机移动

        public bool OpenedAutoFight { get; private set; } // 开启自动战斗

        public bool OpenedGodProtect { get; private set; } // 开启夺神

        public bool LockedGodProtect { get; set; }  // 屏蔽夺神(单机关卡使用)

        public bool OpenedActorSwitch { get; private set; } = false;   // 开启自动切换角色

        public bool ActorSwitching { get; private set; } = false;   // 正在自动切换角色

        public bool Running { get; set; } // 正在托管
        
        public bool RunningSkills { get; private set; }     // 手动放技能

        public bool RunningSkillsShow { get; set; }     // 手动放技能(记录状态)
        
        public bool RunningGodProtect { get; private set; }     // 手动夺神

        public bool RunningGodProtectShow { get; set; }     // 手动夺神(记录状态)
        
        /// <summary>
        /// Callbacks that get the current Running value from NoticeStatus. AddStatusListener keeps
        /// each delegate at most once, and Clear drops them all.
        /// </summary>
        private readonly System.Collections.Generic.List<Action<bool>> listeners = new System.Collections.Generic.List<Action<bool>>();

        /// <summary>
        /// Only one start/stop pair is kept, and SetDelegate replaces the previous pair rather than
        /// adding to it.
        /// </summary>
        private Action startDelegate;     // 开始回调
        private Action stopDelegate;      // 停止回调

        /// <summary>
        /// Auto-fight skills by slot: list index i-1 belongs to slot number i, which is compared
        /// with SkillModule.LockedSkillIndex. Null until SetSkills is called, and reset to null by
        /// Clear.
        /// </summary>
        private System.Collections.Generic.List<Skill> skills;  // 自动战斗技能数据

        /// <summary>
        /// Set by the first Start that gets past its checks and kept across Stop and Clear, so
        /// later runs reuse the same objects. TryDo and Do read them without null checks and are
        /// reached only after Start has set them.
        /// </summary>
        private SelfData selfData;
        private StateMachine stateMachine;
        private AbsBehavior behavior;

        /// <summary>
        /// Cleared by SetRunEnable(false), and while it is false every Start call turns into a
        /// Stop.
        /// </summary>
        private bool runEnable = true;
        /// <summary>
        /// Skill chosen for the next action. SearchSkill may keep it between attempts, and Stop or
        /// a null SetNextSkill clears it.
        /// </summary>
        private Skill skill;
        /// <summary>
        /// True only while a move issued by Do is underway, so Stop cancels the leader's movement
        /// only when this class started it.
        /// </summary>
        private bool internalMove;
        /// <summary>
        /// Both polling flags mirror whether the matching timer is registered. Turning polling on
        /// twice adds no second timer, and a tick that arrives after polling was turned off does
        /// nothing.
        /// </summary>
        private bool pollingTryDo;
        private bool pollingSkill;
        /// <summary>
        /// True between drag start and drag end, and while it is true Start returns without
        /// running.
        /// </summary>
        private bool draging;

        /// <summary>
        /// When false, Start always ends in Stop, so auto-battle cannot begin.
        /// </summary>
        public bool DebugRunning { get; set; } = true;

        /// <summary>
        /// Hooks the scene drag callbacks and reads which auto-fight features are already open.
        /// Clean removes the same two drag handlers.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            
            Singleton<SceneController>.Ins.InputDetection.DragStartDelegate += OnDragStart;
            Singleton<SceneController>.Ins.InputDetection.DragEndDelegate += OnDragEnd;

            InitSystemOpened();
        }

        /// <summary>
        /// Unhooks drag handling and resets the auto-fight and god-protect open flags;
        /// OpenedActorSwitch keeps its value.
        /// </summary>
        public override void Clean()
        {
            base.Clean();
            
            Singleton<SceneController>.Ins.InputDetection.DragStartDelegate -= OnDragStart;
            Singleton<SceneController>.Ins.InputDetection.DragEndDelegate -= OnDragEnd;
            
            OpenedAutoFight = false;
            OpenedGodProtect = false;
        }

        public void SetDelegate(Action start, Action stop)
        {
            startDelegate = start;
            stopDelegate = stop;
        }

        /// <summary>
        /// Stops auto-battle and also drops the skill list and every status listener, so SetSkills
        /// and AddStatusListener have to be called again before they take effect for a later run.
        /// </summary>
        public void Clear()
        {
            Stop();
            skills = null;
            listeners.Clear();
        }

        // 设置是否正在自动切换角色
        public void SetActorSwitching(bool state)
        {
            ActorSwitching = state;

            if (Running && stateMachine != null && !state)
            {
                if (stateMachine.IsIdling || stateMachine.HasEffective(StateMachine.EffectiveCode._10_Special))
                    InitDo();
            }
        }

        // 手动技能开始
        public void StartSkills()
        {
            // Running is only true after Start has cached selfData and stateMachine, so this guard
            // also covers the reads below. The first action starts immediately only when the unit
            // is alive, idle and not changing scenes.
            if(!Running || RunningSkills)
                return;

            RunningSkills = true;
            if(!selfData.IsDead && stateMachine.IsIdling && !LeaderUtils.SceneTransiting)
                InitDo();
        }

        // 手动技能停止
        public void StopSkills()
        {
            // Clears only the live flag. RunningSkillsShow is left as it is, so the next Start
            // restores manual-skill mode.
            if(!RunningSkills)
                return;
            
            RunningSkills = false;
        }

        // 手动夺神开始
        public void StartGodProtect()
        {
            // Same guard and immediate start as StartSkills. InitDo calls CastGodProtect first,
            // which now passes its RunningGodProtect check.
            if(!Running || RunningGodProtect)
                return;

            RunningGodProtect = true;
            if(!selfData.IsDead && stateMachine.IsIdling && !LeaderUtils.SceneTransiting)
                InitDo();
        }

        // 手动夺神停止
        public void StopGodProtect()
        {
            if(!RunningGodProtect)
                return;

            RunningGodProtect = false;
        }

        // 设置是否启动托管运行
        public void SetRunEnable(bool enable)
        {
            // Disabling also stops a running loop at once, while enabling does not start one by
            // itself.
            runEnable = enable;

            if (!runEnable)
                Stop();
        }

        // 托管开始
        public void Start()
        {
            // A debug switch that is off, a map not yet initialised, disabled running or a Climb
            // map all route through Stop, which resets leftover timers and flags even when nothing
            // was running.
            if (!DebugRunning || !Singleton<SceneModule>.Ins.MapInited || !runEnable || Singleton<SceneModule>.Ins.MapType == DungeonMapType.Climb)
            {
                Stop();
                return;
            }

            // An already running loop or an active drag leaves all state untouched.
            if (Running || draging)
                return;

            if (selfData == null)
                selfData = GlobalModule.SelfData;

            // A dead player stays not running, and no listener is notified.
            if (selfData.IsDead)
                return;

            // The enable event fires before Running becomes true, so handlers that read Running
            // here still see false.
            Singleton<EventModule>.Ins.TriggerEvent(Events.Self_EscrowerEnable, null, true);
            Running = true;
            // A fresh run owns no move yet, so Stop will not cancel a move this run did not issue.
            internalMove = false;

            if (stateMachine == null)
                stateMachine = selfData.Unit.State;
            
            if(behavior == null)
                behavior = selfData.Unit.Behavior;

            // Manual skill and god-protect modes are restored from the recorded flags, since Stop
            // clears the live flags but not these.
            if(RunningSkillsShow)
                RunningSkills = true;
            
            if(RunningGodProtectShow)
                RunningGodProtect = true;
            
            // 开始
            startDelegate?.Invoke();

            // 监听事件
            Singleton<EventModule>.Ins.WatchEvent(LoadEvent.Load_Complete, ToDo);
            Singleton<EventModule>.Ins.WatchEvent(Events.Self_StateChanged, ToDo);
            Singleton<EventModule>.Ins.WatchEvent(CoreEventCode.Camera_StopAuxiliary, ToDo);

            // 启动
            if (stateMachine.IsIdling || stateMachine.HasEffective(StateMachine.EffectiveCode._10_Special))
            {
                // Acting starts right away only when the unit is idle or in the special state;
                // otherwise a watched event starts the first action.
                InitDo();
                NoticeStatus();
            }
            else
                NoticeStatus();
            
            // God-protect is retried every second for the whole run, and CastGodProtect returns
            // early unless manual god-protect is on.
            Timer.Loop(1, CastGodProtect);
        }

        // 托管结束
        public void Stop()
        {
            // The reset part runs even when not running, which is how Start's failure path and
            // SetRunEnable(false) clear leftover timers, the chosen skill and the switching flag.
            // Notification, the stop delegate and event removal happen only for a run that was
            // active.
            if (internalMove)
            {
                internalMove = false;
                LeaderUtils.StopMove();
            }

            draging = false;

            // 还原
            PollingTryDo(false);
            PollingSkill(false);
            Timer.Clear(CastGodProtect);
            // This also cancels a pending 0.1-second retry that Do scheduled when no target was
            // found.
            Timer.Clear(ToDo);
            StopGodProtect();
            StopSkills();
            skill = null;
            ActorSwitching = false;

            if (!Running)
                return;

            // 结束
            Running = false;

            // 停止
            Singleton<EventModule>.Ins.TriggerEvent(Events.Self_EscrowerEnable, null, false);
            stopDelegate?.Invoke();

            // 删除事件
            Singleton<EventModule>.Ins.RemoveEvent(LoadEvent.Load_Complete, ToDo);
            Singleton<EventModule>.Ins.RemoveEvent(Events.Self_StateChanged, ToDo);
            Singleton<EventModule>.Ins.RemoveEvent(CoreEventCode.Camera_StopAuxiliary, ToDo);

            NoticeStatus();
        }
        
        /// <summary>
        /// A second add of the same delegate is ignored.
        /// </summary>
        public void AddStatusListener(Action<bool> listener)
        {
            if(!listeners.Contains(listener))
                listeners.Add(listener);
        }
        
        public void RemoveStatusListener(Action<bool> listener)
        {
            listeners.Remove(listener);
        }
        
        // 设置技能
        public void SetNextSkill(Skill skill)
        {
            // A null skill is always accepted, so the choice can be cleared at any time. A
            // non-null skill is ignored unless running, and SearchSkill still replaces it if it
            // cannot be used.
            if (skill == null)
            {
                this.skill = skill;
                return;
            }

            if (Running)
                this.skill = skill;
        }

        // 设置掛機技能
        public void SetSkills(System.Collections.Generic.List<Skill> skills)
        {
            // The list is stored by reference, so later changes made through the caller's list are
            // seen by SearchSkill.
            this.skills = skills;
        }

        /// <summary>
        /// Counts the three features that are not yet open; if any remain, it watches the
        /// system-open event until all three are open. Example: with auto-fight and god-protect
        /// open but actor switching closed, count is 1 and the watch stays until actor switching
        /// opens.
        /// </summary>
        private void InitSystemOpened()
        {
            int count = 0;
            if (Singleton<SystemOpener>.Ins.IsOpened(SystemDefine.Opener_AutoFight, true))
            {
                OpenedAutoFight = true;
                Singleton<EventModule>.Ins.TriggerEvent(EventId.MainView_RefreshAutoSkillState, null, null);
            }
            else
                count++;

            if (Singleton<SystemOpener>.Ins.IsOpened(SystemDefine.Opener_SwitchActor, true))
            {
                OpenedActorSwitch = true;
                Singleton<EventModule>.Ins.TriggerEvent(EventId.MainView_RefreshActorSwitchState, null, null);
            }
            else
                count++;

            if (Singleton<SystemOpener>.Ins.IsOpened(SystemDefine.Opener_GodProtect, true))
            {
                OpenedGodProtect = true;
                Singleton<EventModule>.Ins.TriggerEvent(EventId.MainView_RefreshGodProtectState, null, null);
            }
            else
                count++;

            if (count > 0)
                Singleton<EventModule>.Ins.WatchEvent(EventId.System_Function_Open, OnSystemFunctionOpen);
        }
        
        /// <summary>
        /// Walks the list from last to first, so a listener that removes itself during its callback
        /// does not make the loop skip another one.
        /// </summary>
        private void NoticeStatus()
        {
            if (listeners.Count > 0)
            {
                for (int i = listeners.Count - 1; i >= 0; i--)
                    listeners[i].Invoke(Running);
            }
        }

        // 初始化后执行
        private void InitDo()
        {
            // Used where the loop is started directly rather than through a watched event, which
            // reaches only TryDo and not god-protect.
            CastGodProtect();
            TryDo();
        }

        /// <summary>
        /// Runs every second while the unit is blocked. The flag check makes a tick after
        /// PollingTryDo(false) do nothing.
        /// </summary>
        private void OnTimerPollingTryDo()
        {
            if (!pollingTryDo)
                return;
            TryDo();
        }

        /// <summary>
        /// Turning on is guarded by the flag, while turning off always clears the timer, even if it
        /// was never set.
        /// </summary>
        private void PollingTryDo(bool isOn)
        {
            if (isOn && !pollingTryDo)
            {
                pollingTryDo = true;
                Timer.Loop(1, OnTimerPollingTryDo);
            }
            else if (!isOn)
            {
                pollingTryDo = false;
                Timer.Clear(OnTimerPollingTryDo);
            }
        }

        private void OnTimerPollingSkill()
        {
            if (!pollingSkill)
                return;
            TryDo();
        }

        /// <summary>
        /// The faster 0.1-second variant, used while no skill is ready, so a skill is picked soon
        /// after one becomes usable.
        /// </summary>
        private void PollingSkill(bool isOn)
        {
            if (isOn && !pollingSkill)
            {
                pollingSkill = true;
                Timer.Loop(0.1f, OnTimerPollingSkill);
            }
            else if (!isOn)
            {
                pollingSkill = false;
                Timer.Clear(OnTimerPollingSkill);
            }
        }
        
        // 外部触发(事件)当中介
        private void ToDo()
        {
            // Wraps TryDo in a method without a return value. The event watches and the Timer.Once
            // retry are registered with this wrapper.
            TryDo();
        }
        
        /// <summary>
        /// Returns false and polls once a second while the unit is dying, dead, casting or
        /// uncontrolled, has pending behavior data, or the camera forbids casting. Otherwise it
        /// stops that polling and runs Do; true only means Do was reached, not that anything was
        /// cast.
        /// </summary>
        private bool TryDo()
        {
            if (stateMachine.HasEffective(StateMachine.EffectiveCode._110_Death))
            {
                PollingTryDo(true);
                return false;
            }

            if (stateMachine.IsDead ||
                !Singleton<CameraManager>.Ins.CameraCanCastSkill ||
                behavior.HasWaitExecuteData ||
                stateMachine.IsCasting ||
                stateMachine.IsUncontrolled)
            {
                PollingTryDo(true);
                return false;
            }

            PollingTryDo(false);
            Do();
            return true;
        }

        /// <summary>
        /// The loop runs at most twice. If a revive skill finds no target, it is set aside and the
        /// search repeats without it, and a second miss schedules a single 0.1-second retry.
        /// Example: the highest usable slot holds a revive spell and PkMode.Search returns null, so
        /// skipRevive holds it, SearchSkill picks a lower slot or the common attack, and the loop
        /// searches again.
        /// </summary>
        private void Do()
        {
            UnitData target;
            Skill skipRevive = null;
            do
            {
                if (ActorSwitching)
                    return;

                // Only in manual-skill mode: when ActorModule.AutoSwitchActor returns true, the
                // loop pauses until SetActorSwitching(false) resumes it.
                if (RunningSkills && ManagedSingleton<ActorModule>.Ins.AutoSwitchActor())
                {
                    ActorSwitching = true;
                    return;
                }

                SearchSkill(skipRevive);

                // With no usable skill, Do polls every 0.1 s instead of waiting for an event.
                if (skill == null)
                {
                    PollingSkill(true);
                    return;
                }
                PollingSkill(false);

                target = Singleton<SceneController>.Ins.PkMode.Search(skill.Spell);
                if (target != null)
                    break;

                if (skill.Spell.revive > 0 && skipRevive == null)
                {
                    skipRevive = skill;
                    skill = null;
                }
                else
                {
                    // No target: retry once after 0.1 s.
                    Timer.Once(0.1f, ToDo);
                    return;
                }
            } while (true);
            
            Vector3 targetPosition = target.Unit.Body.Position3D;
            float distance = Vector3.Distance(selfData.Unit.Body.Position3D, targetPosition);
            // A non-zero map search range caps how far the target may be, and 0 means no cap.
            // Beyond the cap the unit neither moves nor casts and only polls each second.
            int huangRange = Singleton<SceneModule>.Ins.MapDB.BaseHungSeachRange;
            if (huangRange != 0 && distance > MapTools.GetClientDistance(huangRange))
            {
                PollingTryDo(true);
                return;
            }
            // Spell range depends on the acting unit, so it is computed here for this unit rather
            // than read as a constant.
            float range = skill.Spell.GetRange(selfData.Unit);
            if (distance > range)
            {
                Singleton<CameraManager>.Ins.LockUnit(target.Unit, true);
                
                // When the leader cannot move, Do ends without turning polling on, so a later
                // trigger has to resume it.
                if(LeaderUtils.IsUnmovable)
                    return;

                internalMove = true;
                // The leader walks until within range minus one, and at least 1. Example: range
                // 3.6 gives (int)2.6 = 2, and range 1.5 gives 0, which is raised to 1.
                LeaderUtils.Move(target.Unit.Body.Position2D, 0, Mathf.Max((int)(range - 1), 1), true, false, OnMoveEnd);
                // Polling continues during the walk, so the cast is tried again alongside the
                // OnMoveEnd callback.
                PollingTryDo(true);
            }
            else if (skill.Common)
                ManagedSingleton<SkillModule>.Ins.UseCommon(target, false);
            else
                ManagedSingleton<SkillModule>.Ins.UseSkill(skill, target, false);
        }
        
        /// <summary>
        /// Called by LeaderUtils.Move when the walk ends. An interrupted walk only clears the flag
        /// and leaves retrying to the polling started in Do.
        /// </summary>
        private void OnMoveEnd(bool interrupt, object param)     // 回调(打断, 位置)
        {
            if (internalMove)
                internalMove = false;

            if (!interrupt)
                TryDo();
        }
        
        /// <summary>
        /// Called from the 1-second loop and from InitDo. It does nothing while god-protect is
        /// locked, when manual god-protect mode is off, or during a scene change.
        /// </summary>
        private void CastGodProtect()
        {
            if(LockedGodProtect || !RunningGodProtect || LeaderUtils.SceneTransiting)
                return;

            ManagedSingleton<GodProtectModule>.Ins.UseCallGodProtect();
        }

        /// <summary>
        /// Keeps the current skill when it is usable, affordable with the current rage and allowed
        /// by the mode. Otherwise it scans the skill list from the last slot down to the first and
        /// then falls back to the common attack; a LockedSkillIndex of 0 blocks that fallback.
        /// </summary>
        private void SearchSkill(Skill skipRevive)
        {
            if (skill != null && 
                skill.CanUse && 
                Singleton<SkillAngry>.Ins.Angry >= skill.Spell.angryToCast)
            {
                // && binds tighter than ||, so this is two alternatives. Either a non-common skill
                // in manual-skill mode without effective state 108, or the common attack while
                // running, with a positive common spell index and without state 107.
                if(!skill.Common && RunningSkills && !stateMachine.HasEffective(StateMachine.EffectiveCode._108_Unknown) ||
                   skill.Common && Running && ManagedSingleton<SkillModule>.Ins.GetCommonSpellIndex()>0 && !stateMachine.HasEffective(StateMachine.EffectiveCode._107_BeforePraisePowerSuit))
                    return;
            }

            skill = null;

            // 已设置自动战斗技能
            if (skill == null && 
                skills != null && 
                RunningSkills &&
                !stateMachine.HasEffective(StateMachine.EffectiveCode._108_Unknown))
            {
                // 找出可使用技能, 需以从后往前顺序
                for (int i = skills.Count; i > 0; i--)
                {
                    // i is the 1-based slot compared with LockedSkillIndex, while i-1 indexes
                    // skills and OpenedSkillSlot, which needs at least as many entries as skills.
                    // The first match from the end wins. Example: with three skills and slot 3
                    // locked, i=3 is skipped and slot 2 is tried next.
                    if (i != ManagedSingleton<SkillModule>.Ins.LockedSkillIndex &&
                        skills[i - 1] != skipRevive &&
                        ManagedSingleton<SkillModule>.Ins.OpenedSkillSlot[i - 1] && 
                        skills[i - 1].CanUse && 
                        Singleton<SkillAngry>.Ins.Angry >= skills[i - 1].Spell.angryToCast)
                    {
                        skill = skills[i - 1];
                        break;
                    }
                }
            }

            // 默认使用普攻
            if (skill == null && 
                Running && 
                ManagedSingleton<SkillModule>.Ins.LockedSkillIndex !=0 && 
                ManagedSingleton<SkillModule>.Ins.CommonSkill.CanUse && 
                !stateMachine.HasEffective(StateMachine.EffectiveCode._107_BeforePraisePowerSuit))
                skill = ManagedSingleton<SkillModule>.Ins.CommonSkill;
        }
        
        /// <summary>
        /// Hands control to the player during a drag: the loop stops, the leader goes idle, and an
        /// ongoing cast of the player's own unit is interrupted through the skill requester.
        /// </summary>
        private void OnDragStart()
        {
            Stop();
            // draging is set after Stop, so the Start inside OnDragEnd is the only way to
            // resume.
            draging = true;

            LeaderUtils.Idle();
            
            // 中断读条技能
            if (selfData != null && selfData.Unit.State.IsCasting)
                BaseRequester<SkillRequester>.Ins.SelfCastInterrupt();
        }
        
        /// <summary>
        /// Restarts whenever a drag ends, whether or not auto-battle was running before the drag,
        /// subject to every check in Start.
        /// </summary>
        private void OnDragEnd()
        {
            draging = false;
            Start();
        }

        /// <summary>
        /// Stops listening only once all three features are open; until then, each opening event
        /// still has to be seen.
        /// </summary>
        private void RemoveEventOnSystemFunctionOpen()
        {
            if (OpenedAutoFight && OpenedActorSwitch && OpenedGodProtect)
                Singleton<EventModule>.Ins.RemoveEvent(EventId.System_Function_Open, OnSystemFunctionOpen);
        }
        
        /// <summary>
        /// data must be a boxed int, because the unboxing cast throws for any other type. Ids other
        /// than the three handled here are ignored.
        /// </summary>
        private void OnSystemFunctionOpen(object data)
        {
            switch ((int)data)
            {
                case SystemDefine.Opener_AutoFight:
                    OpenedAutoFight = true;
                    RemoveEventOnSystemFunctionOpen();
                    Singleton<EventModule>.Ins.TriggerEvent(EventId.MainView_RefreshAutoSkillState, null, null);
                    break;
                case SystemDefine.Opener_SwitchActor:
                    OpenedActorSwitch = true;
                    RemoveEventOnSystemFunctionOpen();
                    Singleton<EventModule>.Ins.TriggerEvent(EventId.MainView_RefreshActorSwitchState, null, null);
                    break;
                case SystemDefine.Opener_GodProtect:
                    OpenedGodProtect = true;
                    RemoveEventOnSystemFunctionOpen();
                    Singleton<EventModule>.Ins.TriggerEvent(EventId.MainView_RefreshGodProtectState, null, null);
                    break;
            }
        }
    }
}
