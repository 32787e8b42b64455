/*
 * Runs a pet's behavior tree from a queue of incoming behavior data. Initialize builds the tree: a
 * dead action first, then a parallel root that pairs a hit action with a priority selector. That
 * selector tries combat moves (movement, casting together with beat-back, repel, blow-up, provoke)
 * before idle. Execute queues data only while running. Each update either ticks the tree with null
 * when the queue is empty, or drains the whole queue.
 */
using System.Collections.Generic;

namespace HotUpdate.Play
{
    /// <summary>
    /// 宠物行为树
    /// </summary>
    public class PetBehavior : AbsBehavior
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
            get { return this.idle.Clip; }
        }

        // 行为树构建完成
        public override void Initialize()
        {
            queues = new Queue<IBehaviorData>();

            BehaviorParallel combat = new BehaviorParallel();
            combat.AddNode(new PetCastCompositeAction());       // 释放技能
            combat.AddNode(new BeatBackAction());               // 宠物反弹首领技能

            BehaviorSelector combatSelector = new BehaviorSelector();
            move = new ProvokerMoveAction();
            combatSelector.AddNode(move);                       // 移动
            combatSelector.AddNode(combat);                     // 释放技能
            combatSelector.AddNode(new RepelAction());          // 冲击
            combatSelector.AddNode(new BlowUpAction());         // 爆炸冲撞
            combatSelector.AddNode(new ProvokeAction());        // 宠物挑衅

            BehaviorPrioritySelector selector = new BehaviorPrioritySelector();
            selector.AddNode(combatSelector);
            idle = new PetIdleAction();
            selector.AddNode(idle);

            BehaviorParallel root = new BehaviorParallel();
            root.AddNode(new HitAction());
            root.AddNode(selector);

            AddNode(new PetDeadAction());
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
                // With nothing queued, the tree is still evaluated and ticked with null, which
                // keeps idle and other passive nodes running.
                Evaluate(null);
                Tick(null);
                return;
            }

            // Every queued item is handled in the same update, in arrival order.
            while (queues.Count > 0) {
                IBehaviorData data = queues.Dequeue();
                // Move sync data goes straight to the move action and never passes through
                // Evaluate or Tick.
                if (data.Type == BehaviorType.MOVE_SYNC) {
                    this.move.Sync(data as MoveSyncData);
                    continue;
                }

                Evaluate(data);
                Tick(data);
                // Data that succeeded is released here unless a node already released it.
                if (!data.Released && data.State == BehaviorNodeState.Success)
                    data.Release();
            }
        }
    
        protected override void Stop()
        {
            base.Stop();
            // Releases everything still waiting, so pooled data is not left behind after a stop.
            while (queues.Count > 0)
                queues.Dequeue().Release();
        }
    }
}
