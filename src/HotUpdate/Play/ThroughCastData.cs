/*
 * Drives a local multi-dash piercing skill in which each cast record moves the caster along a
 * tween to casterPosition by dashEndTime. DoEnter starts the dash, and DoDash picks a dash clip
 * and its speed, then runs a DOTween move. OnTweenUpdate copies the tweened transform into the
 * body, and OnDashComplete snaps the caster and sets the status that DoExecute reports each frame.
 * Release and IsNeedTransition also read Dashing and casterPosition, so an interrupted dash still
 * ends at its destination.
 */
using DG.Tweening;
using UnityEngine;

namespace HotUpdate.Play
{
	/// <summary>
	/// 穿刺式攻击记录
	/// </summary>
	public class ThroughCastData : BaseCastData
    {
        /// <summary>
        /// Set by the dash steps and read by DoExecute. Castting is reported once and then reset.
        /// </summary>
        private CastStatus status;
        private SkillWarnEffect warn;

        public Vector3 position;
        public long dashEndTime;
        public int dashIndex;
        public Vector3 casterPosition;
        public bool Dashing { get; private set; }

        public override int Type
        {
            get
            {
                return 8;
            }
        }

        public override bool HasIdleState
        {
            get
            {
                // Only the first tick has an idle state. The second tick uses a ready clip when
                // the animation record names one that the caster's animator has.
                return tickTimes == 0;
            }
        }

        public override bool HasRush
        {
            get
            {
                return true;
            }
        }

        public override bool HasReadyClip
        {
            get
            {
                return tickTimes == 1 && aniDB != null && !string.IsNullOrEmpty(aniDB.readyClip) &&
                    caster.Animator.HasClip(aniDB.readyClip);
            }
        }

        public override void Release()
        {
            if (Released) return;
            base.Release();

            // An interrupted dash is finished instantly. The caster jumps to the destination and
            // the move tween is killed without completing, so OnDashComplete does not run.
            if (Dashing)
            {
                Dashing = false;
                caster.Body.SetPostion(casterPosition, false);
                caster.Body.EffectiveMoveTrans?.DOKill(false);
            }
            else if (caster != null && !caster.Released && casterPosition != Vector3.zero)
            {
                // A dash that never started still puts the caster at its pending destination,
                // unless the caster is already released.
                caster.Body.SetPostion(casterPosition, false);
            }
            
            caster = null;
            position = Vector3.zero;
            dashEndTime = 0;
            dashIndex = 0;
            casterPosition = Vector3.zero;
            if (warn != null)
            {
                warn.AutoRelease = true;
                warn = null;
            }
        }

        public override void ValidateForward()
        {
        }

        public override bool IsNeedTransition(BaseCastData casting)
        {
            // A new tick of the same spell on the same wrapper replaces the current one without a
            // transition. If that cast is still dashing, its dash is cut short at its destination
            // first.
            if (spell == casting.spell && wrapper == casting.wrapper
                && casting is ThroughCastData throughCast)
            {
                if (throughCast.Dashing)
                {
                    caster.Body.EffectiveMoveTrans?.DOKill(false);
                    caster.Body.SetPostion(throughCast.casterPosition, false);
                }
                wrapper.ReleaseCastAni();
                return false;
            }
            return true;
        }

        //显示警示效果
        public override void ShowWarnEffect()
        {
            if (spell.warn && spell.warnTime > 0 && position != Vector3.zero)
            {
                warn = SkillWarnEffectUtil.ShowSkillWarnEffect(caster, spell, caster.Body.Forward3D, position);
            }
        }

        //销毁警示效果
        public override void RemoveWarnEffect()
        {
            if (warn != null)
            {
                warn.Release();
                warn = null;
            }
        }

        //开始执行技能，返回值true时不等待执行完成（开始其他技能），false时等待执行完成
        public override bool DoEnter()
        {
            DoDash();
            return true;
        }

        //每帧执行
        public override CastStatus DoExecute()
        {
            // Castting is returned on one frame only, then the status drops to None.
            if (status == CastStatus.Castting)
            {
                status = CastStatus.None;
                return CastStatus.Castting;
            }
            return status;
        }

        private void DoDash()
        {
            ThroughSpellDB throughSpell = this.spell as ThroughSpellDB;
            // Remaining dash time converts server milliseconds to seconds. For example, an end
            // time 1500 ms after now gives 1.5 s.
            float duration = (dashEndTime - ServerTime.Ins.Time) * 0.001f;
            // A dash with under 0.1 s left, or a destination within 0.5 units, completes at once
            // by snapping.
            if (duration < 0.1f || Vector3.Distance(casterPosition, caster.Body.Position3D) < 0.5f)
            {
                OnDashComplete();
                return;
            }
            caster.State.Effective(11);
            status = CastStatus.Running;
            Dashing = true;
            caster.Body.SetForward(casterPosition - caster.Body.Position3D);
            // The warning appears on the last dash, once dashIndex reaches the spell's dash count,
            // and only when a target point is set.
            if (dashIndex >= throughSpell.count && position != Vector3.zero)
            {
                ShowWarnEffect();
            }
            string clip = string.Empty;
            float speed = 1;

            var clips = throughSpell.DashClips;
            if (clips != null && clips.Length > 0)
            {
                // dashIndex counts from 1 into the clip list and is clamped to the last clip. With
                // three clips, dash 2 uses clips[1] and dash 5 uses clips[2].
                if (dashIndex - 1 < clips.Length - 1)
                {
                    clip = clips[dashIndex - 1];
                }
                else
                {
                    clip = clips[clips.Length - 1];
                }
                if (!string.IsNullOrEmpty(clip))
                {
                    if (caster.Animator.HasClip(clip))
                    {
                        var clipInfo = caster.Animator.GetClipInfo(clip);
                        if (!clipInfo.IsLooping)
                        {
                            // A non-looping clip is sped up to fill the dash; for example, a 0.6 s
                            // clip over a 0.3 s dash plays at speed 2.
                            speed = clipInfo.Length / duration;
                        }
                    }
                    else
                    {
                        clip = string.Empty;
                    }
                }
            }
            if (string.IsNullOrEmpty(clip))
            {
                // Without a usable clip the caster plays idle.
                clip = "idle";
            }
            caster.Animator.Play(clip, true, speed, 0.05f);

            // The move eases out over the remaining duration.
            caster.Body.EffectiveMoveTrans?.DOMove(casterPosition, duration, false)
                .SetEase(Ease.OutSine).OnUpdate(OnTweenUpdate).OnComplete(OnDashComplete);
        }

        private void OnDashComplete()
        {
            Dashing = false;
            caster.Body.SetPostion(casterPosition, false);
            casterPosition = Vector3.zero;
            if (caster.Focused)
            {
                SceneController.Ins.ValidateView();
            }
            // After the last dash the skill finishes, or reports Castting once when the spell has
            // a final cross. Earlier dashes return to Running for the next tick.
            if (dashIndex >= (spell as ThroughSpellDB).count)
            {
                if ((spell as ThroughSpellDB).hasFinalCross)
                {
                    status = CastStatus.Castting;
                }
                else
                {
                    status = CastStatus.Finish;
                }
            }
            else
            {
                status = CastStatus.Running;
            }
        }

        private void OnTweenUpdate()
        {
            // Each tween step copies the tweened transform into the body, so its logical position
            // follows the dash.
            if (caster.Body.EffectiveMoveTrans != null)
            {
                caster.Body.SetPostion(caster.Body.EffectiveMoveTrans.position, false);
            }
        }

        public override void SetAttackTarget(UnitData target, Vector3 position)
        {
        }

        public override bool Cast()
        {
            return true;
        }
    }
}
