/*
 * Runs the camera sequence for a god protection arriving on a unit, tracked by runningStage. The
 * stage is 0 after Start, 2 once GodProtect_Add arrives, 3 on GodProtect_Remove, 4 while the near
 * leg runs, 5 after the god's GodGiveUp pose action, and 6 at the end. Start opens a tip window,
 * isolates layers onto an assist camera with post-processing, may start slow motion and starts the
 * manager's far-then-near move. Event handlers widen the shown layers, start the far leg and swap
 * listeners, while OnLateUpdate polls the manager's far-then-near stage. A spell id passed in
 * through SetSpellId switches to a skill show once the god leaves.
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
	// 神灵护体运镜
	public class CameraGodProtectCall : CameraBase
	{
		private readonly AssistCamera assistCamera;

		// 单位
		private UnitBase unit;

		private const float TIME_SCALE = 0.03f;
		private const float SLOW_DURATION = 1f;
		private const float ADJUST_DIST = 26f;
		private const float ADJUST_DIST_TIME = 0.5f;
		private const float ADJUST_ANGLE = 70f;
		private const float ADJUST_ANGLE_TIME = 0.8f;
		private const float BACKGROUND_MASK_FLICKER_TIME = 0.35f;

		private float runningTime;
		private int runningStage;
		/// <summary>
		/// This holds the type of the camera running at setup, or 0. A Banquet value prevents slow
		/// motion.
		/// </summary>
		private int beforeCameraType;
		/// <summary>
		/// This is the spell whose skill show should follow; 0 means there is none.
		/// </summary>
		private int spellId;

		public override int Type => (int)CameraControlType.GodProtectCall;
		public override bool CanCastSkill { get; protected set; } = false;
		public override bool LossControl { get; protected set; } = true;
		public override List<int> ExcludeTypes { get; protected set; } = CommonLib.ExceptionCameraTypes();

		// 构造
		public void Initialize(UnitBase unit, CameraBase camera)
		{
			this.unit = unit;

			if(camera != null && camera.Running)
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

			// 玩家获得神灵飘字、启动近景远景运镜
			runningStage = 0;
			// runningTime holds the unscaled deadline for closing the tip window; Start at 10.0
			// gives 11.0. GodProtectCallBefore sets it to 0 once the window is closed.
			runningTime = Time.unscaledTime + SLOW_DURATION;
			spellId = 0;

			// 播放神灵护体到达提示界面
			Singleton<WindowManager>.Ins.Open<GodProtectCallTipWindow>();

			// 开启角色头顶光晕特效
			if (unit != null && unit.Body != null && unit.Body.EffectiveMoveTrans != null)
			{
				EffectUtils.PlayEffect(3000001, unit.Body.EffectiveMoveTrans, Vector3.zero, null, "BP_HEAD", true);
			}

			// 有采样镜头开启
			assistCamera.Running = true;
			// The assist camera is only enabled when no full-screen UI is open, but Running is set
			// either way.
			if (Singleton<UIController>.Ins.FullScreenCount <= 0)
			{
				assistCamera.Enabled = true;
			}

			// 设置需要显示的单位
			assistCamera.Camera.cullingMask = (1 << (int)GameLayer.Effect5) | (1 << (int)GameLayer.LowerEffect) | (1 << (int)GameLayer.Background);

			// 设置背景黑色膜图层屏蔽物体图层
			assistCamera.PostProcessLayer.volumeLayer = 1 << (int)GameLayer.Effect5 | 1 << (int)GameLayer.LowerEffect;
			assistCamera.PostProcessLayer.enabled = true;

			// 主镜头暗角特效屏蔽扣插图
			Singleton<PostProcessManager>.Ins.StartPostProcessVolume(0);
			Singleton<PostProcessManager>.Ins.SetVignetteMaskedOpacity(0.95f);

			// 排除场上其他的非神灵特效
			manager.ExcludeUnitLayers((1 << (int)GameLayer.GodTransform) | (1 << (int)GameLayer.Effect5) | (1 << (int)GameLayer.LowerEffect));

			// 开启慢动作
			if (beforeCameraType != (int)CameraControlType.Banquet && !Singleton<CameraManager>.Ins.AuxiliaryNotEnable())
			{
				manager.StartSlowMotion(TIME_SCALE, SLOW_DURATION);
			}
			// 开启远景近景运镜
			manager.StartFarThenNear(unit, ADJUST_DIST, ADJUST_DIST_TIME, ADJUST_ANGLE, ADJUST_ANGLE_TIME);

			Singleton<EventModule>.Ins.WatchEvent(EventUnityType.LateUpdate, OnLateUpdate);
			Singleton<EventModule>.Ins.WatchEvent(Events.Skill_Over, OnSkillOver);
			Singleton<EventModule>.Ins.WatchEvent(Events.GodProtect_Add, OnGodProtectAdd);
			return true;
		}

        public override bool Stop()
        {
			// spellId is cleared even when the camera is not running, so a spell passed in earlier
			// is dropped either way.
			spellId = 0;
			if (!Running)
			{
				return false;
			}
			Running = false;

			Singleton<EventModule>.Ins.RemoveEvent(EventUnityType.LateUpdate, OnLateUpdate);
			Singleton<EventModule>.Ins.RemoveEvent(Events.Skill_Over, OnSkillOver);

			// 关闭慢动作
			manager.StopSlowMotion();
			// 关闭远景近景运镜
			manager.StopFarThenNear();

			// 关闭神灵护体特效
			ManagedSingleton<GodProtectModule>.Ins.GodProtectDisappearEffect();
			// 关闭背景黑色膜
			Singleton<BackgroundMask>.Ins.Enabled(false);

			// 关闭辅助镜头
			StopAssistCamera();

			// 关闭神灵信息面板
			Singleton<WindowManager>.Ins.Close<GodProtectCallTipWindow>(true);

			// 删除事件监听
			// Only the listeners left at the current stage are removed, which mirrors the
			// handler swaps. From stage 5 on none remain.
			if (runningStage < 2)
			{
				Singleton<EventModule>.Ins.RemoveEvent(Events.GodProtect_Add, OnGodProtectAdd);
			}
			else if (runningStage < 3)
			{
				Singleton<EventModule>.Ins.RemoveEvent(Events.GodProtect_Remove, OnGodProtectRemove);
				Singleton<EventModule>.Ins.RemoveEvent(Events.Scene_PoseActionOver, OnScenePoseActionOver1);
			}
			else if (runningStage < 5)
			{
				Singleton<EventModule>.Ins.RemoveEvent(Events.Scene_PoseActionOver, OnScenePoseActionOver1);
				Singleton<EventModule>.Ins.RemoveEvent(Events.Scene_PoseActionOver, OnScenePoseActionOver2);
			}

			runningStage = 0;
			unit = null;
			return true;
		}

		// 设置技能施放后开启镜头
        public void SetSpellId(int spellId)
        {
			if (Running)
			{
				// CameraSkillShow.WillRunCameraExcludeHandle passes its spell here. Before stage 3
				// the spell waits for OnGodProtectRemove; from stage 3 on the switch happens at
				// once.
				this.spellId = spellId;
				if (spellId > 0 && runningStage >= 3)
				{
					GodProtectSwitchToSkillShow();
				}
			}
		}

		// 关闭背景黑色膜和辅助镜头
		private void StopAssistCamera()
		{
			// The Running guard makes this a no-op when Stop calls it after OnScenePoseActionOver2
			// has already closed the assist camera.
			if (assistCamera.Running)
			{
				Singleton<PostProcessManager>.Ins.StopPostProcessVolume(0);

				assistCamera.Running = false;
				assistCamera.Camera.cullingMask = 0;
				assistCamera.PostProcessLayer.enabled = false;
				assistCamera.PostProcessLayer.volumeLayer = 8;
			}
		}

		// 神灵显示宣言飘字
		private void GodProtectCallBefore()
		{
			// A runningTime of 0 marks the tip window as already closed, so this fires only once.
			if(runningTime != 0 && runningTime <= Time.unscaledTime) 
			{
				runningTime = 0;
				// 关闭神灵信息面板
				Singleton<WindowManager>.Ins.Close<GodProtectCallTipWindow>(true);
			}
		}

		// 切换到技能演出运镜
		private void GodProtectSwitchToSkillShow()
        {
			// The id is copied before StopAuxiliaryCamera because this camera's Stop zeroes
			// spellId if that call ends it.
			int id = spellId;
			manager.StopAuxiliaryCamera();
			// If SkillShow returns -1, manager.Start() is called instead.
			if(manager.SkillShow(GlobalModule.SelfData.Unit, id) == -1)
			{
				manager.Start();
			}
		}

		// 等待远景近景运镜远景阶段结束
		private void Waiting()
        {
            if (runningStage != 3)
            {
				return;
            }

			// Stage 3 only moves on once the manager's move has reached Wait, after its far
			// distance and far angle legs are done.
			if(manager.FarThenNearStage == CameraFarThenNearStage.Wait)
            {
				runningStage = 4;
				manager.FarThenNearRefreshStage(CameraFarThenNearStage.NearDistance);
			}
		}

		// 结束整个神灵护体运镜
		private void Finishing()
        { 
            if(runningStage == 5)
            {
				// manager.Reset() is called once the near leg reports Finish.
				if(manager.FarThenNearStage == CameraFarThenNearStage.Finish)
                {
					runningStage = 6;
                    manager.Reset();
                }
            }
		}

		// 每帧调用
		private void OnLateUpdate()
        {
			GodProtectCallBefore();
			Waiting();
			Finishing();
		}

		// 技能结束后处理
		private void OnSkillOver(object data)
        {
			// A matching skill that ends before stage 3 cancels the pending switch. From stage 3
			// on the id is left alone.
			if (spellId > 0 && ((int)data) == spellId)
			{
                if (runningStage < 3)
				{
					spellId = 0;
				}
			}
		}

		// 神灵获得后处理
		private void OnGodProtectAdd(object data)
        {
			GodProtectData godProtectData = data as GodProtectData;
            // 修改运镜阶段
            runningStage = 2;
            // Listener swap: Add fires only once, then Remove and the first pose listener take
            // over. Stop removes whichever listeners remain, by stage.
            Singleton<EventModule>.Ins.RemoveEvent(Events.GodProtect_Add, OnGodProtectAdd);
			Singleton<EventModule>.Ins.WatchEvent(Events.GodProtect_Remove, OnGodProtectRemove);
			Singleton<EventModule>.Ins.WatchEvent(Events.Scene_PoseActionOver, OnScenePoseActionOver1);

			// 调整主镜头暗角特效强度
			Singleton<PostProcessManager>.Ins.SetVignetteMaskedOpacity(0.6f);

			// 开启神灵护体特效
			GodProtectDB gpDB = ManagedSingleton<GodProtectModule>.Ins.GodProtectAppearEffect(godProtectData.Db.id);

			// 开启背景黑色膜并设置闪烁颜色
			Singleton<BackgroundMask>.Ins.SetChangeColor(gpDB.wuxing, BACKGROUND_MASK_FLICKER_TIME);
			// 开启远景近景运镜
			manager.FarThenNearRefreshStage(CameraFarThenNearStage.FarDistance);

			// 设置需要显示的单位
			assistCamera.Camera.cullingMask = (1 << (int)GameLayer.Effect5) | (1 << (int)GameLayer.LowerEffect) | (1 << (int)GameLayer.Effect4)
				| (1 << (int)GameLayer.Boss) | (1 << (int)GameLayer.Background);

			// 设置背景黑色膜图层屏蔽物体图层
			assistCamera.PostProcessLayer.volumeLayer = (1 << (int)GameLayer.Effect5) | (1 << (int)GameLayer.LowerEffect) | (1 << (int)GameLayer.Effect4) 
				| (1 << (int)GameLayer.Boss);

			// 排除神灵表现图层
			manager.ExcludeUnitLayers((1 << (int)GameLayer.GodTransform) | (1 << (int)GameLayer.Effect4) | (1 << (int)GameLayer.Effect5) | (1 << (int)GameLayer.Boss) | (1 << (int)GameLayer.LowerEffect));
		}

		// 神灵消失后处理
		private void OnGodProtectRemove()
        {
			runningStage = 3;
			Singleton<EventModule>.Ins.RemoveEvent(Events.GodProtect_Remove, OnGodProtectRemove);
            // If a spell was already passed in, the skill show takes over right away. Otherwise
            // the second pose listener waits for GodGiveUp to finish the sequence.
            if (spellId > 0)
            {
				GodProtectSwitchToSkillShow();
			}
            else
            {
				Singleton<EventModule>.Ins.WatchEvent(Events.Scene_PoseActionOver, OnScenePoseActionOver2);
			}
		}

		// 神灵消失后特效播放效果
		private void OnScenePoseActionOver1(object type)
        {
			SceneActionType sceneAction = (SceneActionType)type;
			// Only GodGiveUp matters here; other action types leave the listener in place. On
			// GodGiveUp, GodTransform is added to the visible layers and the listener unhooks
			// itself.
			if(sceneAction == SceneActionType.GodGiveUp)
            {
				// 设置需要显示的单位
				assistCamera.Camera.cullingMask = (1 << (int)GameLayer.Effect5) | (1 << (int)GameLayer.GodTransform) | (1 << (int)GameLayer.LowerEffect) | (1 << (int)GameLayer.Effect4)
					| (1 << (int)GameLayer.Boss) | (1 << (int)GameLayer.Background);

				// 设置背景黑色膜图层屏蔽物体图层
				assistCamera.PostProcessLayer.volumeLayer = (1 << (int)GameLayer.GodTransform) | (1 << (int)GameLayer.Effect5) | (1 << (int)GameLayer.LowerEffect) | (1 << (int)GameLayer.Effect4)
					| (1 << (int)GameLayer.Boss);
				Singleton<EventModule>.Ins.RemoveEvent(Events.Scene_PoseActionOver, OnScenePoseActionOver1);
			}
		}

		// 神灵大招特效播放结束
		private void OnScenePoseActionOver2(object type)
        {
			SceneActionType sceneAction = (SceneActionType)type;
			// Stage 5 lets Finishing wait for the near leg to reach Finish, while the god effect,
			// the mask and the assist camera are torn down now.
			if (sceneAction == SceneActionType.GodGiveUp)
            {
				// 修改运镜阶段
				runningStage = 5;

				// 删除神灵特效消失事件
				Singleton<EventModule>.Ins.RemoveEvent(Events.Scene_PoseActionOver, OnScenePoseActionOver2);

				// 关闭辅助镜头
				StopAssistCamera();

				// 关闭神灵护体游戏内显示
				ManagedSingleton<GodProtectModule>.Ins.GodProtectDisappearEffect();
				// 关闭背景黑色膜
				Singleton<BackgroundMask>.Ins.Enabled(false);

				// 显示全部层级
				manager.ResetCameraCullingMask();
			}
		}
	}
}
