/*
 * Decodes and plays summon casts for other units, launching two projectiles from origins given by
 * the server. Read takes, on the first tick only, two positions each with a converted angle, then
 * a distance scaled down by 50. ProcessOnOther shows hurts and releases at once unless an
 * animation wrapper exists. Synchronous copies the previous cast's launch data while the wrapper
 * has not fired, and DealwithFlyAni turns each origin and angle into a projectile path.
 */
using HotUpdate.Socket;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 特殊技能
    /// </summary>
    public class SummonCastInfo : CastInfo
    {
        private Vector3[] positions;
        private int[] angles;
        private float distance;

        public override int Type => 10;

        public override void Release(bool checkHurt)
        {
            if (Released) return;
            positions = null;
            angles = null;
            base.Release(checkHurt);
        }

        public override BaseCastData Clone()
        {
            var clone = base.Clone() as SummonCastData;
            clone.positions = positions;
            clone.angles = angles;
            clone.distance = distance;
            return clone;
        }

        /// <summary>
        /// 读取服务器数据
        /// </summary>
        /// <param name="buf"></param>
        public override void Read(ByteBuf buf)
        {
            if (tickTimes == 0)
            {
                // Fixed count of two entries; the layout is x, y and angle per entry, then one
                // distance.
                positions = new Vector3[2];
                angles = new int[2];
                Point pt = new Point();
                for (int i = 0; i < positions.Length; i++)
                {
                    pt.x = SocketByteUtil.ReadInt32(buf);
                    pt.y = SocketByteUtil.ReadInt32(buf);
                    positions[i] = MapTools.CoordToPosition3D(pt);
                    angles[i] = PlaneAngleConverter.ToUnityAngle(SocketByteUtil.ReadInt32(buf));
                }

                // The server distance is divided by 50, e.g. 400 becomes 8.0.
                distance = SocketByteUtil.ReadInt32(buf) / 50f;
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
                }

                module.ShowHurt(hurts);

                Release(false);
            }
            else
            {
                //没有播放施法动画
                var wrapper = module.GetSkillAniWrapper(this);
                // An existing wrapper takes over the cast, and this method returns without showing
                // hurts or releasing.
                if (wrapper != null)
                {
                    wrapper.SyncSkillCastInfo(this);
                    return;
                }

                if (caster != null && rush != Vector2.zero)
                {
                    caster.Unit.Body.SetPostion(rush);
                }

                module.ShowHurt(hurts);

                Release(false);
            }
        }

        public override void DoInitOnOther(SkillAniWrapper wrapper)
        {
        }

        public override void Synchronous(SkillAniWrapper wrapper, CastInfo previous)
        {
            // Later ticks do not read launch data, so it is carried over from the previous cast
            // until the projectiles fire.
            if (!wrapper.FlyTriggered)
            {
                var cast = previous as SummonCastInfo;
                positions = cast.positions;
                angles = cast.angles;
                distance = cast.distance;
            }

            module.ShowHurt(previous.hurts);
            previous.Release(true);

            //命中技能
            if (wrapper.HurtTriggered
                || aniDB == null
                || aniDB.hurt == null
                || aniDB.hurt.trigger == SkillAniType.NONE
                || (aniDB.hurt.trigger == SkillAniType.CLIP && (caster == null || !caster.Actived)))
            {
                module.ShowHurt(hurts);
            }
        }

        public override bool DealwithFlyAni(SkillAniWrapper wrapper)
        {
            // Returns false when there is nothing to launch, including a later-tick cast whose
            // launch data was never copied in.
            if (caster == null || aniDB == null || aniDB.fly == null || positions == null)
            {
                return false;
            }

            var flies = wrapper.FlyAnis;

            for (int i = 0; i < positions.Length; i++)
            {
                var temp = (Quaternion.Euler(0, angles[i], 0) * Vector3.forward).normalized;
                var anim = SkillFlyAni.Take();

                // Each projectile runs from positions[i] to a point distance along angle i, with
                // no hurts attached. A failed Play stops the rest.
                if (!anim.Play(wrapper, aniDB.fly, caster.Unit, positions[i], positions[i] + distance * temp,
                        spell.flySpeed, null, i == 0))
                {
                    break;
                }

                flies.Add(anim);
            }


            return true;
        }
    }
}
