/*
 * Cast data for a dash skill that moves the caster through a list of points and may then hit an
 * area. DoEnter starts an optional dash effect and calls DoDash, which tweens the caster to each
 * point in turn with DOTween; each tween's completion calls DoDash again, so the chain advances
 * itself. The status field carries the outcome: Running while moving, Castting for one DoExecute
 * call when the spell has an area after the last point, and Finish otherwise. Release stops a
 * running tween and puts the caster on the final point. Cast checks or replaces the target through
 * SkillModule before the dash begins.
 */
using System;
using AOT;
using DG.Tweening;
using UnityEngine;

namespace HotUpdate.Play
{
    public class DashCastData : BaseCastData
    {
        public override int Type
        {
            get { return CastDataType.Dash; }
        }

        /// <summary>
        /// Aim point; Vector3.zero means none, which skips the warning and the final turn after the
        /// dash.
        /// </summary>
        public Vector3 position;
        /// <summary>
        /// -1 before the first leg; otherwise the index of the point currently being moved to.
        /// </summary>
        private int dashIndex = 0;
        private bool dashing;
        /// <summary>
        /// Kept only when its effect has no positive duration, so this class releases it when the
        /// dash ends or the cast is released.
        /// </summary>
        private Effect dashEffect;
        private CastStatus status;
        private SkillWarnEffect warn;

        /// <summary>
        /// Dash points in order; the last entry is where the caster ends up. Set to null once the
        /// chain finishes.
        /// </summary>
        public Vector3[] dashs;
        public long targeterGuid;
        public UnitData targeter;

        public override bool HasRush
        {
            // A dash list counts as a rush even when no rush offset is set.
            get { return base.HasRush || dashs != null; }
        }

        public override bool HasReadyClip
        {
            // The ready clip is offered only on the first tick and only if the caster's animator
            // actually has that clip.
            get { return tickTimes == 0 && aniDB != null && !string.IsNullOrEmpty(aniDB.readyClip) && caster.Animator.HasClip(aniDB.readyClip); }
        }

        public override void Release()
        {
            if (Released)
            {
                return;
            }

            base.Release();
            if (dashEffect != null)
            {
                dashEffect.Release();
                dashEffect = null;
            }

            if (dashing)
            {
                dashing = false;
                if (!caster.Released)
                {
                    // DOKill(false) stops the tween without completing it, so its OnComplete,
                    // which would call DoDash, does not run.
                    caster.Body.EffectiveMoveTrans?.DOKill(false);
                }

                // An interrupted dash still leaves the caster on the final point, as if it had
                // finished.
                caster.Body.SetPostion(dashs[dashs.Length - 1], false);
            }
            else if (caster != null && !caster.Released && dashs != null)
            {
                // Not yet dashing but points remain, so the caster is still placed on the final
                // point.
                caster.Body.SetPostion(dashs[dashs.Length - 1], false);
            }

            caster = null;
            if (warn != null)
            {
                // The warning is left to release itself instead of being removed at once.
                warn.AutoRelease = true;
                warn = null;
            }

            dashs = null;
            position = Vector3.zero;
        }

        public override void ValidateForward()
        {
            DoValidateForward(0);
        }

        public override void ShowWarnEffect()
        {
            if (spell.warn && spell.warnTime > 0f && position != Vector3.zero && dashs != null)
            {
                // The warning is aimed from the last dash point towards the aim position and
                // anchored at that last point.
                warn = SkillWarnEffectUtil.ShowSkillWarnEffect(caster, spell,
                    (position - dashs[dashs.Length - 1]).normalized,
                    dashs[dashs.Length - 1]);
            }
        }

        public override void RemoveWarnEffect()
        {
            if (warn != null)
            {
                warn.Release();
                warn = null;
            }
        }

        public override bool DoEnter()
        {
            // A dash effect is looked up only when the animation data defines one.
            EffectDB eDB = aniDB != null && aniDB.dash != null ? DB.Get<EffectDB>(aniDB.dash.effect) : null;
            if (eDB != null)
            {
                Effect eff = Singleton<EffectModule>.Ins.Take();
                eff.Parent = caster.Body.Trans;
                eff.Play(eDB.asset, eDB.duration, aniDB.dash.binder, false, true, false);
                if (eDB.duration <= 0)
                {
                    dashEffect = eff;
                }
            }

            // Tells DoDash that no leg has been completed yet, so it must not snap to a previous
            // point.
            dashIndex = -1;
            if (dashs != null)
            {
                // RUSHING is applied only when there is a path to follow; with no points the cast
                // finishes at once.
                caster.State.Effective(StateType.RUSHING);
                DoDash();
            }
            else
            {
                status = CastStatus.Finish;
            }

            // True while the first tween is running; false if the dash finished synchronously.
            return status == CastStatus.Running;
        }

        public override CastStatus DoExecute()
        {
            // Castting is handed out once and then reset to None, so the area step is reported on
            // one call only.
            if (status == CastStatus.Castting)
            {
                status = CastStatus.None;
                return CastStatus.Castting;
            }

            return status;
        }

        private void DoValidateForward(int index)
        {
            if (dashs == null || dashs.Length <= index)
            {
                return;
            }

            // Dash type 0 faces the point; any other value faces away from it. Legs beyond the end
            // of DashTypes use 0.
            int dashType = 0;
            int[] types = (spell as DashSpellDB).DashTypes;
            if (types != null && types.Length > 0 && index < types.Length)
            {
                dashType = types[index];
            }

            caster.Body.SetForward(dashType == 0
                ? dashs[index] - caster.Body.Position3D
                : caster.Body.Position3D - dashs[index]);
        }

        /// <summary>冲刺过程</summary>
        private void DoDash()
        {
            // Without a transform to tween, the whole path is skipped and the caster is placed on
            // its last point.
            if (!caster.Body.EffectiveMoveTrans)
            {
                dashing = false;
                caster.Body.SetPostion(dashs[dashs.Length - 1], false);
                status = CastStatus.Finish;
                dashs = null;
            }
            else
            {
                if (dashIndex != -1)
                {
                    // Reached from a finished tween: the caster is fixed exactly on the point just
                    // reached, and the camera follows a focused caster.
                    caster.Body.SetPostion(dashs[dashIndex], false);
                    if (caster.Focused)
                    {
                        Singleton<SceneController>.Ins.ValidateView(false, MoveState.SKILL_MOVE, dashs[dashIndex]);
                    }
                }

                dashIndex++;
                if (dashIndex >= dashs.Length)
                {
                    dashing = false;
                    dashs = null;
                    if (dashEffect != null)
                    {
                        dashEffect.Release();
                        dashEffect = null;
                    }

                    // With no area the cast ends here; with an area DoExecute reports Castting
                    // once and the caster turns towards the aim position.
                    if (string.IsNullOrEmpty(spell.area))
                    {
                        status = CastStatus.Finish;
                    }
                    else
                    {
                        status = CastStatus.Castting;
                        if (position != Vector3.zero)
                        {
                            caster.Body.SetForward(position - caster.Body.Position3D);
                        }
                    }

                    if (caster.Focused)
                    {
                        Singleton<SceneController>.Ins.ValidateView(false, MoveState.NONE);
                    }
                }
                else
                {
                    dashing = true;
                    status = CastStatus.Running;
                    // Leg length over spell speed, e.g. 6 units at speed 12 gives 0.5 seconds; it
                    // is 0 when the caster already stands on the point.
                    float duration = Vector3.Distance(dashs[dashIndex], caster.Body.Position3D)
                                     / (spell as DashSpellDB).Speed;
                    string[] clips = (spell as DashSpellDB).DashClips;
                    string clip = string.Empty;
                    float speed = 1f;
                    if (clips != null && clips.Length > 0)
                    {
                        // The last leg always uses the last clip; earlier legs use the clip at
                        // their index, falling back to the last clip when the list is shorter.
                        if (dashIndex == dashs.Length - 1)
                        {
                            clip = clips[clips.Length - 1];
                        }
                        else if (dashIndex < clips.Length)
                        {
                            clip = clips[dashIndex];
                        }
                        else
                        {
                            clip = clips[clips.Length - 1];
                        }

                        if (!string.IsNullOrEmpty(clip))
                        {
                            if (caster.Animator.HasClip(clip))
                            {
                                ClipInfo cInfo = caster.Animator.GetClipInfo(clip);
                                // A zero-length leg borrows the clip's length, so the speed below
                                // works out to 1.
                                if (duration == 0)
                                {
                                    duration = cInfo.Length;
                                }

                                if (!cInfo.IsLooping)
                                {
                                    // Playback is scaled so a non-looping clip fits the leg,
                                    // rounded up to hundredths with a floor of 0.1: a 1 second
                                    // clip on a 0.3 second leg gives ceil(333.3)/100 = 3.34.
                                    speed = Mathf.Max(0.1f, Mathf.Ceil(cInfo.Length / duration * 100) / 100f);
                                }
                            }
                            else
                            {
                                // A clip the animator lacks is dropped, falling through to idle.
                                clip = string.Empty;
                            }
                        }
                    }

                    if (string.IsNullOrEmpty(clip))
                    {
                        // Idle also gets a 1 second leg when the distance was zero, so the tween
                        // still takes time.
                        clip = "idle";
                        if (duration == 0)
                        {
                            duration = 1f;
                        }
                    }

                    caster.Animator.Play(clip, true, speed, 0.05f);
                    DoValidateForward(dashIndex);
                    // The completion callback re-enters DoDash to advance to the next point.
                    caster.Body.EffectiveMoveTrans.DOMove(dashs[dashIndex], duration).SetEase(Ease.OutSine)
                        .OnUpdate(OnTweenUpdate).OnComplete(DoDash);
                }
            }
        }

        // DoTween只负责移动，位置采用射线碰撞
        private void OnTweenUpdate()
        {
            if (caster.Body.EffectiveMoveTrans != null)
            {
                caster.Body.SetPostion(caster.Body.EffectiveMoveTrans.position, false);
            }
        }

        public override void SetAttackTarget(UnitData target, Vector3 position)
        {
            // The target's Guid is recorded so Cast can later tell whether the same object still
            // refers to the same unit.
            this.targeter = target;
            if (target != null)
            {
                this.targeterGuid = target.Guid;
            }

            this.position = position;
        }

        public override bool Cast()
        {
            // Charged casts drop any preset target and aim, leaving SkillModule to choose them.
            if (spell.chargingTimes > 0)
            {
                targeter = null;
                position = Vector3.zero;
            }

            if (targeter != null)
            {
                if (targeter.Guid != targeterGuid ||
                    !Singleton<SceneController>.Ins.PkMode.CanCast(targeter, spell))
                {
                    targeter = null; // 若目标发生变化，则不再进行自动寻路，以确保施放方向不变
                }
            }

            // ProcessAttackTarget may replace both target and position through ref; on success the
            // guid of the resulting target is recorded again.
            if (ManagedSingleton<SkillModule>.Ins.ProcessAttackTarget(this, ref targeter, ref position))
            {
                if (targeter != null)
                {
                    targeterGuid = targeter.Guid;
                }

                return true;
            }

            return false;
        }
    }
}
