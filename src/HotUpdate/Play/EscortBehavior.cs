/*
 * Escort behavior that queues every accepted data item and drains the whole queue each update in
 * arrival order. Move-sync items go straight to the move action; other items run through Evaluate
 * and Tick and are released afterwards if still live with State None. With an empty queue the tree
 * is evaluated and ticked with null. Stop releases whatever is still queued.
 */
using System.Collections.Generic;

namespace HotUpdate.Play
{
    /// <summary>
    /// 护送行为
    /// </summary>
    public class EscortBehavior : AbsBehavior
    {
        private Queue<IBehaviorData> queues;
        private MoveAction move;
        private IdleAction idle;

        public override bool HasWaitExecuteData => queues.Count > 0;

        public override string IdleClip => idle.Clip;

        public override void Initialize()
        {
            queues = new Queue<IBehaviorData>();
            move = new MoveAction();
            idle = new EscortIdleAction();
            // Move and idle go into a priority selector. That selector runs in parallel with
            // HitAction, under the death action that is added to the root first.
            var ps = new BehaviorPrioritySelector();
            ps.AddNode(move);
            ps.AddNode(idle);
            var pl = new BehaviorParallel();
            pl.AddNode(new HitAction());
            pl.AddNode(ps);
            AddNode(new DeadAction());
            AddNode(pl);
        }

        public override void Execute( IBehaviorData data)
        {
            if (!running)
            {
                data.Release();
                return;
            }
            queues.Enqueue(data);
        }
        protected override void OnUpdate()
        {
            if (queues.Count == 0)
            {
                Evaluate(null);
                Tick(null);
                return;
            }
            while (queues.Count>0)
            {
                var dat = queues.Dequeue();
                if (dat.Type == BehaviorType.MOVE_SYNC)
                {
                    move.Sync(dat as MoveSyncData);
                    // Sync items skip Evaluate, Tick and the release check below.
                    continue;
                }
                Evaluate(dat);
                Tick(dat);
                if (!dat.Released && dat.State == StateType.None) dat.Release();
            }
        }

        protected override void Stop()
        {
            base.Stop();
            while (queues.Count>0)
                queues.Dequeue().Release();
        }
    }
}
