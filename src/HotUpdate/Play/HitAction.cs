/*
 * Applies one incoming hit to the unit. DoEnter reads the HitData's HurtInfo and updates head
 * info, boss HP events and the camera lock. It plays a hurt animation node, a rim flash, and
 * either the hit clip or, on spine bodies, a shake-and-tint tween, then shows the hurt number.
 * DoExecute keeps running until the hit clip or spine shake ends. DoExit clears the tween, then
 * either starts a DeadData behavior for a killing blow or returns to the idle clip. A new hit
 * re-enters through DoEvaluate. The spine materials and sequence are reused across hits and
 * dropped in DoExit.
 */
using AOT;
using UnityEngine;
using DG.Tweening;

namespace HotUpdate.Play
{
    public class HitAction : BehaviorAction
    {
        private string clip;
        /// <summary>
        /// Set by a killing hit. While it is true, later hits are released with no effect until
        /// DoExit resets it.
        /// </summary>
        private bool isDead;
        /// <summary>
        /// Entry time, used for the 0.2 s fallback in DoExecute.
        /// </summary>
        private float time;
        /// <summary>
        /// The attacker is kept only when the hurt's caster object still carries the guid recorded
        /// in the hurt.
        /// </summary>
        private UnitData caster;

        /// <summary>
        /// Spine shake geometry: the offset is divided by body scale, and the moves are left 0.05
        /// s, right 0.1 s, then back to center 0.05 s, 0.2 s in all.
        /// </summary>
        private const float SPINE_HIT_OFFSET = 0.25f;
        private const float SPINE_HIT_INTERVAL = 0.1f;
        private const float SPINE_HIT_HALF_INTERVAL = 0.05f;
        private const string SPINE_MATERIAL_KEYWORD_COLOR_ADJUST = "_COLOR_ADJUST";
        /// <summary>
        /// True from the start of a spine shake until its sequence completes; DoExecute finishes
        /// the action once it is false.
        /// </summary>
        private bool spineHiting;
        private Sequence spineHitSequence;
        private Material spineOriginMaterial;
        private Material spineReplaceMaterial;

        public override int Type
        {
            get
            {
                return Behavior.HIT;
            }
        }

        protected override void DoEnter(IBehaviorData data)
        {
            HurtInfo hurt = (data as HitData).hurt;
            // Released data, a released hurt, or a unit already hit fatally: the data is
            // discarded.
            if (data.Released || hurt.Released || isDead)
            {
                data.Release();
                return;
            }
            if (hurt.caster != null && hurt.caster.Guid == hurt.casterId)
            {
                caster = hurt.caster;
            }
            else
            {
                caster = null;
            }
            isDead = HurtType.IsDeadHurt(hurt.type);
            if (isDead)
            {
                // A killing blow sets no hit clip, so DoExecute finishes at once for non-spine
                // bodies.
                clip = string.Empty;
                if (unit.Type == UnitType.MONSTER)
                {
                    MonsterData monster = unit.Data as MonsterData;
                    // The boss-kill camera runs only when the monster's db enables slow motion,
                    // the unit is in camera, the caster's body is loaded and no timeline is
                    // playing.
                    if (monster.Db.slowMotion && unit.Data.InCamera && caster != null && caster.Unit.Body.IsLoaded && !Singleton<TimelineModule>.Ins.playing)
                    {
                        Singleton<CameraManager>.Ins.BossKill(caster.Unit, new UnitBase[] { caster.Unit, unit });
                    }
                    if (monster.Db.type == 2 || monster.Db.type == 1)
                    {
                        // For monster db types 1 and 2, the HP-change event reports a change of
                        // -MaxHp.
                        AOT.Singleton<HotUpdate.Event.EventModule>.Ins.TriggerEvent(Events.Monster_BossHpChange, null, new MonsterHpChangeInfo(monster.Db.id, -monster.MaxHp), false);
                    }
                }
                else if (unit.Type == UnitType.HERO && (unit.Data as HeroData).slowMotion && unit.Data.InCamera && caster != null && caster.Unit.Body.IsLoaded && !Singleton<TimelineModule>.Ins.playing) 
                {
                    Singleton<CameraManager>.Ins.BossKill(caster.Unit, new UnitBase[] { caster.Unit, unit });
                }
            }
            else
            {
                // A monster without head info gets one if it is friendly. It also gets one if we
                // or a friend hit it and it is visible or our unit has EYESIGHT.
                if (unit.Type == UnitType.MONSTER && unit.HeadInfo == null)
                {
                    if (GlobalModule.SelfData.IsFriendly(unit.Data))
                    {
                        (unit.Data as MonsterData).ShowHeadInfo();
                    }
                    else if (caster != null)
                    {
                        if (caster.IsOurSelf || GlobalModule.SelfData.IsFriendly(caster))
                        {
                            if (!unit.State.HasEffective(StateType.INVISIBLE) || GlobalModule.SelfData.Unit.State.HasEffective(StateType.EYESIGHT))
                            {
                                (unit.Data as MonsterData).ShowHeadInfo();
                            }
                        }
                    }
                }
                if (hurt.hurt != 0)
                {
                    unit.HeadInfo?.ValidateHp();
                    if (unit.Type == UnitType.MONSTER)
                    {
                        if ((unit.Data as MonsterData).Db.type == 2 || (unit.Data as MonsterData).Db.type == 1)
                        {
                            AOT.Singleton<HotUpdate.Event.EventModule>.Ins.TriggerEvent(Events.Monster_BossHpChange, null, new MonsterHpChangeInfo((unit.Data as MonsterData).Db.id, -hurt.hurt), false);
                        }
                    }
                }
                // Hits by self lock the camera on the target if it is already locked. They also
                // lock it if nothing is locked and the target is visible to the caster.
                if (caster != null && caster.IsSelf)
                {
                    if (unit.Locked || (Singleton<CameraManager>.Ins.Locker == null && (!unit.State.HasEffective(StateType.INVISIBLE) || caster.Unit.State.HasEffective(StateType.EYESIGHT))))
                    {
                        Singleton<CameraManager>.Ins.LockUnit(unit, true);
                    }
                }
            }
            if (unit.Actived && unit.InCamera)
            {
                if (hurt.aniNode != null)
                {
                    if (unit.Locked || unit.Data.InCamera)
                    {
                        // Teammate hurt animations play only when the setting allows them.
                        // Otherwise they play only when neither the unit nor the caster is a
                        // teammate.
                        if (Singleton<ActiveManager>.Ins.ShowTeammatesAni || (!GlobalModule.SelfData.IsTeammates(unit.Data) && (caster == null || !GlobalModule.SelfData.IsTeammates(caster))))
                        {
                            SkillHurtAni.Take(unit.Guid)?.Play(hurt.aniNode, hurt.shake, unit, caster?.Unit);
                        }
                    }
                }
                if (!isDead)
                {
                    if (unit.Body.IsSpine)
                    {
                        HitShow();
                    }
                    else if (HurtType.IsHPHurt(hurt.type) && unit.State.HasEffective(StateType.IDLING))
                    {
                        // The hit clip only replaces idle-type clips, so other playing clips are
                        // left alone.
                        if (unit.Animator.Clip == "idle" || unit.Animator.Clip == "hit" || unit.Animator.Clip == "stand" || unit.Animator.Clip == "idle_show")
                        {
                            clip = "hit";
                            unit.Animator.Play(clip, true, 1f, SPINE_HIT_HALF_INTERVAL, 0, 0);
                        }
                    }
                    if (!unit.IsOurSelf)
                    {
                        if (unit.Locked || unit.Data.InCamera)
                        {
                            // The rim effect guid is the negated absolute unit guid, so each unit
                            // reuses one effect; guids 42 and -42 both map to -42.
                            int effectGuid = Mathf.Abs((int)unit.Guid) * -1;
                            HitRimEffect effect = (HitRimEffect)unit.GetEffect(effectGuid);
                            if (effect == null)
                            {
                                effect = HitRimEffect.Take(effectGuid);
                                unit.AddEffect(effect);
                            }
                            effect.Play(unit.Body.Trans, 0.3f);
                        }
                    }
                }
            }
            if (caster != null)
            {
                // A monster that hits us or a friend has its own head info shown.
                if (caster.Type == UnitType.MONSTER && caster.Unit.HeadInfo == null)
                {
                    if (unit.IsOurSelf || GlobalModule.SelfData.IsFriendly(unit.Data))
                    {
                        (caster as MonsterData).ShowHeadInfo();
                    }
                }
                // On our own unit, a caster that is set active but not yet activated is activated.
                if (unit.IsOurSelf && !caster.Actived && caster.ActiveSelf)
                {
                    caster.ValidateActive(true, true);
                }
            }
            Singleton<HurtPool>.Ins.Show(hurt);
            time = Time.time;
        }

        protected override ActionStatus DoExecute()
        {
            // Finishes once the unit is inactive or its body is not loaded.
            if (!unit.Actived || !unit.Body.IsLoaded)
            {
                return ActionStatus.Finish;
            }
            // Spine bodies run until the shake sequence completes.
            if (unit.Body.IsSpine)
            {
                if (!spineHiting)
                {
                    return ActionStatus.Finish;
                }
            }
            else if (string.IsNullOrEmpty(clip) || unit.Animator.Clip != clip)
            {
                return ActionStatus.Finish;
            }
            else
            {
                // Non-spine bodies finish when the hit clip completes. They also finish if the
                // animator has not entered the hit state within 0.2 s of entry.
                AnimatorStateInfo state = unit.Animator.GetCurrentAnimatorStateInfo();
                if (state.IsName(clip))
                {
                    if (state.normalizedTime >= 1f)
                    {
                        return ActionStatus.Finish;
                    }
                }
                else if (Time.time - time > 0.2f)
                {
                    return ActionStatus.Finish;
                }
            }
            return ActionStatus.Running;
        }

        protected override void DoExit()
        {
            if (!unit.Released)
            {
                // Stops any shake and restores the original material before choosing the next
                // behavior.
                HitShow(true);
                // Dead data is only issued when the unit's data confirms it is dead.
                if (isDead && (unit.Data as LivingData).IsDead)
                {
                    DeadData dead = AOT.Singleton<BehaviorFactory>.Ins.TakeData<DeadData>();
                    dead.caster = caster;
                    unit.Behavior.Execute(dead);
                }
                else if (unit.Animator.Clip == clip)
                {
                    // Returns to the idle clip only if the hit clip is still the current one.
                    unit.Animator.Play(unit.Behavior.IdleClip, false, 1f, SPINE_HIT_HALF_INTERVAL, 0, 0);
                }
            }
            isDead = false;
            clip = string.Empty;
            caster = null;
        }

        /// <summary>
        /// Another hit re-enters this action; other requests get true only while this action
        /// reports Running.
        /// </summary>
        protected override bool DoEvaluate(IBehaviorData data)
        {
            if (data != null && data.Type == Type)
            {
                againDoEnter = true;
                return true;
            }
            return Status == ActionStatus.Running;
        }

        /// <summary>
        /// With clear set, a sequence still mid-way first restores the material through HitShowEnd.
        /// The sequence is then killed and both material references are dropped, so the next hit
        /// builds a new replacement.
        /// </summary>
        private void HitShow(bool clear = false)
        {
            if (clear)
            {
                if (spineHitSequence != null)
                {
                    if (!spineHitSequence.IsComplete())
                    {
                        HitShowEnd();
                    }
                    spineHitSequence.Kill();
                    spineHitSequence = null;
                    spineOriginMaterial = null;
                    spineReplaceMaterial = null;
                }
            }
            else  if (unit.Body.IsSpine)
            {
                spineHiting = true;
                if (spineOriginMaterial == null)
                {
                    // The replacement is a copy of the spine's material with the color-adjust
                    // keyword enabled, made once and reused until cleared.
                    spineOriginMaterial = unit.Animator.GetSpineMaterial();
                    spineReplaceMaterial = new Material(spineOriginMaterial);
                    spineReplaceMaterial.EnableKeyword(SPINE_MATERIAL_KEYWORD_COLOR_ADJUST);
                }
                if (spineHitSequence == null)
                {
                    unit.Animator.ModifySpineMaterial(spineOriginMaterial, spineReplaceMaterial);
                    unit.Body.SpineTrans.localPosition = new Vector3(0f, unit.Body.SpineTrans.localPosition.y, 0f);
                    // SetAutoKill(false) keeps the sequence alive, so later hits can Restart it.
                    spineHitSequence = DOTween.Sequence().SetAutoKill(false);
                    spineHitSequence.Append(unit.Body.SpineTrans.DOLocalMove(new Vector3(-SPINE_HIT_OFFSET / unit.Body.Scale, unit.Body.SpineTrans.localPosition.y, 0f), SPINE_HIT_HALF_INTERVAL));
                    spineHitSequence.Append(unit.Body.SpineTrans.DOLocalMove(new Vector3(SPINE_HIT_OFFSET / unit.Body.Scale, unit.Body.SpineTrans.localPosition.y, 0f), SPINE_HIT_INTERVAL));
                    spineHitSequence.Append(unit.Body.SpineTrans.DOLocalMove(new Vector3(0f, unit.Body.SpineTrans.localPosition.y, 0f), SPINE_HIT_HALF_INTERVAL));
                    spineHitSequence.OnComplete(HitShowEnd);
                }
                else
                {
                    // A hit during a running shake recenters the body and restarts the sequence.
                    // The tinted material is swapped in again when Complete returns true.
                    if (DoTweenUtil.Complete(spineHitSequence, false))
                    {
                        unit.Animator.ModifySpineMaterial(spineOriginMaterial, spineReplaceMaterial);
                    }
                    spineHitSequence.OnComplete(HitShowEnd);
                    unit.Body.SpineTrans.localPosition = new Vector3(0f, unit.Body.SpineTrans.localPosition.y, 0f);
                    spineHitSequence.Restart(true, -1f);
                }
            }
        }

        private void HitShowEnd()
        {
            spineHiting = false;
            if (unit != null)
            {
                // Passing the original material as both arguments puts the untinted look back.
                unit.Animator?.ModifySpineMaterial(spineOriginMaterial, spineOriginMaterial);
            }
        }
    }
}
