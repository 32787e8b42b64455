using System.Collections.Generic;

namespace HotUpdate
{
    /// <summary>
    /// 并行节点：每个通过的子节点都执行；执行中却不再通过的被取代
    /// </summary>
    public class BehaviorParallel : BehaviorComposite
    {
        private readonly List<BehaviorNode> passed = new List<BehaviorNode>();

        public override bool Evaluate(IBehaviorData data)
        {
            passed.Clear();
            foreach (BehaviorNode child in children)
            {
                if (child.Evaluate(data))
                {
                    passed.Add(child);
                }
                else if (child.Status == ActionStatus.Running)
                {
                    child.Transition();
                }
            }
            return passed.Count > 0;
        }

        public override void Tick(IBehaviorData data)
        {
            foreach (BehaviorNode child in passed)
            {
                child.Tick(data);
            }
            UpdateStatus();
        }

        public override void Transition()
        {
            base.Transition();
            passed.Clear();
        }

        public override void Reset()
        {
            base.Reset();
            passed.Clear();
        }
    }
}
