/*
 * Records a local cast of a summoning skill whose strike areas come as parallel arrays of
 * positions and angles. Cast and SetAttackTarget do no work, so the arrays and the distance must
 * be filled elsewhere before use. ShowWarnEffect draws one rectangular warning per position, and
 * ValidateForward turns the caster toward a combined angle. Release or RemoveWarnEffect disposes
 * the warnings.
 */
using UnityEngine;

namespace HotUpdate.Play
{
	/// <summary>
	/// 召唤术攻击记录
	/// </summary>
	public class SummonCastData : BaseCastData
    {
        private SkillWarnEffect[] warns;

        public Vector3[] positions;
        public int[] angles;
        public float distance;

        public override int Type
        {
            get
            {
                return 10;
            }
        }

        public override void Release()
        {
            if (Released) return;
            base.Release();

            positions = null;
            angles = null;
            caster = null;
            // On release the warnings are flagged to release themselves rather than being released
            // here.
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
        }

        public override void ValidateForward()
        {
            // Only a pair of angles turns the caster. Each angle is mapped to -180..180 and the
            // two are summed. For example, 350 and 20 become -10 + 20 = 10, while 200 and 100
            // become -160 + 100 = -60, which wraps to 300.
            if (angles != null && angles.Length == 2)
            {
                int angle1 = this.angles[0] > 180 ? this.angles[0] - 360 : this.angles[0];
                int angle2 = this.angles[1] > 180 ? this.angles[1] - 360 : this.angles[1];
                angle1 = angle1 + angle2;
                if (angle1 < 0)
                {
                    angle1 = angle1 + 360;
                }
                caster.Body.SetForward(angle1);
            }
        }

        public override void ShowWarnEffect()
        {
            if (!spell.warn || spell.warnTime <= 0) return;

            // Whether the caster is friendly to the local player is passed on, so the warning can
            // differ for allies.
            bool isOwnFriend = caster != null && GlobalModule.SelfData.IsFriendly(caster.Data);
            // Each position uses the angle at the same index, so angles must be at least as long
            // as positions.
            this.warns = new SkillWarnEffect[positions.Length];
            for (int index = 0; index < positions.Length; ++index)
            {
                this.warns[index] = SkillWarnEffectUtil.ShowRectangleSkillWarnEffect(positions[index], 
                    distance, (spell as SummonSpellDB).size,
                    (Quaternion.Euler(0, angles[index], 0) * Vector3.forward).normalized, spell.warnTime, isOwnFriend);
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
        }

        public override bool Cast()
        {
            return true;
        }
    }
}
