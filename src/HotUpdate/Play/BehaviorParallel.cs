/*
 * Behavior node that sends the same request to all its children. Evaluate records in the taken
 * list which children accept, and the following Tick ticks only those.
 */
using System.Collections.Generic;

namespace HotUpdate.Play
{
    /// <summary>
    /// Runs every child that takes the request side by side; a running child that no longer
    /// takes it is reset. It runs while any child runs.
    /// </summary>
    public class BehaviorParallel : BehaviorAction
    {
        private readonly List<BehaviorAction> nodes = new List<BehaviorAction>();
        /// <summary>
        /// taken[i] belongs to nodes[i]; AddNode appends to both lists, so the indexes stay
        /// aligned.
        /// </summary>
        private readonly List<bool> taken = new List<bool>();

        public override int Type => 0;

        public void AddNode(BehaviorAction node)
        {
            nodes.Add(node);
            taken.Add(false);
            // A node added after SetUnit gets the unit at once.
            if (unit != null)
            {
                node.SetUnit(unit);
            }
        }

        public override void SetUnit(UnitBase unit)
        {
            base.SetUnit(unit);
            for (int i = 0; i < nodes.Count; i++)
            {
                nodes[i].SetUnit(unit);
            }
        }

        public override bool Evaluate(IBehaviorData data)
        {
            bool any = false;
            // Every child is asked, with no early exit, so each taken flag is fresh.
            for (int i = 0; i < nodes.Count; i++)
            {
                taken[i] = nodes[i].Evaluate(data);
                any |= taken[i];
            }
            return any;
        }

        public override BehaviorState Tick(IBehaviorData data)
        {
            bool running = false;
            for (int i = 0; i < nodes.Count; i++)
            {
                if (taken[i])
                {
                    running |= nodes[i].Tick(data) == BehaviorState.Running;
                }
                else if (nodes[i].Status == ActionStatus.Running)
                {
                    nodes[i].Reset();
                }
                // Flags are cleared after use, so a Tick with no Evaluate before it ticks nothing
                // and resets any running child. Worked example: A accepts, and B declines but was
                // running. A is ticked, B is reset, and the result follows A.
                taken[i] = false;
            }
            Status = running ? ActionStatus.Running : ActionStatus.Finish;
            State = running ? BehaviorState.Running : BehaviorState.Finish;
            return State;
        }

        public override void Reset()
        {
            for (int i = 0; i < nodes.Count; i++)
            {
                nodes[i].Reset();
                taken[i] = false;
            }
            Status = ActionStatus.Ready;
            State = BehaviorState.Invalid;
        }
    }
}
