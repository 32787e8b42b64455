/*
 * Idle behaviour for monsters. The clip is an external one from clip-type IdleData, or the buff's
 * idle clip, or "idle", in that order. While the monster has a target and a walk clip, it turns to
 * face the target. If the monster data holds an origin position, the monster slides back to it
 * once and is then removed. A non-looping external clip returns to the normal idle when it
 * finishes. needRemove links DoEnter's slide tween to DoExit, so an interrupted slide still
 * removes the monster.
 */
using DG.Tweening;

namespace HotUpdate.Play
{
    using UnityEngine;
    
    public class MonsterIdleAction : IdleAction
    {
        private MonsterData monster;
        private UnitBase targeter;
        private bool needRemove;
        private bool validateForward;
        private string externalClip;
        private bool checkClip;

        public override string Clip
        {
            get
            {
                // An external clip takes priority. Otherwise the buff idle clip is used only while
                // the Buffed state is active.
                if (!string.IsNullOrEmpty(externalClip))
                {
                    return externalClip;
                }

                if (!unit.State.HasEffective(StateType.Buffed))
                {
                    return "idle";
                }

                return (unit.Data as LivingData).Buffer.IdleClip;
            }
        }

        public override void SetUnit(UnitBase unit)
        {
            base.SetUnit(unit);
            monster = unit.Data as MonsterData;
        }

        protected override void DoEnter(IBehaviorData value)
        {
            if (value != null && value.Type == BehaviourType.Clip)
            {
                externalClip = (value as IdleData).clip;
                // Tracking is needed only when an external clip was actually given.
                checkClip = !string.IsNullOrEmpty(externalClip);
                // The clip-type IdleData is released once its clip has been read.
                value.Release();
            }
            else
            {
                checkClip = false;
            }
            unit.Animator.Play(Clip, false, 1f, 0.2f);
            
            unit.State.Effective(StateType.Idle);
            // A non-zero origin position means the monster slides back over 0.5 s and is then
            // removed. The origin is cleared so this happens only once.
            if (monster != null && monster.orginPosition != Vector3.zero)
            {
                if (unit.Body.EffectiveMoveTrans != null)
                {
                    needRemove = true;
                    unit.Body.EffectiveMoveTrans.DOMove(monster.orginPosition, 0.5f).SetEase(Ease.OutSine).OnComplete(DoRemove);
                }
                else
                {
                    // Without a move transform the slide is skipped and the monster is removed
                    // straight away.
                    DoRemove();
                }
                
                monster.orginPosition = Vector3.zero;
            }
        }

        protected override ActionStatus DoExecute()
        {
            // Turning toward a target is skipped during an external clip, a pending removal or a
            // Control state.
            if (string.IsNullOrEmpty(externalClip) && !needRemove && !unit.State.HasEffective(StateType.Control))
            {
                if (CheckAttackTarget())
                {
                    var forward = (targeter.Body.Position3D - unit.Body.Position3D).normalized;
                    var dot = Vector3.Dot(forward, unit.Body.Forward3D);
                    // Turning starts when the dot product falls below 0.9 and, once started,
                    // continues until it reaches 0.99, so small angles do not keep retriggering
                    // it.
                    if (dot < 0.9f || validateForward && dot < 0.99f)
                    {
                        validateForward = true;
                        unit.Body.SetForward(Vector3.Slerp(unit.Body.Forward3D, forward, 10f * Time.deltaTime));
                        // While turning, walkback plays at half speed.
                        unit.Animator.Play("walkback", false, .5f, 0.05f, 0, 0f, false, true, null);
                    }
                    else
                    {
                        if (validateForward)
                        {
                            validateForward = false;
                            unit.Animator.Play(Clip, false, 1f, 0.2f);
                        }
                    }
                }
                else
                {
                    if (validateForward)
                    {
                        validateForward = false;
                        unit.Animator.Play(Clip, false, 1f, 0.2f);
                    }
                }
            }
            else if (checkClip)
            {
                var info = unit.Animator.GetCurrentAnimatorStateInfo();
                if (info.IsName(externalClip))
                {
                    // A looping external clip keeps playing, and only the completion check stops.
                    if (info.loop)
                    {
                        checkClip = false;
                    }
                    else if (info.normalizedTime >= 1f)
                    {
                        // A one-shot external clip hands back to the normal idle clip once it has
                        // played through.
                        checkClip = false;
                        externalClip = string.Empty;
                        unit.Animator.Play(Clip, false, 1f, 0.2f);
                    }
                }
            }

            return base.DoExecute();
        }

        protected override void DoExit()
        {
            if (needRemove)
            {
                // The slide tween is killed and removal still happens when idle is left mid-slide.
                unit.Body.EffectiveMoveTrans.DOKill();
                DoRemove();
            }

            validateForward = false;
            externalClip = string.Empty;
            checkClip = false;
            targeter = null;
            base.DoExit();
        }

        private bool CheckAttackTarget()
        {
            // Also needs a "walk" clip. The target is stored in targeter as a side effect.
            if (monster == null || !unit.Animator.HasClip("walk") || (targeter = monster.Targeter) == null)
            {
                return false;
            }

            return true;
        }
        
        private void DoRemove()
        {
            needRemove = false;
            // Removal is deferred with CallLater rather than done inside the tween callback or
            // tick.
            Timer.CallLater(() =>
            {
                UnitManager.Ins.RemoveUnit(monster.Guid, UnitType.MONSTER);
            });
        }
    }
}
