/*
 * Cast data for an instant skill that only resolves its target: it draws no warning and does not
 * turn the caster. SetAttackTarget records a target and point, and Cast clears them for charged
 * spells, drops a target whose guid no longer matches or that the PK mode rejects, and then lets
 * SkillModule settle the final choice.
 */
using UnityEngine;
using AOT;

namespace HotUpdate.Play
{
    /// <summary>
    /// 前置瞬发技能
    /// </summary>
    public class MoreDamageCastData : BaseCastData
    {
        public override int Type
        {
            get { return CastDataType.MoreDamage; }
        }

        /// <summary>
        /// Private aim fields, handed by ref to SkillModule inside Cast.
        /// </summary>
        private UnitData targeter;
        private long targeterGuid;
        private Vector3 position;

        public override void Release()
        {
            // The base resets the shared fields and pools the object before caster is cleared
            // here.
            base.Release();
            caster = null;
        }

        public override void ValidateForward()
        {
        }

        public override void ShowWarnEffect()
        {
        }

        public override void RemoveWarnEffect()
        {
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
            if (spell.chargingTimes > 0)
            {
                targeter = null;
                position = Vector3.zero;
            }

            if (targeter != null)
            {
                if (targeter.Guid != targeterGuid ||
                    !Singleton<SceneController>.Ins.PkMode.CanCast(targeter, spell))
                {
                    targeter = null; // 若目标发生变化，则不再进行自动寻路，以确保施放方向不变
                }
            }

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
