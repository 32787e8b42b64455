/*
 * Runs a cast as a fixed sequence of child actions — ready, charge, attack and off. It steps to
 * the next child that accepts the CastData in Evaluate and reports Running from Tick. DoEnter
 * handles three inputs: an abort message that sets childIndex to -2, a next message that skips or
 * cuts the charge, and new cast data that restarts the sequence, sets the CASTING/RUSHING states,
 * faces the target and starts the cast sound. DoExecute ticks the current child and searches
 * onward when it stops. DoExit finishes or releases the wrapper and releases the data. DoEvaluate
 * decides which other behaviors this cast lets in.
 */
namespace HotUpdate.Play
{
    public class CastCompositeAction : BehaviorAction
    {
        /// <summary>
        /// Index of the charge child, skipped by SearchChild while ignoreReadying is set.
        /// </summary>
        protected int readyingIndex;
        protected BehaviorAction[] children;
        /// <summary>
        /// Current child. -1 means no child has been searched yet, and -2 means the cast was
        /// aborted and must finish on the next DoExecute.
        /// </summary>
        protected int childIndex;
        /// <summary>
        /// Tells DoExecute to search for the next child instead of ticking the current one.
        /// </summary>
        protected bool next;
        protected bool ignoreReadying;
        protected bool innerTransition;

        protected CastAction castAction;

        protected CastData data;

        public override int Type
        {
            get
            {
                return TYPE_CAST;
            }
        }

        public SpellBaseDB Spell
        {
            get
            {
                if (this.data == null)
                {
                    return null;
                }
                return this.data.data.spell;
            }
        }

        private float BuffCastClipSpeed
        {
            get
            {
                if (this.data.data.spell == null || this.data.data.spell.noChange || (this.unit.Data as LivingData).Buffer == null)
                {
                    return 1;
                }
                return (this.unit.Data as LivingData).Buffer.CastClipSpeed;
            }
        }

        public CastCompositeAction()
        {
            // Children are built in the constructor so that SetUnit can hand them the unit.
            this.InitChildren();
        }

        public override void SetUnit(UnitBase unit)
        {
            base.SetUnit(unit);
            // Each child shares this composite's unit.
            for (int i = this.children.Length - 1; i >= 0; --i)
            {
                this.children[i].SetUnit(unit);
            }
        }

        protected override void DoEnter(IBehaviorData value)
        {
            // Abort: DoEvaluate only lets this in while the charge is running, so the current
            // child is live. The -2 value makes DoExit release the wrapper instead of finishing
            // it.
            if (value.Type == TYPE_CAST_OVER)
            {
                this.children[this.childIndex].Reset();
                this.childIndex = -2;
                return;
            }

            // While the ready clip is still active, the charge is marked to be skipped when the
            // search reaches it. Otherwise the current child, the charge, is cut and the sequence
            // advances.
            if (value.Type == TYPE_CAST_NEXT)
            {
                if (unit.State.HasEffective(StateType.CAST_READY_START))
                {
                    this.ignoreReadying = true;
                }
                else
                {
                    this.children[this.childIndex].Reset();
                    this.next = true;
                }
                return;
            }

            // A new cast while running replaces the old one, and it counts as an inner transition
            // when the spell has no charging times. DoTransition must run before data is replaced,
            // because it releases the old data's cast animation and warning effect.
            if (this.State == BehaviorState.Running)
            {
                this.innerTransition = (value as CastData).data.spell.chargingTimes == 0;
                ManagedSingleton<AudioModule>.Ins.StopDynamicSound(unit.Guid);
                this.castAction.SetTransitionType(this.innerTransition);
                this.DoTransition();
            }

            this.data = value as CastData;
            this.unit.State.Effective(StateType.CASTING);
            // Same distance test as CastAction.InitRush, so RUSHING is only set when that child
            // will actually dash.
            if (this.data.data.rush != UnityEngine.Vector2.zero && UnityEngine.Vector2.Distance(this.data.data.rush, this.unit.Body.Position2D) > 0.1f)
            {
                this.unit.State.Effective(StateType.RUSHING);
            }
            // -1 so the first SearchChild starts at child 0.
            this.childIndex = -1;
            this.next = true;
            this.data.data.ValidateForward();
            if (this.data.data.aniDB != null && !string.IsNullOrEmpty(this.data.data.aniDB.sound))
            {
                ManagedSingleton<AudioModule>.Ins.PlayDynamicSound(unit.Guid, this.data.data.aniDB.sound, this.CalculatePlaySpeed(), this.data.data.aniDB.noSoundSpeed);
            }
        }

        protected override ActionStatus DoExecute()
        {
            if (this.childIndex == -2)
            {
                return ActionStatus.Finish;
            }

            // The first tick after entry, or after a next message, searches for a child; later
            // ticks drive the current child with null data.
            if (this.next)
            {
                next = false;
                if (!this.SearchChild())
                {
                    return ActionStatus.Finish;
                }
            }
            else
            {
                this.children[this.childIndex].Tick(null);
            }

            // When the current child stops, the search continues from the one after it. Only when
            // none is left does the cast end and raise Skill_Cast_Over; the abort path and the
            // early failure above end without it.
            if (this.children[this.childIndex].State == BehaviorState.Running || this.SearchChild())
            {
                return ActionStatus.Running;
            }

            Event.EventModule.Ins.TriggerEvent(Events.Skill_Cast_Over);
            return ActionStatus.Finish;
        }

        protected override void DoExit()
        {
            unit.State.Ineffective(StateType.CASTING);
            if (this.data.data.wrapper != null)
            {
                // An aborted cast releases the wrapper; a cast that ends normally reports
                // CastActionFinished instead.
                if (this.childIndex == -2)
                {
                    this.data.data.wrapper.Release();
                }
                else
                {
                    this.data.data.wrapper.CastActionFinished();
                }
            }

            if (!unit.Released)
            {
                unit.State.Ineffective(StateType.RUSHING);
            }

            // The composite owns the CastData and releases it here.
            this.data.Release();
            this.data = null;

            this.childIndex = -1;
            this.next = false;
            this.ignoreReadying = false;
            this.innerTransition = false;

            // A unit still flagged as moving goes back to its run animation.
            if (unit.State.HasEffective(StateType.MOVING))
            {
                unit.Animator.Play("run", false);
            }
        }

        protected override void DoTransition()
        {
            if (this.State == BehaviorState.Running && this.childIndex >= 0)
            {
                this.children[this.childIndex].Reset();
            }
            // The cast animation and warning effect are kept for an inner transition and released
            // otherwise.
            if (this.data != null && !this.innerTransition)
            {
                this.data.data.wrapper?.ReleaseCastAni();
                this.data.data.RemoveWarnEffect();
            }

            base.DoTransition();
        }

        protected override bool DoEvaluate(IBehaviorData data)
        {
            // Cast data is always accepted and re-entered. Other data is refused unless the cast
            // is running. While running, null data keeps it going.
            if (data != null)
            {
                if (data.Type == this.Type)
                {
                    this.againDoEnter = true;
                    return true;
                }

                if (this.Status != ActionStatus.Running)
                {
                    return false;
                }

                // An abort is only accepted during the charge, and a next message only during
                // ready or charge; both re-enter.
                if (data.Type == BehaviorAction.TYPE_CAST_OVER && unit.State.HasEffective(StateType.CAST_READYING))
                {
                    this.againDoEnter = true;
                    return true;
                }
                else if (data.Type == BehaviorAction.TYPE_CAST_NEXT)
                {
                    if (unit.State.HasEffective(StateType.CAST_READY_START) || unit.State.HasEffective(StateType.CAST_READYING))
                    {
                        this.againDoEnter = true;
                        return true;
                    }
                }
                else if (data.Type == BehaviorAction.TYPE_MOVE)
                {
                    // A move is allowed alongside the cast only if the spell has threadMove and
                    // the current child is not the last one (index 3, the off action).
                    return this.Spell.threadMove && !(this.childIndex == this.children.Length - 1);
                }
                else if (data.Type == BehaviorAction.TYPE_REPEL && !unit.State.HasEffective(StateType.RUSHING))
                {
                    var repelData = (data as RepelData);
                    // Repel types 0 and 100 are accepted unless the unit is dashing; other data
                    // falls through to its own State check.
                    if (repelData.repelType == 0 || repelData.repelType == 100)
                    {
                        return true;
                    }
                }
                return data.State == 0;
            }
            return this.Status == ActionStatus.Running;
        }

        /// <summary>
        /// Order matters: SearchChild walks children by index, and readyingIndex must point at the
        /// charge child.
        /// </summary>
        protected virtual void InitChildren()
        {
            this.children = new BehaviorAction[4];
            //准备动作
            this.children[0] = new CastReadyAction();
            //蓄力动作
            this.children[1] = new CastReadyingAction();
            //攻击动作
            this.children[2] = this.castAction = new CastAction();
            //攻击结束动作
            this.children[3] = new CastOffAction();
            this.readyingIndex = 1;
        }

        protected virtual bool SearchChild()
        {
            if (!unit.Actived)
            {
                return false;
            }

            // Starts after the current child. Each candidate is evaluated with the cast data and
            // ticked, and the first one that reports Running becomes current. For example, a spell
            // with no ready clip that is not a ready skill skips 0 and 1 and runs 2. When none is
            // left, childIndex ends at the array length.
            this.childIndex += 1;
            while (this.childIndex < this.children.Length)
            {
                if (this.ignoreReadying && this.childIndex == this.readyingIndex)
                {
                    this.childIndex += 1;
                    continue;
                }

                if (this.children[this.childIndex].Evaluate(this.data) && this.children[this.childIndex].Tick(this.data) == BehaviorState.Running)
                {
                    return true;
                }
                this.childIndex += 1;
            }

            return false;
        }

        /// <summary>
        /// Same product as CastAction's starting clip speed, or 1 when the clip sets noSoundSpeed;
        /// used as the cast sound's playback speed.
        /// </summary>
        protected float CalculatePlaySpeed()
        {
            if (this.data.data.aniDB.noSoundSpeed)
            {
                return 1;
            }
            float speed = 1;
            if (this.data.data.aniDB != null)
            {
                speed = this.data.data.aniDB.speed * this.BuffCastClipSpeed;
            }
            speed *= this.data.data.spell.AnimationSpeed;
            return speed;
        }
    }
}
