/*
 * Runs a local stealth-strike skill in which the caster hides, reappears at a new position,
 * strikes, and repeats. DoReady waits for the ready clip to end, then hides the caster and shows a
 * countdown warning. DoEnter moves the caster to casterPosition, unhides it and restarts the
 * timer. DoExecute waits for each strike clip to end, then either hides again for the next strike
 * or returns the caster to its origin and finishes. SetHideLayer and ResetLayer share the isHide
 * flag so hiding is applied and undone once each, and Release restores position and layer when the
 * skill is cut short.
 */
using UnityEngine;

namespace HotUpdate.Play
{
	public class ThuggeryCastData : BaseCastData
    {
        /// <summary>
        /// Time.time when the current phase began. ShowWarn overwrites it with the seconds left
        /// before the strike.
        /// </summary>
        private float enterTime;
        private bool isHide;

        public Vector3 position;
        public Vector3 casterPosition;
        /// <summary>
        /// Position the caster returns to after the last strike; it is set to zero once used.
        /// </summary>
        public Vector3 casterOrginPosition;

        public override int Type
        {
            get
            {
                return 7;
            }
        }

        public override bool HasReadyClip
        {
            get
            {
                return tickTimes == 0;
            }
        }

        public override void Release()
        {
            if (Released) return;
            base.Release();
            // A cut-short cast sends a live caster back to its origin if known, otherwise to its
            // pending strike position, and makes it visible again.
            if (caster != null && !caster.Released)
            {
                if (casterOrginPosition != Vector3.zero)
                {
                    caster.Body.SetPostion(casterOrginPosition, false);
                }
                else if (casterPosition != Vector3.zero)
                {
                    caster.Body.SetPostion(casterPosition, false);
                }
                ResetLayer();
            }
            position = Vector3.zero;
            casterPosition = Vector3.zero;
            casterOrginPosition = Vector3.zero;
            caster = null;
            enterTime = 0;
            isHide = false;
        }

        public override void ValidateForward()
        {
            if (position != Vector3.zero)
            {
                caster.Body.SetForward(position - caster.Body.Position3D);
            }
        }

        public override bool IsNeedTransition(BaseCastData casting)
        {
            // A new tick of the same spell on the same wrapper takes over directly: the old cast
            // animation is released and no transition plays.
            if (spell == casting.spell && wrapper == casting.wrapper)
            {
                wrapper.ReleaseCastAni();
                return false;
            }
            return true;
        }

        //显示警示效果
        public override void ShowWarnEffect()
        {
        }
        //销毁警示效果
        public override void RemoveWarnEffect()
        {
        }

        public override CastStatus DoReady()
        {
            // enterTime is recorded on the first ready frame only.
            if (enterTime == 0)
                enterTime = Time.time;
            var stateInfo = caster.Animator.GetCurrentAnimatorStateInfo();
            // When the current clip reaches normalized time 1, the ready animation is dropped and
            // the caster hides. Running is returned either way.
            if (stateInfo.IsName(caster.Animator.Clip) && stateInfo.normalizedTime >= 1f)
            {
                wrapper.ReleaseAni(SkillAniType.CAST_READY);
                SetHideLayer();
                ShowWarn();
            }
            return CastStatus.Running;
        }

        //开始执行技能，返回值true时不等待执行完成（开始其他技能），false时等待执行完成
        public override bool DoEnter()
        {
            // The pending strike position is applied once and cleared. If the caster is focused,
            // the camera view also moves to it.
            if (casterPosition != Vector3.zero)
            {
                caster.Body.SetPostion(casterPosition, false);
                if (caster.Focused)
                {
                    SceneController.Ins.ValidateView(false, MoveState.SKILL_MOVE, casterPosition);
                }
                casterPosition = Vector3.zero;
            }
            ValidateForward();
            ResetLayer();
            enterTime = Time.time;
            // Returning false makes the caller wait for DoExecute to finish the cast.
            return false;
        }

        //每帧执行
        public override CastStatus DoExecute()
        {
            // While the caster is still on the hidden layer the strike has not begun, so the cast
            // keeps running.
            if (caster.Body.Layer == 31)
            {
                return CastStatus.Running;
            }
            var stateInfo = caster.Animator.GetCurrentAnimatorStateInfo();
            if (stateInfo.IsName(caster.Animator.Clip) && stateInfo.normalizedTime >= 1f)
            {
                // Each strike spans two ticks, so the strike number is tickTimes / 2 rounded up.
                // With count 3, tickTimes 3 gives 2 and the caster hides again for another strike,
                // while tickTimes 5 or 6 gives 3 and ends the skill.
                if (Mathf.Ceil(tickTimes * 0.5f) < (spell as ThuggerySpellDB).count)
                {
                    wrapper.TakeCastAniToRoot();
                    SetHideLayer();
                    ShowWarn();
                    return CastStatus.Running;
                }
                else
                {
                    // On the final strike the caster returns to its origin, and the animation
                    // record's off clip, if any, plays as an idle behavior.
                    if (casterOrginPosition != Vector3.zero)
                    {
                        caster.Body.SetPostion(casterOrginPosition, false);
                        casterOrginPosition = Vector3.zero;

                        if (aniDB != null && !string.IsNullOrEmpty(aniDB.offClip))
                        {
                            var idleData = BehaviorFactory.Ins.TakeData<IdleData>();
                            idleData.clip = aniDB.offClip;
                            caster.Behavior.Execute(idleData);
                        }
                    }
                    return CastStatus.Finish;
                }
            }
            // None means the strike clip is still playing.
            return CastStatus.None;
        }

        private void SetHideLayer()
        {
            // isHide makes hiding happen once: state 104 is applied, the layer set to 31 and the
            // head info hidden, and none of this repeats until ResetLayer.
            if (!caster.Released && !isHide)
            {
                isHide = true;
                caster.State.Effective(104);
                if (caster.Body.Layer != 31)
                {
                    caster.Body.SetLayer(31);
                }
                caster.HeadInfo?.SetActive(false);
            }
        }
        private void ResetLayer()
        {
            if (!caster.Released && isHide)
            {
                isHide = false;
                caster.State.Ineffective(104);
                if (caster.Body.Layer == 31)
                {
                    caster.Body.SetLayer(caster.DefaultLayer);
                }
                // The head info is shown again only for an active caster.
                if (caster.Actived)
                {
                    caster.HeadInfo?.SetActive(true);
                }
            }
        }

        private void ShowWarn()
        {
            // Casters friendly to the local player get no warning.
            if (GlobalModule.SelfData.IsFriendly(caster.Data))
            {
                return;
            }
            ThuggerySpellDB spell = this.spell as ThuggerySpellDB;
            if (string.IsNullOrEmpty(spell.warnEffect))
            {
                return;
            }
            // enterTime becomes the seconds left before the strike. For example, delay 2 with 0.5
            // s elapsed leaves 1.5, which is above the 0.5 s minimum.
            this.enterTime = spell.delay - Time.time + this.enterTime;
            if (this.enterTime > 0.5f)
            {
                // warnEffect holds up to two effect ids separated by '='. The first plays now and
                // the second after the first stops.
                var effects = spell.warnEffect.Split('=');
                var effectDB = DB.Get<EffectDB>(effects[0].ToInt());
                if (effectDB == null || effectDB.duration <= 0)
                {
                    return;
                }
                // The warning is attached above the head of the focused unit, not the caster.
                var unit = SceneController.Ins.FocusedUnit.Unit;
                if (unit.HeadInfo == null || !unit.HeadInfo.HeadRoot)
                {
                    return;
                }
                var effect = EffectModule.Ins.Take();
                //直接设置transform的LocalPosition会导致警示效果无法显示，此处固定好
                effect.LocalPosition = new Vector3(0, 2, 0);
                effect.Parent = unit.HeadInfo.HeadRoot.transform;
                effect.SetLayer(11);
                effect.OnStopped = OnWarnEffectStoped;
                // Playback speed stretches the effect over the time left; for example, a 3 s
                // effect with 1.5 s left plays at speed 2.
                effect.SetSpeed(effectDB.duration / this.enterTime);
                effect.Play(effectDB.asset, this.enterTime);
            }
        }

        private void OnWarnEffectStoped(Effect effect)
        {
            // The follow-up effect is skipped if the cast was released in the meantime or the
            // warning string has no second id.
            if (!this.Released)
            {
                var unit = SceneController.Ins.FocusedUnit.Unit;
                if (unit.HeadInfo == null || !unit.HeadInfo.HeadRoot)
                {
                    return;
                }
                ThuggerySpellDB spell = this.spell as ThuggerySpellDB;
                var effects = spell.warnEffect.Split('=');
                if (effects.Length < 2)
                {
                    return;
                }
                var effectDB = DB.Get<EffectDB>(effects[1].ToInt());
                if (effectDB == null || effectDB.duration <= 0)
                {
                    return;
                }
                effect = EffectModule.Ins.Take();
                //直接设置transform的LocalPosition会导致警示效果无法显示，此处固定好
                effect.LocalPosition = new Vector3(0, 2, 0);
                effect.Parent = unit.HeadInfo.HeadRoot.transform;
                effect.Play(effectDB.asset, effectDB.duration);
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
