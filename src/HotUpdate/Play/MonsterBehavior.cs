/*
 * Monster behavior that queues accepted data and drains the queue each update in arrival order.
 * Move-sync items only update the move action; other items go through Evaluate and Tick. Any item
 * still live with State None is released afterwards. An empty queue ticks the tree with null, and
 * Stop releases leftover items.
 */
using System.Collections.Generic;
namespace HotUpdate.Play
{
    public class MonsterBehavior : AbsBehavior
    {
        private Queue<IBehaviorData> queues;
        private MoveAction move;
        private IdleAction idle;

        public override bool HasWaitExecuteData => queues.Count > 0;

        public override string IdleClip => idle.Clip;

        public override void Initialize()
        {
            queues = new Queue<IBehaviorData>();
            // Beat-back and the monster cast composite share one parallel node, placed in the
            // selector after move.
            var pr = new BehaviorParallel();
            pr.AddNode(new BeatBackAction());
            pr.AddNode (new MonsterCastCompositeAction());
            
            var ps = new BehaviorSelector();
            move = new MoveAction();
            ps.AddNode(move);
            ps.AddNode(pr);
            ps.AddNode(new RepelAction());
            ps.AddNode(new BlowUpAction());
            ps.AddNode(new ProvokeAction());
            var ps2 = new BehaviorPrioritySelector();
            ps2.AddNode(ps);

            idle = new IdleAction();
            ps2.AddNode(idle);
            
            // HitAction runs beside the priority selector of that selector and idle. Relive and
            // monster death are added to the root first.
            var pl = new BehaviorParallel();
            pl.AddNode(new HitAction());
            pl.AddNode(ps2);
            AddNode(new ReliveAction());
            AddNode(new MonsterDeadAction());
            AddNode(pl);
        }

        public override void Execute(IBehaviorData data)
        {
            if (!running)
            {
                data.Release();
                return;
            }
            // Data is only queued here; nothing runs until OnUpdate.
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
                }
                else
                {
                    Evaluate(dat);
                    Tick(dat);
                }
                if (!dat.Released && dat.State == StateType.None) dat.Release();
            }
        }

        protected override void Stop()
        {
            // The base is stopped first, then every queued item is released so none stays out of
            // the pool.
            base.Stop();
            while (queues.Count>0)
                queues.Dequeue().Release();
        }
    }
}
