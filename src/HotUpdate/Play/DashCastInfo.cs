/*
 * Decodes and plays a dash-type cast for units other than the local player. Read fills the dash
 * path on the first tick and, when the spell has an area, a target position. ProcessOnOther either
 * moves the caster to the last dash point and shows hurts, or hands the cast to an existing
 * animation wrapper through SyncSkillCastInfo. Synchronous merges a previous cast into this one.
 * Release clears the path and position before the base release.
 */
using AOT;
using HotUpdate.Socket;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 带冲锋的技能
    /// </summary>
    public class DashCastInfo : CastInfo
    {
        /// <summary>
        /// Dash path in world space, decoded from map coordinates on the first tick; null before
        /// that tick is read and after Release.
        /// </summary>
        private Vector3[] dashs;

        /// <summary>
        /// 位置型技能时，放技能的位置
        /// 来自服务器
        /// </summary>
        public Vector3 position;

        public override int Type => 4;

        public override void Release(bool checkHurt)
        {
            // This guard makes a second Release a no-op, so the fields and the base cleanup are
            // handled only once.
            if (Released) return;
            dashs = null;
            position = Vector3.zero;
            base.Release(checkHurt);
        }

        public override BaseCastData Clone()
        {
            var clone = base.Clone() as DashCastData;
            clone.position = position;
            clone.dashs = dashs;
            return clone;
        }

        /// <summary>
        /// 读取服务器数据
        /// </summary>
        /// <param name="buf"></param>
        public override void Read(ByteBuf buf)
        {
            var pt = new Point();
            // Only the first tick carries the path: an int count followed by that many x,y map
            // coordinate pairs.
            if (tickTimes == 0)
            {
                var length = SocketByteUtil.ReadInt32(buf);
                dashs = new Vector3[length];
                for (int i = 0; i < length; i++)
                {
                    pt.x = SocketByteUtil.ReadInt32(buf);
                    pt.y = SocketByteUtil.ReadInt32(buf);
                    dashs[i] = MapTools.CoordToPosition3D(pt);
                }

                // The caster's map coordinates take the last point read, which is the dash end;
                // with a count of zero, pt stays as constructed.
                if (caster != null)
                {
                    //施放者是客户端在扮演服务器的角色
                    caster.x = pt.x;
                    caster.y = pt.y;
                }
            }

            // The area position is read on every tick, after the path when one is present, so the
            // read order must match this buffer layout.
            if (!string.IsNullOrEmpty(spell.area))
            {
                pt.x = SocketByteUtil.ReadInt32(buf);
                pt.y = SocketByteUtil.ReadInt32(buf);
                position = MapTools.CoordToPosition3D(pt);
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
                if (caster != null)
                {
                    if (dashs != null && dashs.Length > 0)
                    {
                        // Places the caster at the final dash point, e.g. a three-point path ends
                        // at dashs[2]; the rush offset is used only when no path was read.
                        caster.Unit.Body.SetPostion(dashs[dashs.Length - 1], false);
                    }
                    else if (rush != Vector2.zero)
                    {
                        caster.Unit.Body.SetPostion(rush);
                    }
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
                    rush = Vector2.zero;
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
            // The previous cast's hurts are shown and that cast is released before this cast's own
            // hurts are considered.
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
    }
}
