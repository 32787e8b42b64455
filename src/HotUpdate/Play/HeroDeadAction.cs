/*
 * Death behavior for heroes. On entry it records the time, drops the head info and releases the
 * camera lock on this unit. Each frame it follows the clip chain jifei → jifei_down → jifei_floor,
 * dissolving the body on the last one. It then schedules removal through the unit manager if the
 * unit is set to be removed on death. If the animator has not reached the expected clip within
 * three seconds, removal is triggered anyway. Leaving while running cancels a pending removal and
 * kills body tweens.
 */
using AOT;
using DG.Tweening;
using UnityEngine;

namespace HotUpdate.Play
{
    public class HeroDeadAction : DeadAction
    {
        private float deadTime;
        private bool triggeredRemove;
        private float speed;

        protected override void DoEnter(IBehaviorData value)
        {
            base.DoEnter(value);
            // deadTime is reset at every clip switch, so the three-second fallback counts from the
            // last transition.
            deadTime = Time.time;
            unit.ReleaseHeadInfo();
            if (unit.Locked)
            {
                Singleton<CameraManager>.Ins.LockUnit(null, true);
            }
        }

        protected override ActionStatus DoExecute()
        {
            if (!triggeredRemove)
            {
                // An inactive unit has no animation to wait for, so removal is queued for the next
                // call.
                if (!unit.Actived)
                {
                    DealWithRemove();
                    return ActionStatus.Running;
                }
                AnimatorStateInfo state = unit.Animator.GetCurrentAnimatorStateInfo();
                // The action only advances once the animator's current state matches the clip it
                // last played; until then only the timeout applies.
                if (state.IsName(unit.Animator.Clip))
                {
                    if (state.normalizedTime >= 1f)
                    {
                        if (unit.Animator.Clip == "jifei")
                        {
                            deadTime = Time.time;
                            unit.Animator.Play("jifei_down", true, speed, 0.05f, 0, 0);
                        }
                        else if (unit.Animator.Clip == "jifei_down")
                        {
                            deadTime = Time.time;
                            unit.Animator.Play("jifei_floor", false, 1f, 0.05f, 0, 0);
                            unit.Animator.Dissolve();
                        }
                        else
                        {
                            // Setting this flag stops all further processing until DoExit clears
                            // it.
                            triggeredRemove = true;
                            if (unit.DeadRemove)
                            {
                                // Removal waits the clip length minus 0.2 s, but at least 0.05 s.
                                // For example, a 1.5 s clip gives 1.3 s and a 0.1 s clip gives
                                // 0.05 s.
                                Timer.Once(Mathf.Max(state.length - 0.2f, 0.05f), RemoveUnit);
                            }
                        }
                    }
                }
                else if (Time.time - deadTime > 3f)
                {
                    DealWithRemove();
                }
            }
            return ActionStatus.Running;
        }

        protected override void DoExit()
        {
            base.DoExit();
            triggeredRemove = false;
        }

        protected override void DoTransition()
        {
            if (this.State == BehaviorState.Running)
            {
                // Cancels a scheduled removal and any body tween when this action is left while
                // running.
                Timer.Clear(RemoveUnit);
                if (unit.Body.Trans)
                {
                    unit.Body.Trans.DOKill();
                }
            }
            base.DoTransition();
        }

        private void DealWithRemove()
        {
            triggeredRemove = true;
            if (unit.DeadRemove)
            {
                Timer.CallLater(RemoveUnit);
            }
        }

        private void RemoveUnit()
        {
            Singleton<UnitManager>.Ins.RemoveUnit(unit.Guid, unit.Type);
        }
    }
}
