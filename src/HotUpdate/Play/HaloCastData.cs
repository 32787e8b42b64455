/*
 * Cast data for an aura skill, aimed like a normal attack at a target unit, a ground position or
 * an angle. SetAttackTarget records the aim, Cast rechecks it and passes it through SkillModule,
 * and ValidateForward and ShowWarnEffect turn the caster and draw the warning from it. Release
 * returns the object to the pool through the base class and then resets the aim fields.
 */
using UnityEngine;
using AOT;

namespace HotUpdate.Play
{
    /// <summary>
    /// 光环技能
    /// </summary>
    public class HaloCastData : BaseCastData
    {
        public override int Type
        {
            get { return CastDataType.Halo; }
        }

        /// <summary>
        /// Vector3.zero means no ground position.
        /// </summary>
        public Vector3 position;
        public int angle;
        /// <summary>
        /// Set to -1 by Release; Cast compares it with the current target's Guid.
        /// </summary>
        public long targeterGuid;
        public UnitData targeter;
        private SkillWarnEffect warn;

        public override void Release()
        {
            if (Released)
            {
                return;
            }

            base.Release();
            position = Vector3.zero;
            targeter = null;
            targeterGuid = -1;
            angle = 0;
            if (warn != null)
            {
                // Left to release itself rather than removed immediately.
                warn.AutoRelease = true;
                warn = null;
            }
        }

        public override void ValidateForward()
        {
            // Checked in order: live target, ground position, positive angle; if none applies the
            // facing is not changed.
            if (targeter != null && !targeter.Released)
            {
                caster.Body.SetForward(targeter.Unit.Body.Position3D - caster.Body.Position3D);
            }
            else if (position != Vector3.zero)
            {
                // Only strictly under 1 unit is the angle used: a point exactly 1 away still turns
                // the caster towards it.
                if (Vector3.Distance(position, caster.Body.Position3D) < 1)
                {
                    caster.Body.SetForward(angle);
                }
                else
                {
                    caster.Body.SetForward(position - caster.Body.Position3D);
                }
            }
            else if (angle > 0)
            {
                caster.Body.SetForward(angle);
            }
        }

        public override void ShowWarnEffect()
        {
            if (spell.warn && spell.warnTime > 0f)
            {
                // Uses the caster's facing at the time of the call, centred on position.
                warn = SkillWarnEffectUtil.ShowSkillWarnEffect(caster, spell, caster.Body.Forward3D, position);
            }
        }

        public override void RemoveWarnEffect()
        {
            if (warn != null)
            {
                warn.Release();
                warn = null;
            }
        }

        public override void SetAttackTarget(UnitData target, Vector3 position)
        {
            this.targeter = target;
            if (target != null)
            {
                this.targeterGuid = target.Guid;
            }

            this.position = position;
        }

        public override bool Cast()
        {
            // With charging, any preset aim is discarded before SkillModule chooses one.
            if (spell.chargingTimes > 0)
            {
                targeter = null;
                position = Vector3.zero;
            }

            if (targeter != null)
            {
                // A guid mismatch or a PK rule against the target drops the target but keeps the
                // position.
                if (targeter.Guid != targeterGuid ||
                    !Singleton<SceneController>.Ins.PkMode.CanCast(targeter, spell))
                {
                    targeter = null; // 若目标发生变化，则不再进行自动寻路，以确保施放方向不变
                }
            }

            // On success the guid of the returned target is saved.
            if (ManagedSingleton<SkillModule>.Ins.ProcessAttackTarget(this, ref targeter, ref position))
            {
                if (targeter != null)
                {
                    targeterGuid = targeter.Guid;
                }

                return true;
            }

            return false;
        }
    }
}
