/*
 * Runs a leader's cast as four phases (ready, readying, cast and off) on top of
 * CastCompositeAction. DoEnter either handles cancel and input-release messages against the
 * current phase or starts a new cast through SkillModule, setting the Cast state, sound and
 * camera. DoEvaluate decides which messages reach DoEnter. SearchChild may chain a linked spell
 * once per cast, and DoExit clears any auxiliary camera and picks up drops.
 */
using AOT;
using UnityEngine;
using HotUpdate.Event;
using HotUpdate.UI;
namespace HotUpdate.Play
{
    public class LeaderCastCompositeAction : CastCompositeAction
    {
        private readonly CameraManager cameraManager;
        private readonly EventModule events;
        private float readySkillStart;
        private bool mClearCamera;
        private bool checkLinkSpellInCast;
        private Transform syncTrans;
        private Camera syncCamera;
        private int cameraSer;
        public LeaderCastCompositeAction()
        {
            cameraManager = Singleton<CameraManager>.Ins;
            events = Singleton<EventModule>.Ins;
        }
        protected override void DoEnter(IBehaviorData value)
        {
            // Cancel resets the current phase and sets childIndex to -2, the same marker a failed
            // cast uses.
            if (value.Type == Behavior.CAST_CENCEL)
            {
                children[childIndex].Reset();
                childIndex = -2;
                return;
            }
            if (value.Type == Behavior.INPUT_FINISH)
            {
                // Releasing input before FirstPhaseReadyTime has passed since the ready skill
                // started fails the cast with a tip. Under Channel, ignoreReadying is set instead;
                // otherwise the current phase is reset and the next one taken.
                if (Time.time - readySkillStart <= data.data.spell.FirstPhaseReadyTime)
                {
                    children[childIndex].Reset();
                    childIndex = -2;
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("技能蓄力时间过短,施放失败"));
                    return;
                }
                if (unit.State.HasEffective(EffectState.Channel))
                {
                    ignoreReadying = true;
                }
                else
                {
                    children[childIndex].Reset();
                    next = true;
                }
                return;
            }
            var tData = value as CastData;
            // A new cast arriving while one runs transitions out of it first. Spells with zero
            // chargingTimes count as an inner transition; for the others the dynamic sound is
            // stopped.
            if (State == BehaviorState.Running)
            {
                innerTransition = tData.data.spell.chargingTimes == 0;
                if (innerTransition)
                {
                    mClearCamera = tData.data.spellIndex <= 0;
                }
                else
                {
                    ManagedSingleton<AudioModule>.Ins.StopDynamicSound(unit.Guid, "");
                }
                castAction.SetTransitionType(innerTransition);
                DoTransition();
            }
            mClearCamera = true;
            checkLinkSpellInCast = false;
            data = tData;
            // On a successful cast, the start time is kept for ready skills so that INPUT_FINISH
            // can measure the charge.
            if (ManagedSingleton<SkillModule>.Ins.CastSkill(data.data))
            {
                unit.State.Effective(EffectState.Cast);
                data.data.wrapper = ManagedSingleton<SkillModule>.Ins.AddSkillAniWrapper(unit, data.data.spell);
                if (data.data.spell.IsReadySkill)
                {
                    readySkillStart = Time.time;
                }
                childIndex = -1;
                next = true;
                var aniDB = data.data.aniDB;
                if (aniDB != null && !string.IsNullOrEmpty(aniDB.sound))
                {
                    ManagedSingleton<AudioModule>.Ins.PlayDynamicSound(unit.Guid, aniDB.sound, CalculatePlaySpeed(), aniDB.noSoundSpeed);
                }
                SwitchCamera(aniDB);
            }
            else
            {
                childIndex = -2;
            }
        }
        /// <summary>
        /// The same cast type always re-enters. While running, cancel answers true only under
        /// Underatk, and input release only under Channel or Underatk. Movement answers true in
        /// every phase except the last (CastOffAction), and other data when its State is 0.
        /// </summary>
        protected override bool DoEvaluate(IBehaviorData data)
        {
            if (data != null)
            {
                if (data.Type == Type)
                {
                    againDoEnter = true;
                    return true;
                }
                if (Status != ActionStatus.Running)
                {
                    return false;
                }
                if (data.Type == Behavior.CAST_CENCEL && unit.State.HasEffective(EffectState.Underatk))
                {
                    againDoEnter = true;
                    return true;
                }
                if (data.Type == Behavior.INPUT_FINISH)
                {
                    if (unit.State.HasEffective(EffectState.Channel) || unit.State.HasEffective(EffectState.Underatk))
                    {
                        againDoEnter = true;
                        return true;
                    }
                }
                if (data.Type == Behavior.MOVE_RUN)
                {
                    return childIndex != children.Length - 1;
                }
                return data.State == 0;
            }
            return Status == ActionStatus.Running;
        }
        /// <summary>
        /// Camera shake is stopped only when leaving the cast outright, not on an inner transition
        /// between spells.
        /// </summary>
        protected override void DoTransition()
        {
            if (data != null && !innerTransition && data.data.aniDB != null && data.data.aniDB.shake != null)
            {
                cameraManager.StopShake(); //关闭镜头抖动。
            }
            base.DoTransition();
        }
        protected override void DoExit()
        {
            ClearCamera();
            if (Singleton<Escrower>.Ins.Running)
            {
                Singleton<DropItemPicker>.Ins.PickUp();
            }
            base.DoExit();
        }
        /// <summary>
        /// readyingIndex 1 marks LeaderCastReadyingAction as the readying phase; castAction keeps
        /// the LeaderCastAction for SetTransitionType.
        /// </summary>
        protected override void InitChildren()
        {
            children = new BehaviorAction[4];
            children[0] = new CastReadyAction();
            children[1] = new LeaderCastReadyingAction();
            children[2] = castAction = new LeaderCastAction();
            children[3] = new CastOffAction();
            readyingIndex = 1;
        }
        /// <summary>
        /// Once per cast, when the current phase is a DAMAGE one, tries to chain the skill's next
        /// linked spell; success answers true without the base search.
        /// </summary>
        protected override bool SearchChild()
        {
            if (!checkLinkSpellInCast && childIndex > 0 && children[childIndex].Type == Behavior.DAMAGE)
            {
                checkLinkSpellInCast = true;
                if (data.data.spellIndex >= 0 && data.data.spellIndex < data.data.skill.Spells.Length - 1 &&
                    ManagedSingleton<SkillModule>.Ins.UseLinkSkill(data.data.skill, ref data.data.spellIndex, 0))
                {
                    return true;
                }
            }
            return base.SearchChild();
        }
        private void SwitchCamera(SkillAniDB aniDB)
        {
        }
        /// <summary>
        /// Skipped unless mClearCamera is set. When an auxiliary camera is active, it is hidden,
        /// the UI is shown again and the stop listener removed. The camera manager is reset only if
        /// the auxiliary camera has not already stopped, which OnStopAuxiliary marks with cameraSer
        /// -1.
        /// </summary>
        private void ClearCamera()
        {
            if (!mClearCamera)
            {
                return;
            }
            if (syncCamera != null)
            {
                syncCamera = null;
                GameObjectUtil.SetActive(syncTrans, false);
                if (cameraSer != -1)
                {
                    cameraManager.Reset();
                }
                Singleton<UIController>.Ins.UnHideAllUI();
                events.RemoveEvent(CoreEventCode.Camera_StopAuxiliary, OnStopAuxiliary);
            }
            syncTrans = null;
        }
        /// <summary>
        /// Reacts only to the stop of this action's own auxiliary camera serial.
        /// </summary>
        private void OnStopAuxiliary(object data)
        {
            if ((int)data == cameraSer)
            {
                cameraSer = -1;
                ClearCamera();
            }
        }
    }
}
