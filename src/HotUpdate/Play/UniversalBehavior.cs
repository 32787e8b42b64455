/*
 * Runs a general unit's behavior tree from a queue of incoming behavior data. The tree has a dead
 * action first, then a parallel root that pairs a hit action with a priority selector over
 * movement and idle. Execute queues data only while running. Each update either ticks with null
 * when the queue is empty, or drains the queue, sending move sync data to the move action and
 * passing the rest through Evaluate and Tick.
 */
using System.Collections.Generic;

namespace HotUpdate.Play
{
    
    /// <summary>
    /// 通用行为树
    /// </summary>
    public class UniversalBehavior : AbsBehavior
    {
        private Queue<IBehaviorData> queues;
        private MoveAction move;
        private IdleAction idle;

        public override bool HasWaitExecuteData
        {
            get { return queues.Count > 0; }
        }

        public override string IdleClip
        {
            get { return idle.Clip; }
        }

        // 行为树构建完成
        public override void Initialize()
        {
            queues = new Queue<IBehaviorData>();

            this.move = new MoveAction();
            this.idle = new IdleAction();
            BehaviorPrioritySelector move_idle = new BehaviorPrioritySelector();
            move_idle.AddNode(this.move);
            move_idle.AddNode(this.idle);

            BehaviorParallel root = new BehaviorParallel();
            root.AddNode(new HitAction());
            root.AddNode(move_idle);

            AddNode(new DeadAction());
            AddNode(root);
        }

        public override void Execute(IBehaviorData data)
        {
            // After a stop, incoming data is released at once instead of being queued.
            if (!running) {
                data.Release();
                return;
            }
            queues.Enqueue(data);
        }

        protected override void OnUpdate()
        {
            // Idle
            if (queues.Count == 0) {
                // With an empty queue, the tree is ticked with null, which keeps idle running.
                Evaluate(null);
                Tick(null);
                return;
            }

            while (queues.Count > 0) {
                IBehaviorData data = queues.Dequeue();
                // Move sync data bypasses the tree and goes straight to the move action.
                if (data.Type == BehaviorType.MOVE_SYNC) {
                    this.move.Sync(data as MoveSyncData);
                    continue;
                }

                Evaluate(data);
                Tick(data);
                // The data is released here only when it is not already released and its State
                // equals StateType.INVALID.
                if (!data.Released && data.State == StateType.INVALID)
                    data.Release();
            }
        }

        protected override void Stop()
        {
            base.Stop();
            // Releases everything still waiting when the tree stops.
            while (queues.Count > 0)
                queues.Dequeue().Release();
        }
    }
}
