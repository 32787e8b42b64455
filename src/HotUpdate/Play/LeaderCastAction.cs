/*
 * Adds linked-skill triggering to the cast action. When the animation data lists trigger times and
 * the spell is not the skill's last, each check fires a linked spell for every trigger time the
 * cast has passed, stopping when one fails or the list runs out.
 */
using AOT;
using HotUpdate.Event;
using UnityEngine;
namespace HotUpdate.Play
{
    public class LeaderCastAction : CastAction
    {
        private int skillCheckIndex;
        private bool skillChecking;
        protected override void DoExit()
        {
            skillChecking = false;
            base.DoExit();
        }
        protected override void OnEndRush()
        {
            base.OnEndRush();
            Singleton<DropItemPicker>.Ins.PickUp();
        }
        protected override bool Checking
        {
            get { return base.Checking || skillChecking; }
        }
        protected override void InitCheckParam()
        {
            base.InitCheckParam();
            // spellIndex below Spells.Length - 1 means a following spell exists to link to.
            if (aniDB.triggerSkill != null && aniDB.triggerSkill.Length > 0 &&
                data.data.spellIndex >= 0 && data.data.spellIndex < data.data.skill.Spells.Length - 1)
            {
                skillChecking = true;
                skillCheckIndex = 0;
            }
        }

        protected override void DoCheck(AnimatorStateInfo info)
        {
            base.DoCheck(info);
            if (skillChecking)
            {
                CheckTriggerSkill();
            }
        }
        /// <summary>
        /// Several trigger times passed within one check fire in order in the same call; spellIndex
        /// advances through the ref argument.
        /// </summary>
        private void CheckTriggerSkill()
        {
            while (aniDB.triggerSkill[skillCheckIndex] <=  time)
            {
                if (!ManagedSingleton<SkillModule>.Ins.UseLinkSkill(data.data.skill, ref data.data.spellIndex, 1))
                {
                    skillChecking = false;
                    break;
                }
                skillCheckIndex++;
                if (skillCheckIndex >= aniDB.triggerSkill.Length)
                {
                    skillChecking = false;
                    break;
                }
            }
        }
    }
}
