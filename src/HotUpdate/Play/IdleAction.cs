/*
 * Base idle behavior: entry plays the Clip (idle here, overridable) and sets IDLING, execution
 * runs until another behavior takes over, and exit clears IDLING.
 */
using UnityEngine;

namespace HotUpdate.Play
{
    public class IdleAction : BehaviorAction
    {
        public virtual string Clip
        {
            get
            {
                return "idle";
            }
        }

        public override int Type
        {
            get
            {
                return Behavior.IDLE;
            }
        }

        protected override void DoEnter(IBehaviorData data)
        {
            // IDLE data carries nothing this action reads, so it is released. DoEvaluate always
            // accepts, and a repeated IDLE re-enters to replay the clip.
            if (data != null && data.Type == Behavior.IDLE)
            {
                data.Release();
            }
            unit.Animator.Play(Clip, false, 1f, 0.05f, 0, 0);
            unit.State.Effective(StateType.IDLING);
        }

        protected override ActionStatus DoExecute()
        {
            return ActionStatus.Running;
        }

        protected override void DoExit()
        {
            unit.State.Ineffective(StateType.IDLING);
        }

        protected override bool DoEvaluate(IBehaviorData data)
        {
            if (data != null && data.Type == Behavior.IDLE)
            {
                againDoEnter = true;
            }
            return true;
        }
    }
}
