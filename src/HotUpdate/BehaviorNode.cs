namespace HotUpdate
{
    /// <summary>
    /// 行为树节点：先 Evaluate 判断这次（带或不带数据）是否由它执行，通过的再 Tick 执行。
    /// 组合节点（BehaviorComposite）挑选子节点，动作节点（BehaviorAction）执行具体行为。
    /// </summary>
    public abstract class BehaviorNode
    {
        /// <summary>
        /// 所属单位
        /// </summary>
        protected UnitBase unit;

        /// <summary>
        /// 节点状态：Running 表示正在执行
        /// </summary>
        public ActionStatus Status { get; protected set; } = ActionStatus.Ready;

        public virtual void SetUnit(UnitBase unit)
        {
            this.unit = unit;
        }

        /// <summary>
        /// 这次是否由本节点执行
        /// </summary>
        public abstract bool Evaluate(IBehaviorData data);

        /// <summary>
        /// 执行一次（每帧或每个数据一次）
        /// </summary>
        public abstract void Tick(IBehaviorData data);

        /// <summary>
        /// 被别的节点取代：正在执行的结束掉
        /// </summary>
        public abstract void Transition();

        /// <summary>
        /// 回到初始状态：正在执行的结束掉
        /// </summary>
        public abstract void Reset();
    }
}
