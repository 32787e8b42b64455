/*
 * Type 8 cast data with indexed steps. Read parses each non-zero tick's step index and optional
 * caster coordinate, and marks the final step when the spell has a final crossing. ProcessOnOther
 * either snaps the caster and shows hurts immediately, or hands a clone to the caster's behaviour
 * through a skill animation wrapper. Synchronous shows the previous tick's hurts and decides
 * whether this tick's show at once. Release clears the step state before the base release.
 */
using HotUpdate.Socket;
using System;
using UnityEngine;
using AOT;

namespace HotUpdate.Play
{
    public class ThroughCastInfo : CastInfo
    {
        private long dashEndTime;

        private int dashIndex;

        private Vector3 casterPosition;

        public Vector3 position;

        public override int Type => 8;

        public override void Release(bool checkHurt)
        {
            if (Released)
            {
                return;
            }
            position = Vector3.zero;
            dashEndTime = 0;
            dashIndex = 0;
            casterPosition = Vector3.zero;
            base.Release(checkHurt);
        }

        public override BaseCastData Clone()
        {
            var data = base.Clone() as ThroughCastData;
            data.position = position;
            data.dashEndTime = dashEndTime;
            data.dashIndex = dashIndex;
            data.casterPosition = casterPosition;
            return data;
        }

        public override void Read(ByteBuf buf)
        {
            // Tick 0 carries none of these fields. The two coordinate ints are read even when
            // hasCoord is false, while the end time follows only when it is true.
            if (tickTimes != 0)
            {
                dashIndex = SocketByteUtil.ReadInt32(buf);
                var hasCoord = SocketByteUtil.ReadBool(buf);
                var point = new Point(SocketByteUtil.ReadInt32(buf), SocketByteUtil.ReadInt32(buf));
                if (hasCoord)
                {
                    casterPosition = MapTools.CoordToPosition3D(point);
                    if (caster != null)
                    {
                        caster.x = point.x;
                        caster.y = point.y;
                    }
                    dashEndTime = SocketByteUtil.ReadInt64(buf);
                    // Example: with a count of 3 and hasFinalCross, dashIndex 3 copies the caster
                    // position into position.
                    if ((spell as ThroughSpellDB).hasFinalCross && dashIndex >= (spell as ThroughSpellDB).count)
                    {
                        position = casterPosition;
                    }
                }
            }
        }

        public override void ProcessOnOther()
        {
            if (playCastAni)
            {
                // A zero casterPosition stands for "no coordinate received", so the caster is
                // moved only when one arrived.
                if (caster != null && casterPosition != Vector3.zero)
                {
                    caster.Unit.Body.SetPostion(casterPosition, false);
                }
                module.ShowHurt(hurts);
                Release(false);
                return;
            }
            var wrapper = module.GetSkillAniWrapper(this);
            var invalid = caster == null || !caster.Actived || !caster.Unit.Body.IsLoaded;
            // Besides an unusable caster, a tick after the first that delivered no coordinate also
            // skips starting a new behaviour.
            if (invalid || (tickTimes > 1 && casterPosition == Vector3.zero))
            {
                if (caster != null && casterPosition != Vector3.zero)
                {
                    caster.Unit.Body.SetPostion(casterPosition, false);
                }
                if (hurts.Count > 0)
                {
                    // Only a valid caster past the last step with an existing wrapper lets the
                    // wrapper handle the hurts.
                    if (!invalid && wrapper != null && dashIndex > (spell as ThroughSpellDB).count)//最后一次跳转
                    {
                        wrapper.SyncSkillCastInfo(this);
                    }
                    else
                    {
                        // A valid caster falls back to showing hurts here. The wrapper is nulled
                        // so this info is released below while the existing wrapper is left alive.
                        if (!invalid)
                        {
                            invalid = true;
                            wrapper = null;
                        }
                        module.ShowHurt(hurts);
                    }
                }
                if (invalid)
                {
                    Release(false);
                    if (wrapper != null)
                    {
                        wrapper.Release();
                    }
                }
            }
            else
            {
                // The clone carries the wrapper, so the behaviour keeps working on its own copy
                // after this info is released.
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
        }

        public override void DoInitOnOther(SkillAniWrapper wrapper)
        {
        }

        public override void Synchronous(SkillAniWrapper wrapper, CastInfo previous)
        {
            module.ShowHurt(previous.hurts);
            previous.Release(false);
            // This tick's hurts wait only on the final step, when the animation has a hurt trigger
            // that has not fired yet; otherwise they are shown at once.
            if (dashIndex < (spell as ThroughSpellDB).count
                || wrapper.HurtTriggered || aniDB == null || aniDB.hurt == null || aniDB.hurt.trigger == 0)
            {
                module.ShowHurt(hurts);
            }
        }
    }
}
