namespace HotUpdate.Play
{
    /// <summary>
    /// A node of a unit's behaviour tree. A leaf action is asked by Evaluate whether it takes a
    /// request (or, with null, whether it keeps running), and is then driven by Tick: the first
    /// tick, or a tick after DoEvaluate set againDoEnter, enters it with the request; every tick
    /// executes it; a Finish from DoExecute exits it. Reset leaves a running node through
    /// DoTransition.
    /// </summary>
    public abstract class BehaviorAction
    {
        // Request types the cast, collect, death and revive nodes compare against, on the scale of
        // BehaviorType (the type of the requests' data).
        public const int TYPE_DEAD = BehaviorType.DEAD;
        public const int TYPE_REVIVE = BehaviorType.RELIVE;
        public const int TYPE_MOVE = BehaviorType.MOVE;
        public const int TYPE_CAST = BehaviorType.CAST;
        /// <summary> 打断施法 </summary>
        public const int TYPE_CAST_OVER = BehaviorType.CAST_INTERRUPT;
        /// <summary> 结束蓄力, 进入下一段 </summary>
        public const int TYPE_CAST_NEXT = BehaviorType.CAST_READYING_OFF;
        public const int TYPE_REPEL = BehaviorType.REPEL;
        public const int TYPE_COLLECT = BehaviorType.COLLECT;

        protected UnitBase unit;

        /// <summary>
        /// Set by DoEvaluate when the running node must be entered again with the new request.
        /// </summary>
        protected bool againDoEnter;

        public ActionStatus Status { get; protected set; } = ActionStatus.Ready;

        public BehaviorState State { get; protected set; } = BehaviorState.Invalid;

        public abstract int Type { get; }

        public virtual void SetUnit(UnitBase unit)
        {
            this.unit = unit;
        }

        public virtual bool Evaluate(IBehaviorData data)
        {
            againDoEnter = false;
            return DoEvaluate(data);
        }

        public virtual BehaviorState Tick(IBehaviorData data)
        {
            if (Status != ActionStatus.Running || againDoEnter)
            {
                againDoEnter = false;
                DoEnter(data);
                Status = ActionStatus.Running;
                State = BehaviorState.Running;
            }

            if (DoExecute() == ActionStatus.Finish)
            {
                Status = ActionStatus.Finish;
                State = BehaviorState.Finish;
                DoExit();
            }
            return State;
        }

        /// <summary>
        /// Stops the node: a running node is left through DoTransition, which exits it.
        /// </summary>
        public virtual void Reset()
        {
            againDoEnter = false;
            DoTransition();
        }

        /// <summary>
        /// Leaves the node for another one; overrides clean up and then call this, which exits a
        /// running node.
        /// </summary>
        protected virtual void DoTransition()
        {
            if (Status == ActionStatus.Running)
            {
                Status = ActionStatus.Finish;
                State = BehaviorState.Finish;
                DoExit();
            }
        }

        protected virtual void DoEnter(IBehaviorData data)
        {
        }

        protected virtual ActionStatus DoExecute()
        {
            return ActionStatus.Finish;
        }

        protected virtual void DoExit()
        {
        }

        protected virtual bool DoEvaluate(IBehaviorData data)
        {
            return false;
        }
    }
}
