/*
 * Plays a pose clip on a unit and, when its model holds a cam_model child with a camera, hands the
 * view to that camera and shows only the posing unit's layer. DoEnter sets up the clip, camera,
 * layers, UI and sound. DoExecute decides when the pose is over from the clip state, autoOver,
 * delay and a 20 s timeout, firing Scene_PoseClipOver at most once per pose. DoExit undoes the
 * camera and layer changes and always fires Scene_PoseActionOver. A POSE_IMMED_OVER request, or
 * the stop of this pose's synced camera, ends it early.
 */
using AOT;
using DG.Tweening;
using HotUpdate;
using HotUpdate.Event;
using HotUpdate.UI;
using UnityEngine;
using Object = UnityEngine.Object;

namespace HotUpdate.Play
{
    /// <summary>摆出Pose的Action</summary>
    public class PoseAction : BehaviorAction
    {
		private readonly CameraManager cameraManager;
		private readonly EventModule events;

		private Transform cameraTrans;
        private Camera poseCamera;
        private PoseData data;
        private bool eventTrigger;
        private bool immedOver; // 立即结束
        private bool playedPoseAction;
        /// <summary>
        /// Time the clip was first seen finished; zero means not yet, and DoExit resets it.
        /// </summary>
        private float clipOverTime;
        private float startTime;
		/// <summary>
		/// Serial from CameraSync; set to -1 when the stop event matches it, which makes DoExit
		/// skip cameraManager.Reset.
		/// </summary>
		private int cameraSer;

		public override int Type { get => ActionType.POSE; }

		public PoseAction()
        {
			cameraManager = Singleton<CameraManager>.Ins;
			events = Singleton<EventModule>.Ins;
		}

        protected override void DoEnter(IBehaviorData value)
        {
            // Arrives when DoEvaluate re-enters a running pose; it only flags the end and keeps
            // the current pose data.
            if (value.Type == ActionType.POSE_IMMED_OVER)
            {
                immedOver = true;
                value.Release();
                return;
            }
            // A second pose while one is active is discarded.
            if (data != null)
            {
                value.Release();
                return;
            }
            data = value as PoseData;
            immedOver = eventTrigger = playedPoseAction = false;
            // With a sync auxiliary camera running or the camera disabled, the data is kept but no
            // clip starts, so DoExecute normally relies on its 20 s timeout when autoOver is set.
            if (cameraManager.RunningAuxiliaryCamera((int)CameraControlType.Sync))
                return;
            if (cameraManager.CameraEnabled == false)
                return;

            unit.Animator?.Play(data.clip);
            startTime = Time.time;
            if (unit.Body.IsLoaded)
            {
                // Looks for the camera holder directly first, then through the transform binder.
                cameraTrans = unit.Body.Trans.Find("cam_model");
                if (!cameraTrans)
                    cameraTrans = unit.Body.Trans.GetTransformBinder("cam_model");
                if (cameraTrans)
                {
                    GameObjectUtil.SetActive(cameraTrans, true);
                    poseCamera = cameraTrans.GetComponentInChildren<Camera>();
                    if (poseCamera != null)
                    {
						Singleton<UIController>.Ins.ShowSpecial();
                        cameraTrans.GetComponent<Animator>()?.Play(data.clip);
						// The camera's own animator plays the same clip so camera motion follows
						// the pose.
						cameraSer = cameraManager.CameraSync(poseCamera, false);
						// The own unit stays on its OURSELF layer; any other unit is moved to the
						// POSE layer, and DoExit restores it through ResetUnitLayer.
						if (unit.IsSelf)
							cameraManager.OnlyShowUnitLayer(UnitLayerType.OURSELF, true);
						else
						{
							unit.Body.SetLayer(UnitLayerType.POSE);
							cameraManager.OnlyShowUnitLayer(UnitLayerType.POSE, true);
						}
						ManagedSingleton<AudioModule>.Ins.PlayFixedSound(data.sound);
						events.WatchEvent(CoreEventCode.Camera_StopAuxiliary, OnStopAuxiliary);
                    }
                }
            }
        }

        protected override ActionStatus DoExecute()
        {
            if (immedOver || unit.Actived == false)
                return ActionStatus.Finish;
            AnimatorStateInfo state = unit.Animator.GetCurrentAnimatorStateInfo();
            if (state.IsName(data.clip))
            {
                playedPoseAction = true;
                // Once the clip completes, autoOver ends the pose at once when delay is zero or
                // delay seconds after the end was first seen; without autoOver the action keeps
                // running and only fires the event.
                if (state.normalizedTime >= 1f)
                {
                    if (data.autoOver)
                    {
                        if (data.delay <= 0f)
                            return ActionStatus.Finish;
                        if (clipOverTime <= 0)
                            clipOverTime = Time.time;
                        else if (Time.time - clipOverTime >= data.delay)
                            return ActionStatus.Finish;
                    }
                    if (eventTrigger == false)
                    {
                        eventTrigger = true;
                        events.TriggerEvent(Events.Scene_PoseClipOver, null, null, false);
                    }
                }
            }
            else if (playedPoseAction || (data.autoOver && Time.time - startTime > 20f)) // 20秒时长播放动画未开始
            {
                // Same ending rules once the pose clip has been replaced by another, or after 20 s
                // under autoOver if it never started.
                if (data.autoOver)
                {
                    if (data.delay <= 0f)
                        return ActionStatus.Finish;
                    if (clipOverTime <= 0)
                        clipOverTime = Time.time;
                    else if (Time.time - clipOverTime >= data.delay)
                        return ActionStatus.Finish;
                }
                if (eventTrigger == false)
                {
                    eventTrigger = true;
                    events.TriggerEvent(Events.Scene_PoseClipOver, null, null, false);
                }
            }
            return ActionStatus.Running;
        }

        protected override void DoExit()
        {
			if (cameraTrans != null)
			{
				GameObjectUtil.SetActive(cameraTrans, false);
				cameraTrans = null;
				if (poseCamera != null)
				{
					poseCamera = null;
					// Skipped when the stop-auxiliary event has already ended the synced camera.
					if (cameraSer != -1)
						cameraManager.Reset();
					cameraManager.ResetUnitLayer(unit);
					Singleton<UIController>.Ins.UnShowSpecial();
					events.RemoveEvent(CoreEventCode.Camera_StopAuxiliary, OnStopAuxiliary);
				}
			}
			clipOverTime = 0;
            if (data != null)
            {
                data.Release();
                data = null;
            }
            // Listeners get Scene_PoseClipOver even when the pose was cut short.
            if (eventTrigger == false)
            {
                eventTrigger = true;
                events.TriggerEvent(Events.Scene_PoseClipOver, null, null, false);
            }
            events.TriggerEvent(Events.Scene_PoseActionOver, null, unit.Type, false);
        }

        protected override bool DoEvaluate(IBehaviorData data)
        {
            if (data != null)
            {
                if (data.Type == ActionType.POSE)
                {
                    againDoEnter = true;
                    return true;
                }
                if (Status != ActionStatus.Running)
                    return false;
                // Accepted only while running; re-entry lets DoEnter set immedOver.
                if (data.Type == ActionType.POSE_IMMED_OVER)
                {
                    againDoEnter = true;
                    return true;
                }
                return data.State == StateType.INVALID;
            }
            else
                return Status == ActionStatus.Running;
        }

        private void OnStopAuxiliary(object data)
        {
			// Only the stop of this pose's own synced camera ends the pose.
			if ((int)data == cameraSer)
			{
				cameraSer = -1;
				immedOver = true;
			}
        }
    }
}
