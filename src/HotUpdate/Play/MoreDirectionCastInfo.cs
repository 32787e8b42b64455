/*
 * Decodes and plays multi-direction volley casts for other units. Each wave fires one projectile
 * per angle, and later messages can detonate individual projectiles. Read either gets a wave start
 * (caster and target positions plus one angle per configured count) or, for destroy-on-hit spells,
 * a bitmask of hit projectiles. ProcessOnOther and Synchronous reposition the caster and route
 * both message kinds through DealwithFlyAni. DealwithFlyAni spawns projectiles keyed by wave *
 * 10000 + index, or bombs those whose mask bit is set.
 */
using AOT;
using HotUpdate.Socket;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 多向技能，几个方向发射几个弹幕
    /// </summary>
    public class MoreDirectionCastInfo : CastInfo
    {
        public override int Type => 11;

        /// <summary>
        /// 技能开始时间
        /// </summary>
        private long startTime;

        /// <summary>
        /// 第几段开始技能
        /// </summary>
        private int wave;

        /// <summary>
        /// 开始下一段
        /// </summary>
        private bool startNext;

        /// <summary>
        /// 角度
        /// </summary>
        private int[] angles;

        /// <summary>
        /// 0未bomb，1bomb
        /// </summary>
        private int status;

        /// <summary>
        /// Caster position sent with a wave start; zero means none was sent.
        /// </summary>
        private Vector3 casterPosition;

        /// <summary>
        /// 位置回溯时的支持
        /// </summary>
        private Vector3 position;

        public override void Release(bool checkHurt)
        {
            if (Released) return;
            angles = null;
            casterPosition = Vector3.zero;
            position = Vector3.zero;
            base.Release(checkHurt);
        }

        public override BaseCastData Clone()
        {
            var clone = base.Clone() as MoreDirectionCastData;
            clone.startNext = startNext;
            clone.angles = angles;
            clone.targetPosition = position;
            return clone;
        }


        /// <summary>
        /// 读取服务器数据
        /// </summary>
        /// <param name="buf"></param>
        public override void Read(ByteBuf buf)
        {
            wave = SocketByteUtil.ReadInt32(buf);
            startTime = SocketByteUtil.ReadInt64(buf);
            startNext = SocketByteUtil.ReadBool(buf);
            if (startNext)
            {
                var pt = new Point(SocketByteUtil.ReadInt32(buf), SocketByteUtil.ReadInt32(buf));
                casterPosition = MapTools.CoordToPosition3D(pt);
                pt.x = SocketByteUtil.ReadInt32(buf);
                pt.y = SocketByteUtil.ReadInt32(buf);
                position = MapTools.CoordToPosition3D(pt);

                // The angle count comes from the spell config, not from the message, so the buffer
                // must hold exactly that many angles.
                angles = new int[(spell as MoreDirectionSpellDB).count];
                for (int i = 0; i < angles.Length; i++)
                {
                    angles[i] = PlaneAngleConverter.ToUnityAngle(SocketByteUtil.ReadInt32(buf));
                }
            }
            else
            {
                if ((spell as MoreDirectionSpellDB).destroyOnHitTarget)
                {
                    // Single-byte mask where bit i set means projectile i of this wave hit, e.g. 5
                    // (binary 101) marks projectiles 0 and 2.
                    status = SocketByteUtil.ReadByte(buf);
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
                if (startNext && caster != null)
                {
                    caster.Unit.Body.SetPostion(casterPosition, false);

                    if (caster.Actived)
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

                if (caster != null)
                {
                    // A caster position sent with the message takes priority over the rush offset.
                    if (casterPosition != Vector3.zero)
                    {
                        caster.Unit.Body.SetPostion(casterPosition, false);
                    }
                    else if (rush != Vector2.zero)
                    {
                        caster.Unit.Body.SetPostion(rush);
                        rush = Vector2.zero;
                    }
                }

                // Without the cast animation, a null caster is allowed, because the volley can
                // start from casterPosition alone.
                if (startNext && (caster == null || caster.Actived))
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
            if (!playCastAni || caster == null || !caster.Actived || !caster.Unit.Body.IsLoaded)
            {
                DealwithFlyAni(wrapper);
                wrapper.CastActionFinished();
            }
        }


        public override void Synchronous(SkillAniWrapper wrapper, CastInfo previous)
        {
            //previous中的特效已经存储在wrapper中了，
            //所以wrapper不发射时，需要播放previous中的动画
            if (previous.playCastAni && !wrapper.FlyTriggered)
            {
                if (caster == null || caster.Actived)
                {
                    previous.DealwithFlyAni(wrapper);
                }
                else
                {
                    module.ShowHurt(previous.hurts);
                }
            }

            previous.Release(false);
            if (casterPosition != Vector3.zero)
            {
                if (caster != null)
                {
                    caster.Unit.Body.SetPostion(casterPosition, false);
                }
            }

            // Bomb messages (startNext false) always reach DealwithFlyAni, so their projectiles
            // can still detonate when the caster is inactive.
            if (caster == null || caster.Actived || !startNext)
            {
                DealwithFlyAni(wrapper);
            }
            else
            {
                module.ShowHurt(hurts);
            }
        }

        public override bool DealwithFlyAni(SkillAniWrapper wrapper)
        {
            // Hurts are shown first on every call, before the speed and config checks.
            if (hurts != null)
            {
                module.ShowHurt(hurts);
            }

            if (spell.flySpeed <= 0)
            {
                AOT.LogUtil.LogError($"多方向技能flySpeed须大于0：{spell.id}");
                return true;
            }

            if (aniDB == null || aniDB.fly == null)
            {
                return true;
            }


            var spellDB = spell as MoreDirectionSpellDB;
            var flies = wrapper.FlyAnis;
            if (startNext)
            {
                // The teammate filter lets a null caster through.
                if (caster == null || Singleton<ActiveManager>.Ins.ShowTeammatesAni ||
                    !GlobalModule.SelfData.IsTeammates(caster))
                {
                    if (angles != null)
                    {
                        var from = Vector3.zero;
                        if (caster != null && !string.IsNullOrEmpty(aniDB.fly.binder))
                        {
                            var binder = caster.Unit?.Body.Trans?.GetTransformBinder(aniDB.fly.binder);
                            if (binder)
                            {
                                from = binder.position;
                            }
                        }

                        // The fallback origin is 1.3 units above casterPosition. With neither a
                        // binder nor a caster position, nothing is launched.
                        if (from == Vector3.zero)
                        {
                            if (casterPosition != Vector3.zero)
                            {
                                from = casterPosition + Vector3.up * 1.3f;
                            }
                            else
                            {
                                return true;
                            }
                        }

                        // initialDelay is multiplied by 1000 before being added, e.g. 0.5 adds
                        // 500.
                        if (playCastAni && !caster.Focused)
                        {
                            //如果没有释放前摇，则增加施法佣金前摇
                            startTime += (long)(spell.initialDelay * 1000);
                        }

                        for (var i = 0; i < angles.Length; i++)
                        {
                            // Unit direction on the ground plane from the Y rotation, e.g. 90
                            // gives (1,0,0); the end point lies distance along it.
                            var to = (Quaternion.Euler(0, angles[i], 0) * Vector3.forward).normalized;
                            var anim = SkillMoreDirectionFlyAni.Take();
                            // The id wave * 10000 + i (e.g. 30002 for wave 3, projectile 2) is
                            // what the bomb branch searches for. Only the first projectile gets
                            // the true flag, and a failed Play stops the remaining directions.
                            if (!anim.Play(wave * 10000 + i, wrapper, aniDB.fly, caster?.Unit, from, from + to * spellDB.distance,
                                    spell.flySpeed, startTime, i == 0))
                            {
                                break;
                            }

                            flies.Add(anim);
                        }
                    }
                }
            }
            else
            {
                // The bomb branch checks bits 0 to count-1 and searches flies from the end for
                // each matching id. A found projectile is removed and bombed; an id that is not
                // found is skipped.
                if (spellDB.destroyOnHitTarget && flies.Count > 0)
                {
                    for (int i = 0; i < spellDB.count; i++)
                    {
                        if (((status >> i) & 1) != 0)
                        {
                            SkillMoreDirectionFlyAni anim = null;
                            for (int j = flies.Count - 1; j >= 0; j--)
                            {
                                anim = flies[j] as SkillMoreDirectionFlyAni;
                                if (anim != null && anim.EffectId == wave * 10000 + i)
                                {
                                    flies.RemoveAt(j);
                                    break;
                                }

                                anim = null;
                            }

                            anim?.Bomb();
                        }
                    }
                }
            }

            return true;
        }
    }
}
