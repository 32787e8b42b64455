/*
 * Decodes and plays halo casts for other units: a lingering area at a position that lasts until a
 * server end time and may follow a target. Read takes the position, angle, end time and an
 * optional target on every tick. ProcessOnOther keeps the cast as an animation wrapper only while
 * more than 1000 remains before endTime; otherwise it shows hurts and releases. DealwithHitareaAni
 * sizes the area's lifetime from the remaining time, and DealwithFlyAni launches a projectile from
 * a caster binder toward the halo position.
 */
using AOT;
using HotUpdate.Socket;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 光环类技能
    /// 例如：霹雳天球、烈焰船
    /// </summary>
    public class HaloCastInfo : CastInfo
    {
        public override int Type => 12;

        /// <summary>
        /// 技能位置
        /// 来自服务器
        /// </summary>
        public Vector3 position;

        /// <summary>
        /// 技能朝向时，技能朝向与水平面的夹角，
        /// 因为服务器的空间转向是 右手坐标系，
        /// 客户端要转化为左手坐标系来表达，
        /// 这个值是转化后的角度；
        /// </summary>
        public int angle;

        /// <summary>
        /// Server time at which the halo ends. It is compared with ServerTime.Time, and the
        /// difference divided by 1000f gives the area lifetime.
        /// </summary>
        public long endTime;
        public UnitData targeter;

        public override void Release(bool checkHurt)
        {
            if (Released) return;
            // Only the target is cleared here; position, angle and endTime are overwritten by
            // every Read.
            targeter = null;
            base.Release(checkHurt);
        }

        public override BaseCastData Clone()
        {
            var clone = base.Clone() as HaloCastData;
            clone.position = position;
            clone.angle = angle;
            return clone;
        }

        /// <summary>
        /// 读取服务器数据
        /// </summary>
        /// <param name="buf"></param>
        public override void Read(ByteBuf buf)
        {
            // Buffer layout on each tick: x, y, angle, end time, a bool, then a scene object when
            // the bool is set. The angle is stored as read, with no conversion.
            var pt = new Point(SocketByteUtil.ReadInt32(buf), SocketByteUtil.ReadInt32(buf));
            position = MapTools.CoordToPosition3D(pt);
            angle = SocketByteUtil.ReadInt32(buf);
            endTime = SocketByteUtil.ReadInt64(buf);
            if (SocketByteUtil.ReadBool(buf))
            {
                //带targeter
                Singleton<SceneObject>.Ins.Read(buf, true);
                // The target is taken from the shared SceneObject singleton right after it reads
                // the buffer.
                targeter = Singleton<SceneObject>.Ins.Unit;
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

                module.ShowHurt(hurts);

                //曼陀罗会让伤害区域产生动画
                if (aniDB != null && aniDB.hitArea != null &&
                    endTime - Singleton<ServerTime>.Ins.Time > 1000)
                {
                    module.AddSkillAniWrapper(this);
                }
                else
                {
                    Release(false);
                }
            }
            else
            {
                //没有播放施法动画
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

                module.ShowHurt(hurts);

                //曼陀罗会让伤害区域产生动画
                if (endTime - Singleton<ServerTime>.Ins.Time > 1000 && aniDB != null &&
                    aniDB.hitArea != null)
                {
                    module.AddSkillAniWrapper(this);
                }
                else
                {
                    Release(false);
                }
            }
        }

        public override void DoInitOnOther(SkillAniWrapper wrapper)
        {
            if (!playCastAni || caster == null || !caster.Actived || !caster.Unit.Body.IsLoaded)
            {
                wrapper.PlayAni(SkillAniType.HIT_AREA);
                wrapper.CastActionFinished();
            }
        }

        /// <summary>
        /// The previous cast is released with checkHurt true, and this cast's hurts are shown
        /// unconditionally.
        /// </summary>
        public override void Synchronous(SkillAniWrapper wrapper, CastInfo previous)
        {
            previous.Release(true);
            module.ShowHurt(hurts);
        }


        public override bool DealwithHitareaAni(SkillAniWrapper wrapper)
        {
            if (position != Vector3.zero)
            {
                // Lifetime in seconds, clamped to at least 1. For example, 2500 left gives 2.5,
                // and 300 left gives 1.
                var aliveTime = Mathf.Max(1, (endTime - Singleton<ServerTime>.Ins.Time) / 1000f);
                var anim = SkillHitAreaAni.Take();
                if (anim.Play(wrapper, aniDB.hitArea, caster != null ? caster.Unit : null, position, true, aliveTime))
                {
                    wrapper.HitAreaAnis.Add(anim);
                    // Following is applied only when the spell is configured to follow and a
                    // target was read.
                    if ((spell as HaloSpellDB).followTarget && targeter != null)
                    {
                        anim.Follow(targeter);
                    }
                }

                return true;
            }

            return false;
        }

        public override bool DealwithFlyAni(SkillAniWrapper wrapper)
        {
            if (caster == null || aniDB == null || aniDB.fly == null)
            {
                return false;
            }

            if (spell.flySpeed > 0)
            {
                Transform trans = null;
                if (!string.IsNullOrEmpty(aniDB.fly.binder))
                {
                    trans = caster.Unit.Body.Trans.GetTransformBinder(aniDB.fly.binder);
                }

                if (trans)
                {
                    var anim = SkillFlyAni.Take();

                    if (anim.Play(wrapper, aniDB.fly, caster.Unit, trans.position, GetFlyEndPosition(trans.position),
                            spell.flySpeed, spell.IsFlySkill ? hurts : null))
                    {
                        wrapper.FlyAnis.Add(anim);
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Halo projectiles always end at the halo position; start is not used.
        /// </summary>
        private Vector3 GetFlyEndPosition(Vector3 start)
        {
            return position;
        }
    }
}
