/*
 * Handles the server ticks of a fan-shaped projectile skill cast by another unit. The first tick's
 * Read snaps the caster's coordinates to a map point and stores a converted facing angle and a
 * start time; later ticks carry only damage. ProcessOnOther either syncs the tick into the running
 * animation wrapper, or repositions the caster, shows damage and releases at once. The second path
 * runs when no wrapper exists or when the cast animation is requested. DealwithFlyAni launches one
 * projectile per spread angle from a body binder, and all of them share the stored start time.
 */
using UnityEngine;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class DartsCastInfo : CastInfo
    {
        private Vector3 casterPosition;
        private int angle;
        private long startTime;

        public override int Type
        {
            get
            {
                return 9;
            }
        }

        public override void Release(bool checkHurt)
        {
            // Own fields are cleared before base Release, because base Release returns the object
            // to the pool.
            if (Released) return;
            casterPosition = Vector3.zero;
            angle = 0;
            startTime = 0;
            base.Release(checkHurt);
        }

        public override BaseCastData Clone()
        {
            // Beyond the base fields only the caster position and angle are copied; the start time
            // is not.
            var castData = base.Clone() as DartsCastData;
            castData.casterPosition = this.casterPosition;
            castData.angle = this.angle;
            return castData;
        }

        public override void Read(ByteBuf buf)
        {
            // Only tick zero carries the caster's map point, facing angle and start time. The
            // caster's stored coordinates are updated to the same point.
            if (this.tickTimes == 0)
            {
                Point casterP = new Point(buf.ReadInt32(), buf.ReadInt32());
                this.casterPosition = MapTools.CoordToPosition3D(casterP);
                if (caster != null)
                {
                    caster.x = casterP.x;
                    caster.y = casterP.y;
                }
                this.angle = PlaneAngleConverter.ToUnityAngle(buf.ReadInt32());
                this.startTime = buf.ReadInt64();
            }
        }

        public override void ProcessOnOther()
        {
            if (playCastAni)
            {
                if (caster != null)
                {
                    // An explicit caster position wins over a rush position; a zero vector counts
                    // as unset.
                    if (casterPosition != Vector3.zero)
                    {
                        caster.Unit.Body.SetPostion(casterPosition, false);
                    }
                    else if (rush != Vector2.zero)
                    {
                        caster.Unit.Body.SetPostion(rush);
                    }
                }
                // In this branch damage is shown and the object released immediately, with no
                // animation wrapper.
                module.ShowHurt(hurts);
                Release(false);
                return;
            }
            SkillAniWrapper wrapper = this.module.GetSkillAniWrapper(this);
            if (wrapper != null)
            {
                wrapper.SyncSkillCastInfo(this);
            }
            else
            {
                if (caster != null)
                {
                    if (casterPosition != Vector3.zero)
                    {
                        caster.Unit.Body.SetPostion(casterPosition, false);
                    }
                    else if (rush != Vector2.zero)
                    {
                        caster.Unit.Body.SetPostion(rush);
                    }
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
            // The start time arrives only on tick zero, so each later tick copies it from the
            // previous one before that tick is released.
            this.startTime = (previous as DartsCastInfo).startTime;
            this.module.ShowHurt(previous.hurts);
            previous.Release(true);
            // This tick's damage is shown now only if the wrapper already triggered hurts or no
            // hurt trigger is configured. Otherwise it waits for the trigger.
            if (wrapper.HurtTriggered || aniDB == null || aniDB.hurt == null ||
                aniDB.hurt.trigger == SkillAniType.NONE)
            {
                this.module.ShowHurt(this.hurts);
            }
        }

        public override bool DealwithFlyAni(SkillAniWrapper wrapper)
        {
            if (this.caster != null && this.aniDB != null && this.aniDB.fly != null)
            {
                var anis = wrapper.FlyAnis;
                Transform binder = null;
                if (!string.IsNullOrEmpty(this.aniDB.fly.binder))
                {
                    binder = this.caster.Unit.Body.Trans.GetTransformBinder(this.aniDB.fly.binder);
                }
                // Without the named binder transform nothing is launched, and the method returns
                // false.
                if (binder)
                {
                    var spell = this.spell as DartsSpellDB;
                    // The spell's initial delay is scaled by 1000 and added to the stored start
                    // time; the field keeps the shifted value.
                    long startTime = this.startTime += (long)(this.spell.initialDelay * 1000f);
                    var direction = caster.Unit.Body.Forward3D;
                    // Projectiles spread evenly around the caster's forward. With count 3 and
                    // angle 20, the first offset is -20, giving -20, 0 and 20 degrees.
                    float initialAngle = -0.5f * spell.angle * (spell.count - 1);
                    Vector3 dir;
                    SkillDartsFlyAni ani;
                    for (int i = 0; i < spell.count; ++i)
                    {
                        dir = (Quaternion.AngleAxis(initialAngle, Vector3.up) * direction).normalized;
                        ani = SkillDartsFlyAni.Take();
                        // Each projectile flies from the binder to a point spell.distance away
                        // along its direction. Only the first passes true as the last argument.
                        if (ani.Play(wrapper, aniDB.fly, this.caster.Unit, binder.position,
                            binder.position + spell.distance * dir, startTime, i == 0)
                            )
                        {
                            anis.Add(ani);
                        }
                        else
                        {
                            // If one projectile fails to play, the rest are skipped, but the
                            // method still returns true.
                            return true;
                        }
                        initialAngle = initialAngle + spell.angle;
                    }
                    return true;
                }
            }
            return false;
        }
    }
}
