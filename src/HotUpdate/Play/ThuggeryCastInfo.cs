/*
 * Type 7 cast data whose ticks come in pairs. Odd ticks carry the caster and target coordinates,
 * plus the origin on the last pair when the spell returns to origin, and they start a new
 * behaviour on the caster. Even ticks sync the existing wrapper, or show hurts and release. When
 * the cast animation is not played, or the caster is gone, the caster is snapped in priority order
 * to its origin, the rush point, then its cast position, and the hurts are shown directly.
 */
using AOT;
using HotUpdate.Socket;
using System;
using UnityEngine;

namespace HotUpdate.Play
{
    public class ThuggeryCastInfo : CastInfo
    {
        public Vector3 position;

        public Vector3 casterPosition;

        public Vector3 casterOrginPosition;

        public override int Type => 7;

        public override void Release(bool checkHurt)
        {
            if (Released)
            {
                return;
            }
            position = Vector3.zero;
            casterPosition = Vector3.zero;
            casterOrginPosition = Vector3.zero;
            base.Release(checkHurt);
        }

        public override BaseCastData Clone()
        {
            var data = base.Clone() as ThuggeryCastData;
            data.position = position;
            data.casterPosition = casterPosition;
            data.casterOrginPosition = casterOrginPosition;
            return data;
        }

        public override void Read(ByteBuf buf)
        {
            // Only odd ticks carry coordinates; tick 0 and even ticks read nothing.
            if (tickTimes != 0 && tickTimes % 2 == 1)
            {
                var point = new Point() { x = SocketByteUtil.ReadInt32(buf), y = SocketByteUtil.ReadInt32(buf) };
                casterPosition = MapTools.CoordToPosition3D(point);
                point.x = SocketByteUtil.ReadInt32(buf);
                point.y = SocketByteUtil.ReadInt32(buf);
                this.position = MapTools.CoordToPosition3D(point);

                // Example: with a count of 2 and isReturnToOrigin, tickTimes + 1 >= 4 first holds
                // at tick 3, so the origin point is read there.
                if ((spell as ThuggerySpellDB).isReturnToOrigin && tickTimes + 1 >= (spell as ThuggerySpellDB).count * 2)
                {
                    point.x = SocketByteUtil.ReadInt32(buf);
                    point.y = SocketByteUtil.ReadInt32(buf);
                    this.casterOrginPosition = MapTools.CoordToPosition3D(point);
                }
                // point holds the last coordinate read at this moment: the origin when it was
                // read, otherwise the target position.
                if (caster != null)
                {
                    caster.x = point.x;
                    caster.y = point.y;
                }
            }
        }

        public override void ProcessOnOther()
        {
            if (playCastAni)
            {
                if (caster != null)
                {
                    // Zero vectors mean "not received", so the first set position in this order
                    // wins.
                    if (casterOrginPosition != Vector3.zero)
                    {
                        caster.Unit.Body.SetPostion(casterOrginPosition, false);
                    }
                    else if (rush != Vector2.zero)
                    {
                        caster.Unit.Body.SetPostion(rush);
                    }
                    else if (casterPosition != Vector3.zero)
                    {
                        caster.Unit.Body.SetPostion(casterPosition, false);
                    }
                }
                module.ShowHurt(hurts);
                Release(false);
                return;
            }
            var wrapper = module.GetSkillAniWrapper(this);
            if (caster == null || !caster.Actived)
            {
                if (caster != null)
                {
                    if (casterOrginPosition != Vector3.zero)
                    {
                        caster.Unit.Body.SetPostion(casterOrginPosition, false);
                    }
                    else if (rush != Vector2.zero)
                    {
                        caster.Unit.Body.SetPostion(rush);
                    }
                    else if (casterPosition != Vector3.zero)
                    {
                        caster.Unit.Body.SetPostion(casterPosition, false);
                    }
                }
                module.ShowHurt(hurts);
                Release(false);
                if (wrapper != null)
                {
                    wrapper.Release();
                }
            }
            else
            {
                // An odd tick begins a new segment with a cloned cast; an even tick only updates
                // the running wrapper.
                if (tickTimes % 2 == 1)
                {
                    var wrap = BehaviorFactory.Ins.TakeData<CastData>();
                    wrap.data = Clone();
                    if (wrapper != null)
                    {
                        wrapper.SyncSkillCastInfo(this);
                        wrap.data.wrapper = wrapper;
                    }
                    else
                    {
                        wrap.data.wrapper = module.AddSkillAniWrapper(this);
                    }
                    caster.Unit.Behavior.Execute(wrap);
                }
                else
                {
                    if (wrapper != null)
                    {
                        wrapper.SyncSkillCastInfo(this);
                    }
                    else
                    {
                        // With no running wrapper, the even tick's hurts are shown at once and the
                        // info is released.
                        module.ShowHurt(hurts);
                        Release(false);
                    }
                }
            }
        }

        public override void DoInitOnOther(SkillAniWrapper wrapper)
        {
        }

        public override void Synchronous(SkillAniWrapper wrapper, CastInfo previous)
        {
            module.ShowHurt(previous.hurts);
            previous.Release(false);
            // A new segment resets the trigger flag so its own hurt trigger can fire. On an even
            // tick, the hurts are shown here only if the trigger already fired or none is
            // configured.
            if (tickTimes % 2 == 1)
            {
                wrapper.HurtTriggered = false;
            }
            else if (wrapper.HurtTriggered || aniDB == null || aniDB.hurt == null || aniDB.hurt.trigger == 0)
            {
                module.ShowHurt(hurts);
            }
        }
    }
}
