/*
 * Hop behavior with no enter or exit work that finishes on its first execute. DoEvaluate always
 * accepts another HOP. While this action is running, it accepts other data only when that data's
 * State is StateType.None, and null data only while running.
 */
using UnityEngine;

namespace HotUpdate.Play
{
    public class HopAction : BehaviorAction
    {
        public override int Type
        {
            get
            {
                return Behavior.HOP;
            }
        }

        protected override void DoEnter(IBehaviorData data)
        {

        }

        protected override ActionStatus DoExecute()
        {
            return ActionStatus.Finish;
        }

        protected override void DoExit()
        {

        }

        protected override bool DoEvaluate(IBehaviorData data)
        {
            if (data != null)
            {
                if (data.Type == Type)
                {
                    return true;
                }
                if (Status != ActionStatus.Running)
                {
                    return false;
                }
                return data.State == StateType.None;
            }
            return Status == ActionStatus.Running;
        }
    }
}
