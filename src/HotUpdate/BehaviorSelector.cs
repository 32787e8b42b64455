namespace HotUpdate
{
    /// <summary>
    /// 选择节点：执行中的子节点仍然通过就继续执行它，否则按顺序选第一个通过的子节点（原来执行的被取代）
    /// </summary>
    public class BehaviorSelector : BehaviorComposite
    {
        protected BehaviorNode current;

        public override bool Evaluate(IBehaviorData data)
        {
            if (current != null && current.Status == ActionStatus.Running && current.Evaluate(data))
            {
                return true;
            }
            return Select(data);
        }

        /// <summary>
        /// 按顺序选第一个通过的子节点
        /// </summary>
        protected bool Select(IBehaviorData data)
        {
            BehaviorNode selected = null;
            foreach (BehaviorNode child in children)
            {
                if (child.Evaluate(data))
                {
                    selected = child;
                    break;
                }
            }
            if (current != null && current != selected)
            {
                current.Transition();
            }
            current = selected;
            return selected != null;
        }

        public override void Tick(IBehaviorData data)
        {
            if (current == null)
            {
                Status = ActionStatus.Finish;
                return;
            }
            current.Tick(data);
            UpdateStatus();
        }

        public override void Transition()
        {
            base.Transition();
            current = null;
        }

        public override void Reset()
        {
            base.Reset();
            current = null;
        }
    }
}
