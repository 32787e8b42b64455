/*
 * Behavior for a collectible map object that keeps at most one pending data item. Execute stores
 * the newest item and releases any older one. OnUpdate hands the item once to Evaluate and Tick,
 * or ticks with null when nothing is pending.
 */
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 采集行为
    /// </summary>
    public class CollectionBehavior : AbsBehavior
    {
        private IBehaviorData data;
        private IdleAction idle;

        public override bool HasWaitExecuteData => data != null;

        public override string IdleClip => idle.Clip;

        public override void Initialize()
        {
            AddNode(new CollectionDeadAction());
            idle = new CollectionIdleAction();
            AddNode(idle);
        }

        public override void Execute(IBehaviorData data)
        {
            // Data is rejected and released here when the behavior is stopped or the unit state
            // cannot execute it.
            if (!running || !unit.State.CanExecute(data))
            {
                data.Release();
                return;
            }
            if (this.data != null) this.data.Release();
            this.data = data;
        }
        protected override void OnUpdate()
        {
            if (data == null)
            {
                Evaluate(null);
                Tick(null);
                return;
            }
            var tmp = data;
            // The slot is cleared before Evaluate, so data sent through Execute during this tick
            // is kept for the next one.
            data = null;
            Evaluate(tmp);
            Tick(tmp);
            if (!tmp.Released && tmp.State == StateType.INVALID) tmp.Release();
        }
    }
}
