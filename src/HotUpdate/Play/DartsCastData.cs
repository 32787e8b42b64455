/*
 * Cast data for a dart skill that fires several straight projectiles fanned around the caster's
 * facing. It needs no target: SetAttackTarget ignores its input and Cast always succeeds.
 * ShowWarnEffect draws one rectangle per dart, and DoEnter and Release both snap the caster to
 * casterPosition when one was recorded.
 */
using UnityEngine;
using AOT;

namespace HotUpdate.Play
{
    /// <summary>
    /// 飞镖技能
    /// </summary>
    public class DartsCastData : BaseCastData
    {
        /// <summary>
        /// Vector3.zero means no position recorded; DoEnter and Release snap the caster here once
        /// and then clear it.
        /// </summary>
        public Vector3 casterPosition;
        /// <summary>
        /// Facing passed to Body.SetForward by ValidateForward; reset to 0 on Release.
        /// </summary>
        public int angle;
        /// <summary>
        /// One warning per dart, created by ShowWarnEffect.
        /// </summary>
        private SkillWarnEffect[] warns;

        public override int Type
        {
            get { return CastDataType.Darts; }
        }

        public override void Release()
        {
            if (Released)
            {
                return;
            }

            base.Release();
            // base.Release leaves caster set, which is why it can still be used here before being
            // cleared below.
            if (caster != null && !caster.Released && casterPosition != Vector3.zero)
            {
                caster.Body.SetPostion(casterPosition, false);
                casterPosition = Vector3.zero;
            }

            angle = 0;
            caster = null;

            if (warns != null)
            {
                for (int i = 0; i < warns.Length; i++)
                {
                    if (warns[i] != null)
                    {
                        // On Release the warnings are marked to release themselves, unlike
                        // RemoveWarnEffect, which releases them at once.
                        warns[i].AutoRelease = true;
                    }
                }

                warns = null;
            }
        }

        public override void ValidateForward()
        {
            caster.Body.SetForward(angle);
        }

        public override void ShowWarnEffect()
        {
            if (spell.warn && spell.warnTime > 0f && caster != null)
            {
                bool isFriendly = GlobalModule.SelfData.IsFriendly(caster.Data);
                Vector3 pos = caster.Body.Position3D;
                Vector3 forward = caster.Body.Forward3D;
                DartsSpellDB attackSpell = spell as DartsSpellDB;
                // Centres the fan on the forward direction: with count 3 and angle 15 the offsets
                // are -15, 0 and 15 degrees around the Y axis.
                float offset = -0.5f * attackSpell.angle * (attackSpell.count - 1);
                warns = new SkillWarnEffect[attackSpell.count];
                for (int i = 0; i < attackSpell.count; i++)
                {
                    // Each rectangle starts at the caster, is distance long and twice the radius
                    // wide.
                    warns[i] = SkillWarnEffectUtil.ShowRectangleSkillWarnEffect(pos, attackSpell.distance,
                        attackSpell.radius * 2f,
                        (Quaternion.AngleAxis(offset, Vector3.up) * forward).normalized, spell.warnTime, isFriendly);
                    offset += attackSpell.angle;
                }
            }
        }

        public override void RemoveWarnEffect()
        {
            if (warns != null)
            {
                for (int i = 0; i < warns.Length; i++)
                {
                    warns[i]?.Release();
                }

                warns = null;
            }
        }

        public override bool DoEnter()
        {
            if (casterPosition != Vector3.zero)
            {
                // Clearing the field afterwards keeps Release from snapping the caster a second
                // time.
                caster.Body.SetPostion(casterPosition, false);
                casterPosition = Vector3.zero;
            }

            // Returning false requests no transition to a following state.
            return false;
        }

        public override void SetAttackTarget(UnitData target, Vector3 position)
        {
            // 此技能施放特殊，无需目标
        }

        public override bool Cast()
        {
            return true;
        }
    }
}
