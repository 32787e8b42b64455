/*
 * Decodes and plays multi-hit casts for other units that strike several map positions per tick.
 * Read takes a position list on every tick except the first. ProcessOnOther registers the cast as
 * an animation wrapper when the caster is absent or active; otherwise it shows hurts and releases.
 * When the spell has a warning time, DealwithHitareaAni alternates by tick: odd ticks spawn
 * warning effects at each position, and even ticks play hit areas and may show hurts. Without a
 * warning time, every tick is a hit tick.
 */
using AOT;
using HotUpdate.Socket;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 多次伤害的技能
    /// </summary>
    public class MoreDamageCastInfo : CastInfo
    {
        /// <summary>
        /// Strike points for the current tick; null on the first tick and after Release.
        /// </summary>
        private Vector3[] positions;

        public override int Type => 5;

        public override void Release(bool checkHurt)
        {
            if (Released) return;
            positions = null;
            base.Release(checkHurt);
        }

        public override BaseCastData Clone()
        {
            var clone = base.Clone() as BaseCastData;
            return clone;
        }

        /// <summary>
        /// 读取服务器数据
        /// </summary>
        /// <param name="buf"></param>
        public override void Read(ByteBuf buf)
        {
            // Tick 0 carries no positions. Later ticks carry an int count followed by that many
            // x,y pairs.
            if (tickTimes != 0)
            {
                var length = SocketByteUtil.ReadInt32(buf);
                positions = new Vector3[length];
                var point = new Point();
                for (int i = 0; i < length; i++)
                {
                    point.x = SocketByteUtil.ReadInt32(buf);
                    point.y = SocketByteUtil.ReadInt32(buf);
                    positions[i] = MapTools.CoordToPosition3D(point);
                }
            }
        }

        /// <summary>
        /// 非自己处理技能解析后的技能
        /// </summary>
        public override void ProcessOnOther()
        {
            if (playCastAni)
            {
                //播放施法动画
                if (caster != null && rush != Vector2.zero)
                {
                    caster.Unit.Body.SetPostion(rush);
                    rush = Vector2.zero;
                }

                // A null caster still gets a wrapper; only a caster that exists but is inactive
                // falls back to immediate hurts.
                if (caster == null || caster.Actived)
                {
                    module.AddSkillAniWrapper(this);
                }
                else
                {
                    //施放者不存在了，则显示伤害
                    module.ShowHurt(hurts);
                    Release(false);
                }
            }
            else
            {
                // An existing wrapper takes over the cast, and this method returns without showing
                // hurts or releasing.
                var wrapper = module.GetSkillAniWrapper(this);
                if (wrapper != null)
                {
                    wrapper.SyncSkillCastInfo(this);
                    return;
                }

                if (caster != null && rush != Vector2.zero)
                {
                    caster.Unit.Body.SetPostion(rush);
                    rush = Vector2.zero;
                }

                if (caster == null || caster.Actived)
                {
                    module.AddSkillAniWrapper(this);
                }
                else
                {
                    //施放者不存在了，则显示伤害
                    module.ShowHurt(hurts);
                    Release(false);
                }
            }
        }

        public override void DoInitOnOther(SkillAniWrapper wrapper)
        {
            // Area effects are spawned first whatever the caster's state; only CastActionFinished
            // depends on whether a caster is visible.
            DealwithHitareaAni(wrapper);

            if (!playCastAni || caster == null || !caster.Actived || !caster.Unit.Body.IsLoaded)
            {
                wrapper.CastActionFinished();
            }
        }

        public override void Synchronous(SkillAniWrapper wrapper, CastInfo previous)
        {
            module.ShowHurt(previous.hurts);
            // The previous cast's hurts are shown here, so it is released with checkHurt false.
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
            if (positions != null && positions.Length > 0)
            {
                // With a warning time, odd ticks are warnings and even ticks are strikes, e.g.
                // tick 1 warns and tick 2 strikes.
                if (spell.warnTime > 0 && tickTimes % 2 == 1)
                {
                    //vfx
                    //配置了来源没有配置警示动画，则不播放动画
                    if (!spell.warn)
                    {
                        // Returns before the hurt check, so a warning tick with no warn effect
                        // configured shows no hurts.
                        return true;
                    }

                    for (int i = 0; i < positions.Length; i++)
                    {
                        var warnVFX = SkillWarnEffectUtil.ShowSkillWarnEffect(caster != null ? caster.Unit : null,
                            spell,
                            caster != null ? caster.Unit.Body.Forward3D : Vector3.zero, positions[i]);
                        if (warnVFX != null)
                        {
                            warnVFX.AutoRelease = true;
                        }
                    }
                }
                else if (aniDB.hitArea != null)
                {
                    // Teammates' hit areas are skipped unless the teammate-animation setting is
                    // on. HurtTriggered is reset before the new areas play.
                    if (Singleton<ActiveManager>.Ins.ShowTeammatesAni ||
                        !GlobalModule.SelfData.IsTeammates(caster))
                    {
                        wrapper.HurtTriggered = false;
                        for (int i = 0; i < positions.Length; i++)
                        {
                            var anim = SkillHitAreaAni.Take();
                            // Only the first area, with i == 0, gets the true flag.
                            if (anim.Play(wrapper, aniDB.hitArea, caster != null ? caster.Unit : null, positions[i],
                                    i == 0))
                            {
                                wrapper.HitAreaAnis.Add(anim);
                            }
                        }
                    }
                }
            }

            // Hurts show at once when no hurt animation is configured, it already fired, its
            // trigger is NONE, it is tied to hit areas but none played, or it is tied to the clip
            // of an absent or inactive caster.
            if (spell.warnTime <= 0 || tickTimes % 2 == 0)
            {
                if (aniDB.hurt == null ||
                    wrapper.HurtTriggered ||
                    aniDB.hurt.trigger == SkillAniType.NONE ||
                    ((aniDB.hurt.trigger == SkillAniType.HIT_AREA && wrapper.HitAreaAnis.Count == 0) ||
                     (aniDB.hurt.trigger == SkillAniType.CLIP && (caster == null || !caster.Actived))))
                {
                    module.ShowHurt(hurts);
                }
            }

            return true;
        }
    }
}
