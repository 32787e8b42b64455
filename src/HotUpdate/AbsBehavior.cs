using HotUpdate.Play;

namespace HotUpdate
{
    /// <summary>
    /// 单位的行为树。Initialize 里用 AddNode 搭树（先加的优先），Execute 接收行为数据，
    /// Start 后每帧调 OnUpdate，由子类在其中用 Evaluate/Tick 把数据交给树执行。
    /// </summary>
    public abstract class AbsBehavior
    {
        /// <summary>
        /// 所属单位
        /// </summary>
        protected UnitBase unit;

        /// <summary>
        /// 是否在运行（Start 之后、Stop 之前）
        /// </summary>
        protected bool running;

        /// <summary>
        /// 根节点：按加入顺序的优先选择
        /// </summary>
        private readonly BehaviorPrioritySelector root = new BehaviorPrioritySelector();

        public bool Running => running;

        /// <summary>
        /// 是否有等待执行的数据
        /// </summary>
        public virtual bool HasWaitExecuteData => false;

        /// <summary>
        /// 是否有等待执行且不可替换的数据（死亡、跳跃、复活等）
        /// </summary>
        public virtual bool HasUnReplaceableData => false;

        /// <summary>
        /// 施法中是否可以移动
        /// </summary>
        public virtual bool ThreadMoveInCasting => false;

        /// <summary>
        /// 施法是否可以被打断
        /// </summary>
        public virtual bool InterruptCastEnabled => false;

        /// <summary>
        /// 站立动作名
        /// </summary>
        public virtual string IdleClip => "idle";

        public virtual void SetUnit(UnitBase unit)
        {
            this.unit = unit;
            root.SetUnit(unit);
        }

        /// <summary>
        /// 搭建行为树
        /// </summary>
        public abstract void Initialize();

        /// <summary>
        /// 接收一个行为数据（未运行时应直接释放）
        /// </summary>
        public abstract void Execute(IBehaviorData data);

        /// <summary>
        /// 每帧执行
        /// </summary>
        protected abstract void OnUpdate();

        protected void AddNode(BehaviorAction node)
        {
            root.AddNode(node);
        }

        protected bool Evaluate(IBehaviorData data)
        {
            return root.Evaluate(data);
        }

        protected BehaviorState Tick(IBehaviorData data)
        {
            return root.Tick(data);
        }

        /// <summary>
        /// 开始运行，每帧更新
        /// </summary>
        public void Start()
        {
            if (running)
            {
                return;
            }
            running = true;
            Timer.FrameLoop(1, Update);
        }

        private void Update()
        {
            if (running)
            {
                OnUpdate();
            }
        }

        /// <summary>
        /// 停止运行
        /// </summary>
        protected virtual void Stop()
        {
            running = false;
            Timer.Clear(Update);
        }

        /// <summary>
        /// 结束正在执行的动作并停止运行（单位回收时）
        /// </summary>
        public virtual void Reset()
        {
            root.Reset();
            Stop();
        }
    }
}
