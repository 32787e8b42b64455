/*
 * Behavior for a protected unit that queues accepted data and drains the queue each update in
 * arrival order. Move-sync items are passed to the provoker move action. Other items go through
 * Evaluate and Tick and are released afterwards if still live with State None. An empty queue
 * evaluates and ticks the tree with null, and Stop releases anything still queued.
 */
using System.Collections.Generic;


namespace HotUpdate.Play
{
    public class GodProtectBehavior:AbsBehavior
    {
        private Queue<IBehaviorData> queues;
        private MoveAction move;
        private IdleAction idle;

        public override bool HasWaitExecuteData => queues.Count > 0;

        public override string IdleClip => idle.Clip;

        public override void Initialize()
        {
            queues = new Queue<IBehaviorData>();
            var pl = new BehaviorParallel();
            pl.AddNode(new GodProtectCastCompositeAction());
            pl.AddNode(new BeatBackAction());
            
            var ss = new BehaviorSelector();
            // Stored in the MoveAction field so that OnUpdate can forward sync data to it.
            move = new ProvokerMoveAction();
            ss.AddNode(move);
            ss.AddNode(pl);
            ss.AddNode(new RepelAction());
            ss.AddNode(new BlowUpAction());
            ss.AddNode(new ProvokeAction());
            // The selector holding move, cast-with-beat-back, repel, blow-up and provoke is added
            // first; the idle action follows it in this priority selector.
            var ps = new BehaviorPrioritySelector();
            ps.AddNode(ss);

            idle = new GodProtectIdleAction();
            ps.AddNode(idle);
            var pl2 = new BehaviorParallel();
            pl2.AddNode(new HitAction());
            pl2.AddNode(ps);
            AddNode(new GodProtectDeadAction());
            AddNode(pl2);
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
                    // Sync items skip Evaluate, Tick and the release check.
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
