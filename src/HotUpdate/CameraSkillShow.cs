/*
 * Runs the camera sequence for a unit casting a skill, tracked by runningStage. Stage 0 is slow
 * motion with only Effect5 shown on the assist camera. Stage 1 waits for the skill to end while
 * the far leg plays, stage 2 follows once it has ended, stage 3 covers the near leg, and stage 4
 * is done. Slowing, Waiting and Finishing are polled each LateUpdate against the manager's
 * far-then-near stage. Skill_Over for the matching spell sets skillOver and moves stage 1 to 2.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using AOT;
using HotUpdate.Event;
using HotUpdate.Play;
using HotUpdate.Render;
using HotUpdate.UI;


namespace HotUpdate
{
	// 技能展示运镜
	public class CameraSkillShow : CameraBase
	{
		private readonly AssistCamera assistCamera;

		// 单位
		private UnitBase unit;

		private const float TIME_SCALE = 0.07f;
		private const float SLOW_DURATION = 0.3f;
		private const float ADJUST_DIST = 26;
		private const float ADJUST_DIST_TIME = 0.3f;
		private const float ADJUST_ANGLE = 65.3f;
		private const float ADJUST_ANGLE_TIME = 0.3f;

		// 持续时间
		private float runningTime;
		// 运镜阶段
		private int runningStage;

		// 之前的镜头运镜类型
		private int beforeCameraType;

		// 技能
		private int spellId = 0;
		// 技能是否已结束
		private bool skillOver;

		public override int Type => (int)CameraControlType.SkillShow;
		public override bool CanCastSkill { get; protected set; } = true;
		public override bool LossControl { get; protected set; } = true;
		public override bool SameTypeInterrupt { get; protected set; } = true;
		public override List<int> ExcludeTypes { get; protected set; } = CommonLib.ExceptionCameraTypes();

		// 构造
		public void Initialize(UnitBase unit, int spellId, CameraBase camera)
		{
			this.unit = unit;
			this.spellId = spellId;
			if (camera != null && camera.Running)
			{
				beforeCameraType = camera.Type;
			}
			else
			{
				beforeCameraType = 0;
			}
		}

		// 开启该镜头
		public override bool Start()
		{
			if (Running)
			{
				return false;
			}
			Running = true;

			// 角色施放技能运镜：先远景运镜，主镜头暗角特效屏蔽扣插图，然后素材图层
			// 攻击后恢复层级，慢动作解除，镜头缓动到正常视角
			runningStage = 0;
			skillOver = false;
			// This is the unscaled deadline for the slow phase; Start at 10.0 gives 10.3.
			runningTime = Time.unscaledTime + SLOW_DURATION;

			// 开启角色头顶光晕特效
			if (unit != null && unit.Body != null && unit.Body.EffectiveMoveTrans != null)
			{
				EffectUtils.PlayEffect(3000001, unit.Body.EffectiveMoveTrans, Vector3.zero, null, "BP_HEAD", true);
			}

			// 有采样镜头开启
			assistCamera.Running = true;
			if (Singleton<UIController>.Ins.FullScreenCount <= 0)
			{
				assistCamera.Enabled = true;
			}

			// 设置需要显示的单位
			assistCamera.Camera.cullingMask = (1 << (int)GameLayer.Effect5) | (1 << (int)GameLayer.Background);

			// 设置背景黑色膜图层屏蔽物体图层
			assistCamera.PostProcessLayer.volumeLayer = 1 << (int)GameLayer.Effect5;
			assistCamera.PostProcessLayer.enabled = true;

			// 主镜头暗角特效屏蔽扣插图
			Singleton<PostProcessManager>.Ins.StartPostProcessVolume(0);
			Singleton<PostProcessManager>.Ins.SetVignetteMaskedOpacity(0.95f);

			// 排除场上其他所有单位
			manager.ExcludeUnitLayers((1 << (int)GameLayer.Effect5));

			// 慢动作
			if (beforeCameraType != (int)CameraControlType.Banquet)
			{
				manager.StartSlowMotion(TIME_SCALE, SLOW_DURATION);
			}

			// 开启远景近景运镜
			manager.StartFarThenNear(unit, ADJUST_DIST, ADJUST_DIST_TIME, ADJUST_ANGLE, ADJUST_ANGLE_TIME);


			Singleton<EventModule>.Ins.WatchEvent(EventUnityType.LateUpdate, OnLateUpdate);
			Singleton<EventModule>.Ins.WatchEvent(Events.Skill_Over, OnSkillOver);
			return true;
		}

		public override bool Stop()
        {
			spellId = 0;
			if (!Running)
			{
				return false;
			}
			Running = false;
			Singleton<EventModule>.Ins.RemoveEvent(EventUnityType.LateUpdate, OnLateUpdate);

			// 关闭慢动作
			manager.StopSlowMotion();
			// 关闭远景近景运镜
			manager.StopFarThenNear();

			// 关闭辅助镜头
			StopAssistCamera();

			// 删除事件监听
			if (runningStage < 3) 
            {
				Singleton<EventModule>.Ins.RemoveEvent(Events.Skill_Over, OnSkillOver);
            }
			// 近景运镜中途结束时直接恢复默认视角
            else if (runningStage < 4)
            {
				mainCamera.Data.targetDist = Singleton<CameraManager>.Ins.MainCamera.DefaultCameraDist;
				mainCamera.Data.LookDir = mainCamera.GetDirection(Vector3.forward, float.MaxValue);
				manager.ValidateCamera(mainCamera.Data);
            }
				
			runningStage = 0;
			unit = null;
			return true;
		}

		// 其他镜头运镜处理技能展示运镜
		public override void WillRunCameraExcludeHandle(CameraBase camera)
		{
			// A god protect call that takes over inherits the pending spell, and this camera
			// clears its own copy, so the spell moves rather than being shared.
			if (camera.Type == (int)CameraControlType.GodProtectCall)
			{
				((camera as CameraGodProtectCall)).SetSpellId(spellId);
				spellId = 0;
			}
		}

		// 关闭背景黑色膜和辅助镜头
		private void StopAssistCamera()
		{
			if (assistCamera.Running)
			{
				// This version also restores the full culling mask that Start narrowed.
				manager.ResetCameraCullingMask();
				Singleton<PostProcessManager>.Ins.StopPostProcessVolume(0);

				assistCamera.Running = false;
				assistCamera.Camera.cullingMask = 0;
				assistCamera.PostProcessLayer.enabled = false;
				assistCamera.PostProcessLayer.volumeLayer = 8;
			}
		}

		// 慢动作
		private void Slowing()
        {
			// At the deadline the stage becomes 2 if the skill already ended during slow motion,
			// else 1. The assist camera closes and the far leg begins.
			if(runningStage == 0 && runningTime <= Time.unscaledTime)
            {
				// 修改运镜阶段
				runningStage = skillOver ? 2 : 1;
				runningTime = 0;

				// 关闭辅助镜头
				StopAssistCamera();
				// 开启远景近景运镜
				manager.FarThenNearRefreshStage(CameraFarThenNearStage.FarDistance);
			}	
        }

		// 等待远景近景运镜远景阶段结束
		private void Waiting()
        {
            if (runningStage != 2)
            {
				return;
            }

			// Stage 2 waits for the far angle leg to reach Wait before starting the near leg.
			if (manager.FarThenNearStage == CameraFarThenNearStage.Wait)
			{
				SkillOverHandle();
			}
		}

		// 处理技能结束会话
		private void SkillOverHandle()
        {
			// 修改运镜阶段
			runningStage = 3;
			Singleton<EventModule>.Ins.RemoveEvent(Events.Skill_Over, OnSkillOver);
			// 镜头进入近景运镜阶段
			manager.FarThenNearRefreshStage(CameraFarThenNearStage.NearDistance);
		}

		// 结束技能展示运镜
		private void Finishing()
        { 
            if(runningStage == 3)
            {
				if(manager.FarThenNearStage == CameraFarThenNearStage.Finish)
                {
					runningStage = 4;
                    // Reset hands control back to the manager once the near leg reports Finish.
                    manager.Reset();
				}
            }
		}

		// 每帧调用
		private void OnLateUpdate()
        {
			// A missing or released unit resets the manager instead of continuing the sequence.
			if (unit == null || unit.Released)
			{
				manager.Reset();
				return;
			}
			Slowing();
			Waiting();
			Finishing();
		}

		// 技能结束后处理
		private void OnSkillOver(object data)
        {
			// In stage 0 only skillOver is set, and Slowing picks stage 2 later. In stage 1 the
			// wait ends now.
			if(((int)data) == spellId)
            {
				spellId = 0;
				skillOver = true;
				if (runningStage == 1)
				{
					runningStage = 2;
				}
            }
        }

	}
}
