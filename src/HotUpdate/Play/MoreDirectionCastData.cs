/*
 * Records a local cast of a skill that strikes in several directions at once. SetAttackTarget
 * stores a target and a point. Cast checks the target, lets the skill module resolve the final
 * target, and turns the caster's current forward into one yaw angle per strike. ShowWarnEffect
 * draws a warning along each of those angles from the caster, and ValidateForward faces the caster
 * toward the chosen point. Release or RemoveWarnEffect disposes the warnings.
 */
using UnityEngine;

namespace HotUpdate.Play
{
	/// <summary>
	/// 多方向攻击记录
	/// </summary>
	public class MoreDirectionCastData : BaseCastData
	{
        private SkillWarnEffect[] warns;

        public bool startNext;
        public int[] angles;
        public Vector3 targetPosition;
        private UnitData target;
        /// <summary>
        /// Guid captured with the target. Cast compares it to detect that the unit object now
        /// stands for a different unit.
        /// </summary>
        private long targetGuid;
        private Vector3 position;

        public override int Type
        {
            get
            {
                return 11;
            }
        }

        public override void Release()
        {
            if (Released) return;
            base.Release();

            angles = null;
            caster = null;
            targetPosition = Vector3.zero;
            // On release the warnings are left to expire by themselves, whereas RemoveWarnEffect
            // releases them at once.
            if (warns != null)
            {
                for (int i = 0; i < warns.Length; ++i)
                {
                    if (warns[i] != null)
                    {
                        warns[i].AutoRelease = true;
                    }
                }
                warns = null;
            }
            target = null;
            position = Vector3.zero;
        }

        public override void ValidateForward()
        {
            // The point from SetAttackTarget takes priority over targetPosition; a zero vector
            // means unset.
            if (position != Vector3.zero)
            {
                caster.Body.SetForward(position - caster.Body.Position3D);
            }
            else if (targetPosition != Vector3.zero)
            {
                caster.Body.SetForward(targetPosition - caster.Body.Position3D);
            }
        }

        //显示警示效果
        public override void ShowWarnEffect()
        {
            // Warnings appear only when all of these hold: the spell is warned, its warning time
            // is positive, its area type is 2, startNext is set, and Cast has computed the angles.
            if (!spell.warn || spell.warnTime <= 0 || !startNext
                || spell.areaType != 2 || angles == null
                ) return;

            Vector3 direction;
            MoreDirectionSpellDB moreDID = this.spell as MoreDirectionSpellDB;
            this.warns = new SkillWarnEffect[moreDID.count];
            for (int i = 0; i < moreDID.count; ++i)
            {
                // The loop stops early when there are fewer angles than the spell count, leaving
                // the later slots null.
                if (this.angles.Length <= i) break;
                direction = (Quaternion.Euler(0, this.angles[i], 0) * Vector3.forward).normalized;
                this.warns[i] = SkillWarnEffectUtil.ShowSkillWarnEffect(this.caster, this.spell, direction, caster.Body.Position3D);
            }
        }

        //销毁警示效果
        public override void RemoveWarnEffect()
        {
            if (this.warns != null)
            {
                for (int index = 0; index < this.warns.Length; index++)
                {
                    this.warns[index]?.Release();
                }
                this.warns = null;
            }
        }

        public override void SetAttackTarget(UnitData target, Vector3 position)
        {
            this.target = target;
            if (target != null)
            {
                this.targetGuid = target.Guid;
            }
            this.position = position;
        }

        public override bool Cast()
        {
            // Spells with charging times drop any target and point before resolution.
            if (spell.chargingTimes > 0)
            {
                target = null;
                position = Vector3.zero;
            }
            if (target != null)
            {
                if (target.Guid != targetGuid || !SceneController.Ins.PkMode.CanCast(target, spell))
                {
                    target = null;
                }
            }
            // ProcessAttackTarget may replace the target and position by reference; a false result
            // cancels the cast.
            if (ManagedSingleton<SkillModule>.Ins.ProcessAttackTarget(this, ref target, ref position))
            {
                var direction = caster.Body.Forward3D;
                MoreDirectionSpellDB moreDID = this.spell as MoreDirectionSpellDB;
                if (moreDID.angle == 0)
                {
                    // A zero spread angle is replaced with 15 degrees, and the new value is
                    // written back onto the spell record.
                    moreDID.angle = 15;
                }
                // Angles fan out around the caster's forward. For example, count 3 with angle 15
                // starts at -15 and gives offsets of -15, 0 and 15 degrees. Each is stored as a
                // whole-degree yaw from 0 to 360.
                float initialAngle = -0.5f * moreDID.angle * (moreDID.count - 1);
                angles = new int[moreDID.count];
                for (int i = 0; i < moreDID.count; ++i)
                {
                    this.angles[i] = (int)Quaternion.LookRotation((Quaternion.AngleAxis(initialAngle, Vector3.up) * direction).normalized).eulerAngles.y;
                    initialAngle = initialAngle + moreDID.angle;
                }
                return true;
            }
            return false;
        }
    }
}
