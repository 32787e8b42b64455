using HotUpdate.Play;

namespace HotUpdate
{
    /// <summary>
    /// 动作节点。一次执行的过程：DoEvaluate 通过后第一次 Tick 时 DoEnter 进入（Status 变 Running），
    /// 之后每次 Tick 调 DoExecute，返回 Finish 时 DoExit 退出（Status 变 Finish）。
    /// 执行中被别的节点取代时 DoTransition（默认即 DoExit）；DoEvaluate 里置 againDoEnter 可在执行中用新数据再次 DoEnter。
    /// </summary>
    public abstract class BehaviorAction : BehaviorNode
    {
        public const int TYPE_DEAD = BehaviorType.DEAD;
        public const int TYPE_REVIVE = BehaviorType.RELIVE;
        public const int TYPE_MOVE = BehaviorType.MOVE;
        public const int TYPE_CAST = BehaviorType.CAST;
        /// <summary> 技能中断 </summary>
        public const int TYPE_CAST_OVER = BehaviorType.CAST_INTERRUPT;
        /// <summary> 技能就绪结束，进入下一段 </summary>
        public const int TYPE_CAST_NEXT = BehaviorType.CAST_READYING_OFF;
        public const int TYPE_REPEL = BehaviorType.REPEL;
        public const int TYPE_COLLECT = BehaviorType.COLLECT;

        /// <summary>
        /// 执行中再次用新数据进入（DoEvaluate 里设置，下次 Tick 时用掉）
        /// </summary>
        protected bool againDoEnter;

        /// <summary>
        /// 动作类型，对应数据的 Type
        /// </summary>
        public abstract int Type { get; }

        public override bool Evaluate(IBehaviorData data)
        {
            return DoEvaluate(data);
        }

        public override void Tick(IBehaviorData data)
        {
            if (Status != ActionStatus.Running || againDoEnter)
            {
                againDoEnter = false;
                DoEnter(data);
                Status = ActionStatus.Running;
            }

            if (DoExecute() == ActionStatus.Finish)
            {
                DoExit();
                Status = ActionStatus.Finish;
            }
        }

        public override void Transition()
        {
            if (Status == ActionStatus.Running)
            {
                DoTransition();
            }
            againDoEnter = false;
        }

        public override void Reset()
        {
            if (Status == ActionStatus.Running)
            {
                DoExit();
            }
            Status = ActionStatus.Ready;
            againDoEnter = false;
        }

        protected virtual bool DoEvaluate(IBehaviorData data)
        {
            return false;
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

        /// <summary>
        /// 执行中被取代
        /// </summary>
        protected virtual void DoTransition()
        {
            DoExit();
            Status = ActionStatus.Ready;
        }
    }
}
