/*
 * An idle variant that turns the unit toward a target while the unit's data is a ProvokeUnitData
 * with a Targeter and its animator has a walk clip. While turning it plays walkback, then switches
 * back to the Clip once the unit faces the target. Clip is idle unless STRIKING is in effect; in
 * that case it is the buffer's idle clip.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace HotUpdate.Play
{
    public class GodProtectIdleAction : IdleAction
    {
        public override string Clip
        {
            get
            {
                if (!unit.State.HasEffective(EffectState.STRIKING))
                {
                    return "idle";
                }
                return (unit.Data as LivingData).Buffer.IdleClip;
            }
        }

        private ProvokeUnitData provoer;
        private UnitBase targeter;
        private bool validateForward;

        public override void SetUnit(UnitBase unit)
        {
            base.SetUnit(unit);
            provoer = unit.Data as ProvokeUnitData;
        }

        protected override ActionStatus DoExecute()
        {
            if (CheckAttackTarget())
            {
                // forwardRatio is the cosine of the angle between the unit's facing and the
                // direction to the target. Turning starts below 0.9 (about 26°) and, once started,
                // continues until 0.99 (about 8°), so small wobbles do not restart it.
                Vector3 direction = (targeter.Body.Position3D - unit.Body.Position3D).normalized;
                float forwardRatio = Vector3.Dot(direction, unit.Body.Forward3D);
                if (forwardRatio < 0.9f || (validateForward && forwardRatio < 0.99f))
                {
                    validateForward = true;
                    // Slerps a fraction of 10×deltaTime per frame; at 60 fps that is about a sixth
                    // of the remaining angle each frame.
                    unit.Body.SetForward(Vector3.Slerp(unit.Body.Forward3D, direction, 10f * Time.deltaTime));
                    unit.Animator.Play("walkback", false, 0.5f, 0.05f, 0, 0, false, true);
                }
                else if (validateForward)
                {
                    validateForward = false;
                    unit.Animator.Play(Clip, false, 1.0f, 0.05f, 0, 0, false, true);
                }
            }
            else if (validateForward)
            {
                validateForward = false;
                unit.Animator.Play(Clip, false, 1.0f, 0.05f, 0, 0, false, true);
            }
            return base.DoExecute();
        }

        protected override void DoExit()
        {
            targeter = null;
            validateForward = false;
            base.DoExit();
        }

        /// <summary>
        /// Re-reads targeter every frame. It returns false when the data is not a ProvokeUnitData
        /// or the animator has no walk clip.
        /// </summary>
        private bool CheckAttackTarget()
        {
            if (provoer == null || !unit.Animator.HasClip("walk"))
            {
                return false;
            }
            targeter = provoer.Targeter;
            return targeter != null;
        }
    }
}
