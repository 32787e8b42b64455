/*
 * Hero idle that always plays the stand clip and marks the unit IDLING while active. A repeated
 * IDLE request re-runs DoEnter through againDoEnter rather than being turned away. Any other
 * request is also accepted, because DoEvaluate always returns true. Exit resets both timers to
 * float.MinValue and clears IDLING.
 */
using AOT;
using UnityEngine;

namespace HotUpdate.Play
{
    public class HeroIdleAction : IdleAction
    {
        private const float IDLE_SHOW = 15f;
        private float standTime = float.MinValue;
        private float idleTime = float.MinValue;

        public override string Clip
        {
            get
            {
                return "stand";
            }
        }

        protected bool IdleShowEnabled
        {
            get
            {
                return !unit.Mount.Inited && Singleton<CameraManager>.Ins.MainCameraEffective && unit.State.IsIdling && !unit.State.HasEffective(StateType.CONFUSION) && !unit.State.HasEffective(StateType.BEAT_BACK) && !unit.State.HasEffective(StateType.POSE);
            }
        }

        protected override void DoEnter(IBehaviorData data)
        {
            // An IDLE data carries nothing this action reads, so it is released here.
            if (data != null && data.Type == Behavior.IDLE)
            {
                data.Release();
            }
            // Unlike the base idle, IDLING is set before the clip starts.
            unit.State.Effective(StateType.IDLING);
            unit.Animator.Play(Clip, false, 1f, 0.05f, 0, 0);
        }

        protected override ActionStatus DoExecute()
        {
            return ActionStatus.Running;
        }

        protected override void DoExit()
        {
            standTime = float.MinValue;
            idleTime = float.MinValue;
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
