/*
 * Hero behavior that queues accepted data and drains the queue each update in arrival order.
 * Move-sync items only update the move action; all other items pass through Evaluate and Tick.
 * Either way, an item still live with State None is released after handling. When the queue is
 * empty, the tree is evaluated and ticked with null, and Stop releases anything left.
 */
using System.Collections.Generic;


namespace HotUpdate.Play
{
    public class HeroBehavior:AbsBehavior
    {
        private Queue<IBehaviorData> queues;
        private MoveAction move;
        private IdleAction idle;

        public override bool HasWaitExecuteData => queues.Count > 0;

        public override string IdleClip => idle.Clip;

        public override void Initialize()
        {
            queues = new Queue<IBehaviorData>();
            
            var ss = new BehaviorSelector();
            move = new MoveAction();
            ss.AddNode(move);
            ss.AddNode(new BeatBackAction());
            // The movement-or-beat-back selector and the cast composite share one parallel node.
            var pl = new BehaviorParallel();
            pl.AddNode(ss);
            pl.AddNode(new CastCompositeAction());
            
            // Alternatives to the move/cast node, in this order: collect, jump, repel and blow-up.
            var ss2 = new BehaviorSelector();
            ss2.AddNode(pl);
            ss2.AddNode(new CollectAction());
            ss2.AddNode(new JumpAction());
            ss2.AddNode(new RepelAction());
            ss2.AddNode(new BlowUpAction());

            var ps = new BehaviorPrioritySelector();
            ps.AddNode(ss2);

            idle = new IdleAction();
            ps.AddNode(idle);
            
            // Hit and spirit actions sit beside the main priority selector. Relive and hero death
            // are added to the root before this node.
            var pl2 = new BehaviorParallel();
            pl2.AddNode(ps);
            pl2.AddNode(new HitAction());
            pl2.AddNode(new SpiritAction());
            AddNode(new ReliveAction());
            AddNode (new HeroDeadAction());
            AddNode (pl2 );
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
                }
                else
                {
                    Evaluate(dat);
                    Tick(dat);
                }
                // Unlike in EscortBehavior, sync items also reach this release check.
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
