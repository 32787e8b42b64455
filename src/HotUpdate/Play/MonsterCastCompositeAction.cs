/*
 * Runs a monster cast as a sequence of three child actions, idle, ready and cast, moving through
 * them with SearchChild and ticking the current one each frame. DoEnter takes a new CastData. If a
 * cast is already running, it either swaps the data in place when no transition is needed or
 * transitions out first. It then applies the cast and rush states, the warning effect, the sound
 * and an optional camera sync. DoExit undoes these and releases the data. The camera sync fields
 * are shared by DoSwitchCamera, DoExecute, ClearCamera and the OnStopAuxiliary event handler.
 */
namespace HotUpdate.Play
{
    using UnityEngine;
    using HotUpdate.Event;
    using HotUpdate.UI;

    public class MonsterCastCompositeAction : BehaviorAction
    {
        protected CameraManager cameraManager;
        protected EventModule events;
        protected BehaviorAction[] children;
        protected MonsterCastAction castAction;
        protected bool clearCamera;

        /// <summary>
        /// Index of the current child. -1 means none has started.
        /// </summary>
        private int childIndex;
        /// <summary>
        /// Set when the next DoExecute should advance to a following child instead of ticking the
        /// current one.
        /// </summary>
        private bool next;
        private bool innerTransition;
        private CastData data;
        protected Transform syncTrans;
        protected Camera syncCamera;
        protected Animator syncAni;
        protected bool syncing;
        protected string cameraClip;
        /// <summary>
        /// Serial returned by CameraSync. Set to -1 once the camera has been reset through the stop
        /// event.
        /// </summary>
        protected int cameraSer;

        public override int Type => BehaviourType.Cast;

        private float BuffCastClipSpeed =>
            data.data.spell == null || data.data.spell.noChange || (unit.Data as LivingData).Buffer == null
                ? 1f
                : (unit.Data as LivingData).Buffer.CastClipSpeed;

        public MonsterCastCompositeAction()
        {
            // InitChildren is virtual and called from this constructor, so an override runs before
            // the subclass's own constructor body.
            cameraManager = CameraManager.Ins;
            events = EventModule.Ins;
            InitChildren();
        }

        public override void SetUnit(UnitBase unit)
        {
            base.SetUnit(unit);
            // Each child acts on the same unit as the composite.
            for (var i = children.Length - 1; i >= 0; i--)
            {
                children[i].SetUnit(unit);
            }
        }

        protected override void DoEnter(IBehaviorData value)
        {
            var toData = value as CastData;
            if (State == BehaviorState.Running)
            {
                if (!toData.data.IsNeedTransition(data.data))
                {
                    // 不需要切换时，直接切入下一个数据
                    if (childIndex != children.Length - 1)
                    {
                        // Swapping data in place restarts from the current stage. A middle child
                        // is reset and the search moves on from it.
                        children[childIndex].Reset();
                    }
                    else
                    {
                        // For the last child the index is stepped back, so SearchChild's increment
                        // lands on the cast child again and evaluates it with the new data. For
                        // example, 2 becomes 1 and then 2 again.
                        childIndex--;
                    }

                    next = true;
                    // The old data is released and the composite now owns the new data.
                    data.Release();
                    data = toData;
                    return;
                }

                // 通过判断释放技能表chargingTimes是否为0来判断boss连续技能是不是内部切换
                innerTransition = toData.data.spell.chargingTimes == 0;
                // Sound is stopped only for a transition to an unrelated skill.
                if (!innerTransition)
                {
                    ManagedSingleton<AudioModule>.Ins.StopDynamicSound(unit.Guid);
                }
                else
                {
                    // 技能连招-前后释放的技能是同一个link时不清理镜头
                    clearCamera = data.data.spell.linkedSpell != toData.data.spell.id;
                }
                // The cast child must know the transition type before DoTransition makes it exit.
                castAction.SetTransitionType(innerTransition);
                DoTransition();
            }
            
            clearCamera = true;
            data = toData;
            unit.State.Effective(StateType.Cast);
            // With the index at -1 and next set, the first DoExecute searches from child 0.
            childIndex = -1;
            next = true;
            if (unit.ValidateForwardAtCast)
            {
                data.data.ValidateForward();
            }

            // 施法前显示特效，表示发动技能动作准备
            data.data.ShowWarnEffect();
            // 基于技能施法后产生位移
            if (data.data.rush != Vector2.zero && Vector2.Distance(data.data.rush, unit.Body.Position2D) > 0.1f)
            {
                unit.State.Effective(StateType.Rush);
            }

            if (data.data.aniDB != null && !string.IsNullOrEmpty(data.data.aniDB.sound))
            {
                // The sound uses the same speed as the clip unless the animation config asks for
                // no speed change.
                ManagedSingleton<AudioModule>.Ins.PlayDynamicSound(unit.Guid, data.data.aniDB.sound, CalculatePlaySpeed(), data.data.aniDB.noSoundSpeed);
            }

            SwitchCamera();
        }

        protected override ActionStatus DoExecute()
        {
            if (syncing)
            {
                var info = syncAni.GetCurrentAnimatorStateInfo(0);
                // The camera sync ends once its camera clip has played to the end.
                if (info.IsName(cameraClip) && info.normalizedTime >= 1f)
                {
                    ClearCamera();
                }
            }

            if (next)
            {
                next = false;
                if (!SearchChild())
                {
                    return ActionStatus.Finish;
                }
            }
            else
            {
                children[childIndex].Tick(null);
            }

            // Stays running while the current child runs. Otherwise it moves on, and finishes when
            // no later child will run.
            return children[childIndex].State == BehaviorState.Running || SearchChild() ? ActionStatus.Running : ActionStatus.Finish;
        }

        protected override void DoExit()
        {
            unit.State.Ineffective(StateType.Cast);
            data.data.wrapper.CastActionFinished();
            if (data.data.spell.selfDestruction)
            {
                // Self-destructing spells remove the unit on a deferred call, after this exit has
                // finished.
                Timer.CallLater(() =>
                {
                    UnitManager.Ins.RemoveUnit(unit.Guid, unit.Type);
                });
            }
            // The rush state is cleared only while the unit has not been released.
            if (!unit.Released)
            {
                unit.State.Ineffective(StateType.Rush);
            }
            ClearCamera();
            data.Release();
            data = null;
            childIndex = -1;
            next = false;
            innerTransition = false;
        }

        protected override void DoTransition()
        {
            // 做一次reset
            if (State == BehaviorState.Running && childIndex >= 0)
            {
                // The child in progress is reset so it does not carry over into the next cast.
                children[childIndex].Reset();
            }
            
            if (data != null)
            {
                // Inner transitions keep the cast animation wrapper and the warning effect for the
                // follow-up skill.
                if (!innerTransition)
                {
                    // 技能在内部切换的时候，不会执行这里的代码
                    data.data.wrapper.ReleaseCastAni();
                    data.data.RemoveWarnEffect();
                }   
            }

            base.DoTransition();
        }

        protected override bool DoEvaluate(IBehaviorData data)
        {
            if (data != null)
            {
                if (data.Type == Type)
                {
                    againDoEnter = true;
                    return true;
                }

                if (Status != ActionStatus.Running)
                {
                    return false;
                }

                if (data.Type == BehaviourType.Repel)
                {
                    // A repel of type 0 or 100 interrupts only when the unit is not rushing. Other
                    // repels fall through to the INVALID check.
                    if (!unit.State.HasEffective(StateType.Rush))
                    {
                        if ((data as RepelData).repelType == 0 || (data as RepelData).repelType == 100)
                        {
                            return true;
                        }
                    }
                }

                return data.State == StateType.INVALID;
            }
            else
            {
                return Status ==  ActionStatus.Running;
            }
        }

        protected virtual void InitChildren()
        {
            // The order matters: SearchChild walks from index 0 upward, so the cast action is
            // tried last.
            children = new BehaviorAction[3];
            children[0] = new CastIdleAction();
            children[1] = new CastReadyAction();
            children[2] = castAction = new MonsterCastAction();
        }

        protected float CalculatePlaySpeed()
        {
            if (data.data.aniDB.noSoundSpeed)
            {
                return 1f;
            }
            
            var speed = 1f;
            if (data.data.aniDB != null)
            {
                // Mirrors the clip speed in MonsterCastAction.DoCast. For example, 1.2 × 0.5 × 1
                // gives 0.6.
                speed = data.data.aniDB.speed * BuffCastClipSpeed;
            }

            speed *= data.data.spell.AnimationSpeed;
            return speed;
        }

        private bool SearchChild()
        {
            if (!unit.Actived)
            {
                return false;
            }
            
            // Starts one past the current child. Children whose Evaluate fails, or that do not
            // stay Running after their first Tick, are skipped.
            childIndex++;
            while (childIndex < children.Length)
            {
                if (children[childIndex].Evaluate(data) && children[childIndex].Tick(data) == BehaviorState.Running)
                {
                    return true;
                }

                childIndex++;
            }

            return false;
        }

        protected virtual void SwitchCamera()
        {
            if (CheckCamera())
            {
                DoSwitchCamera();
            }
        }

        protected virtual void ClearCamera()
        {
            // Does nothing when clearing was turned off for a linked combo or no sync object is
            // set.
            if (!clearCamera || syncTrans == null)
            {
                return;
            }

            if (syncing)
            {
                syncing = false;
                if (syncTrans)
                {
                    GameObjectUtil.SetActive(syncTrans, false);
                }

                // A serial of -1 means the camera was already reset by the stop event, so it is
                // not reset twice.
                if (cameraSer != -1)
                {
                    cameraManager.Reset();
                }

                UIController.Ins.UnHideAllUI();
                // Unregisters the handler that DoSwitchCamera registered.
                events.RemoveEvent(CoreEventCode.Camera_StopAuxiliary, OnStopAuxiliary);
            }

            cameraClip = string.Empty;
            syncCamera = null;
            syncTrans = null;
            syncAni = null;
        }

        protected bool CheckCamera()
        {
            return false;
        }

        protected void DoSwitchCamera()
        {
            // The sync transform, animator and clip have to be set together with syncCamera.
            if (syncCamera != null)
            {
                syncing = true;
                GameObjectUtil.SetActive(syncTrans, true);
                syncAni.Play(cameraClip);
                // 切换镜头
                cameraSer = cameraManager.CameraSync(syncCamera, false);
                UIController.Ins.HideAllUI();
                events.WatchEvent(CoreEventCode.Camera_StopAuxiliary, OnStopAuxiliary);
            }
        }

        protected void OnStopAuxiliary(object data)
        {
            // Reacts only to the stop event for this action's own camera serial.
            if (cameraSer == (int)data)
            {
                cameraSer = -1;
                ClearCamera();
            }
        }
    }
}
