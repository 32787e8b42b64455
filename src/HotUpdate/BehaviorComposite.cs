using System.Collections.Generic;

namespace HotUpdate
{
    /// <summary>
    /// 组合节点：按加入的顺序持有子节点
    /// </summary>
    public abstract class BehaviorComposite : BehaviorNode
    {
        protected readonly List<BehaviorNode> children = new List<BehaviorNode>();

        public void AddNode(BehaviorNode node)
        {
            children.Add(node);
            if (unit != null)
            {
                node.SetUnit(unit);
            }
        }

        public override void SetUnit(UnitBase unit)
        {
            base.SetUnit(unit);
            foreach (BehaviorNode child in children)
            {
                child.SetUnit(unit);
            }
        }

        public override void Transition()
        {
            foreach (BehaviorNode child in children)
            {
                child.Transition();
            }
            Status = ActionStatus.Ready;
        }

        public override void Reset()
        {
            foreach (BehaviorNode child in children)
            {
                child.Reset();
            }
            Status = ActionStatus.Ready;
        }

        /// <summary>
        /// 有子节点在执行即为执行中
        /// </summary>
        protected void UpdateStatus()
        {
            foreach (BehaviorNode child in children)
            {
                if (child.Status == ActionStatus.Running)
                {
                    Status = ActionStatus.Running;
                    return;
                }
            }
            Status = ActionStatus.Finish;
        }
    }
}
