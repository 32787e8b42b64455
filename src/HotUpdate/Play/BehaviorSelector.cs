/*
 * Behavior node in which Evaluate picks a child into selected and Tick switches to it. The chosen
 * child stays in current across frames until it stops running or stops accepting.
 */
using System.Collections.Generic;

namespace HotUpdate.Play
{
    /// <summary>
    /// Runs one child at a time. The running child keeps the turn while it still takes the
    /// request; otherwise the children are asked in the order they were added, and the first that
    /// takes it replaces the running one (which is reset).
    /// </summary>
    public class BehaviorSelector : BehaviorAction
    {
        protected readonly List<BehaviorAction> nodes = new List<BehaviorAction>();
        protected BehaviorAction current;
        protected BehaviorAction selected;

        /// <summary>
        /// Reports the running child's type, or 0 when no child is running.
        /// </summary>
        public override int Type => current != null ? current.Type : 0;

        public void AddNode(BehaviorAction node)
        {
            nodes.Add(node);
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
            selected = null;
            // The running child is asked first, so it wins over earlier children that would also
            // accept.
            if (current != null && current.Evaluate(data))
            {
                selected = current;
                return true;
            }
            for (int i = 0; i < nodes.Count; i++)
            {
                // current is skipped here because it already declined above.
                if (nodes[i] != current && nodes[i].Evaluate(data))
                {
                    selected = nodes[i];
                    return true;
                }
            }
            return false;
        }

        public override BehaviorState Tick(IBehaviorData data)
        {
            // Switching resets the outgoing child before the new one is ticked.
            if (selected != current)
            {
                current?.Reset();
                current = selected;
            }
            // When no child accepted, the node finishes without ticking any child.
            if (current == null)
            {
                Status = ActionStatus.Finish;
                State = BehaviorState.Finish;
                return State;
            }

            State = current.Tick(data);
            if (State == BehaviorState.Running)
            {
                Status = ActionStatus.Running;
            }
            else
            {
                Status = ActionStatus.Finish;
                // A child that stops running is dropped, so the next Evaluate starts again from
                // the first child. Worked example: with children A and B, a running B that still
                // accepts keeps going even if A would accept. Once B finishes, A is tried first.
                current = null;
            }
            // Keeps selected equal to current, so a Tick with no new Evaluate continues the same
            // child without resetting it.
            selected = current;
            return State;
        }

        public override void Reset()
        {
            for (int i = 0; i < nodes.Count; i++)
            {
                nodes[i].Reset();
            }
            current = null;
            selected = null;
            Status = ActionStatus.Ready;
            State = BehaviorState.Invalid;
        }
    }
}
