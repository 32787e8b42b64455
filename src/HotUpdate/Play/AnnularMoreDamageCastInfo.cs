/*
 * Handles one tick of a multi-point area skill that the server reports for a unit cast by someone
 * else. Read fills a wave number, a wave index and a list of map points converted to world
 * positions. ProcessOnOther then does one of three things: passes the tick to a running animation
 * wrapper, registers a new wrapper, or shows the damage at once and releases itself. The wrapper
 * calls DoInitOnOther or Synchronous, and both lead into DealwithHitareaAni. That method shows
 * warnings on the warning wave and hit-area animations on the striking wave, and decides whether
 * damage numbers appear right away.
 */
using UnityEngine;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class AnnularMoreDamageCastInfo : CastInfo
    {
        /// <summary>
        /// World positions of the strike points for this tick, filled by Read. It is null on the
        /// first tick and after Release, and DealwithHitareaAni then shows no areas.
        /// </summary>
        Vector3[] positions;
        private int wave;
        private int waveIndex;

        public override int Type
        {
            get
            {
                return 6;
            }
        }

        public override void Release(bool checkHurt)
        {
            if (Released) return;
            positions = null;
            base.Release(checkHurt);
        }

        public override BaseCastData Clone()
        {
            return base.Clone();
        }

        public override void Read(ByteBuf buf)
        {
            // Only ticks after the first carry wave data, so on tick zero the positions stay null.
            // The layout is wave, wave index, point count, then an x,y pair per point.
            if (this.tickTimes != 0)
            {
                this.wave = buf.ReadInt32();
                this.waveIndex = buf.ReadInt32();

                int length = buf.ReadInt32();
                this.positions = new Vector3[length];
                Point p;
                for (int i = 0; i < length; ++i)
                {
                    p.x = buf.ReadInt32();
                    p.y = buf.ReadInt32();
                    this.positions[i] = MapTools.CoordToPosition3D(p);
                }
            }
        }

        public override void ProcessOnOther()
        {
            // When the cast animation is requested, a pending rush position is applied once and
            // cleared, so a later tick does not move the caster again.
            if (playCastAni)
            {
                if (caster != null && this.rush != Vector2.zero) {
                    caster.Unit.Body.SetPostion(this.rush);
                    this.rush = Vector2.zero;
                }
                // A null caster still gets a wrapper. Only a caster that exists but is inactive
                // skips animation; its damage is shown immediately and the object goes back to the
                // pool.
                if (caster == null || caster.Actived)
                {
                    module.AddSkillAniWrapper(this);
                }
                else
                {
                    module.ShowHurt(this.hurts);
                    Release(false);
                }
                return;
            }
            // Without the cast animation, a wrapper already running for this skill takes the new
            // tick through SyncSkillCastInfo; otherwise the same path as above starts one.
            SkillAniWrapper wrapper = this.module.GetSkillAniWrapper(this);
            if (wrapper != null)
            {
                wrapper.SyncSkillCastInfo(this);
            }
            else
            {
                if (caster != null && this.rush != Vector2.zero)
                {
                    caster.Unit.Body.SetPostion(this.rush);
                    this.rush = Vector2.zero;
                }
                if (caster == null || caster.Actived)
                {
                    this.module.AddSkillAniWrapper(this);
                }
                else
                {
                    module.ShowHurt(this.hurts);
                    Release(false);
                }
            }
        }

        public override void DoInitOnOther(SkillAniWrapper wrapper)
        {
            DealwithHitareaAni(wrapper);
            // The cast action is marked finished at once when no cast clip will play: the
            // animation was not requested, there is no caster, the caster is inactive, or its body
            // is not loaded.
            if (!playCastAni || caster == null || !caster.Actived || !caster.Unit.Body.IsLoaded)
            {
                wrapper.CastActionFinished();
            }
        }

        public override void Synchronous(SkillAniWrapper wrapper, CastInfo previous)
        {
            // Damage left on the previous tick is shown before that tick is released, so releasing
            // it loses no numbers.
            this.module.ShowHurt(previous.hurts);
            previous.Release(false);
            if (caster == null || caster.Actived)
            {
                DealwithHitareaAni(wrapper);
            }
            else
            {
                module.ShowHurt(hurts);
            }
        }

        public override bool DealwithHitareaAni(SkillAniWrapper wrapper)
        {
            if (this.positions != null && this.positions.Length > 0)
            {
                // With a positive warning time, wave index 0 is the warning wave. It places one
                // warning effect per position, facing the caster's forward, or a zero vector when
                // there is no caster.
                if (spell.warnTime > 0 && waveIndex == 0)
                {
                    // With warning display off, the warning wave returns here and skips the hurt
                    // check below as well.
                    if (!spell.warn)
                    {
                        return true;
                    }
                    // Only spell type 6 is cast to its spell record, and ValidateWarnTime is
                    // called with the wave number.
                    if (spell.Type == 6)
                    {
                        (spell as AnnularMoreDamageSpellDB).ValidateWarnTime(wave);
                    }
                    SkillWarnEffect warnEffect;
                    for (int i = 0; i < this.positions.Length; ++i)
                    {
                        warnEffect = SkillWarnEffectUtil.ShowSkillWarnEffect(this.caster?.Unit, this.spell,
                            caster != null ? caster.Unit.Body.Forward3D : Vector3.zero, this.positions[i]);
                        if (warnEffect != null)
                        {
                            warnEffect.AutoRelease = true;
                        }
                    }
                }
                else if (this.aniDB.hitArea != null)
                {
                    // The striking wave is index 1 when a warning wave precedes it and index 0
                    // when there is none. For example, warnTime 1.5 with waveIndex 1 plays the hit
                    // areas.
                    if (spell.warnTime > 0 && this.waveIndex == 1
                        || spell.warnTime <= 0 && this.waveIndex == 0)
                    {
                        // Hit areas for a teammate's cast are drawn only when the teammate
                        // animation option is on.
                        if (ActiveManager.Ins.ShowTeammatesAni ||
                            !GlobalModule.SelfData.IsTeammates(caster))
                        {
                            SkillHitAreaAni hitAreaAni;
                            // HurtTriggered is reset before the animations start, so the hurt
                            // check below sees only this tick. Only the first position passes true
                            // as the fifth argument.
                            wrapper.HurtTriggered = false;
                            for (int i = 0; i < this.positions.Length; ++i)
                            {
                                hitAreaAni = SkillHitAreaAni.Take();
                                if (hitAreaAni.Play(wrapper, this.aniDB.hitArea, this.caster?.Unit, this.positions[i],
                                    i == 0, -1f))
                                {
                                    wrapper.HitAreaAnis.Add(hitAreaAni);
                                }
                            }
                        }
                    }
                }
            }
            
            // Damage is shown now when nothing will trigger it later: there is no hurt data or no
            // trigger, hurts were already triggered, the trigger is a hit area with no hit areas
            // playing, or the trigger is a clip with no active caster. In every other case the
            // trigger shows it.
            if (this.aniDB.hurt == null || this.aniDB.hurt.trigger == SkillAniType.NONE ||
                wrapper.HurtTriggered || 
                (this.aniDB.hurt.trigger == SkillAniType.HIT_AREA && wrapper.HitAreaAnis.Count == 0) ||
                (this.aniDB.hurt.trigger == SkillAniType.CLIP && (this.caster == null || !this.caster.Actived)))
            {
                this.module.ShowHurt(this.hurts);
            }
            return true;
        }
    }
}
