/*
 * Runs a painting-style washing mini-game. A sphere brush paints onto a paintable mesh texture,
 * and foam-progress events store the painted share in the data manager. EnterGame shows the
 * washing panel, sets it up and subscribes to washing events. Each cleaner-follow event decides
 * from game state and energy whether drawing is allowed, moves the tool, and spawns a pooled
 * splash after a delay. Update counts down the tool-effect timer and the power-indicator cooldown.
 * After game over, the base class gets UpdateToken, IsUpdateTokenOver and ConsumeTokens to spend
 * battery step by step from the painted percentage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using UniRx;
using asap.core;
using asap.core.common;
using GameCore;
using PaintCore;
using PaintIn3D;
using CW.Common;
using asap.playfab.async;
using PlayFab.ClientModels;
using Unity.Mathematics;
using UnityEngine.Serialization;
using Random = UnityEngine.Random;

namespace game
{
    /// <summary>
    /// 清洗游戏的绘航游戏
    /// </summary>
    public class WashingGamePainting : WashingGameBase
    {
        // 泡沫：充满画布，然后省略画布上指定比例的面积，不计算它的百分比（这种效果适合于涂鸦等不要求满画布，只要大部分涂满了就满足要求的场景）
        
        /// <summary>绘制用笔刷，主要用于喷洗泡沫等</summary>
        [Tooltip("绘制用笔刷，主要用于喷洗泡沫等")]
        public CwPaintSphere m_PaintSphere;
        /// <summary>绘制用纹理，主要用于喷洗泡沫等</summary>
        [Tooltip("绘制用纹理，主要用于喷洗泡沫等")]
        public CwPaintableMeshTexture m_PaintTexture;
        /// <summary>玩家停止喷涂/清理后，持续播放动画时间</summary>
        [Tooltip("玩家停止喷涂/清理后，持续播放动画时间")]
        [SerializeField] private float m_ToolPlayingEffectTimeAfterStoppedPainting = 0.1f;
        /// <summary>飞溅动画预制体</summary>
        [Tooltip("飞溅动画预制体")]
        [SerializeField] private SplashAnimation m_SplashPrefab;
        /// <summary>飞溅特效延迟播放时间</summary>
        [Tooltip("飞溅特效延迟播放时间")]
        [SerializeField] private float m_SplashDelayTime = 0.2f;
        /// <summary>飞溅特特效显示时间</summary>
        [Tooltip("飞溅特特效显示时间")]
        [SerializeField] private float m_SplashDisplayTime = 0.1f;
        /// <summary>对象池服务</summary>
        private IObjectPoolService m_ObjectPoolService;
        /// <summary>喷涂省略的比例，范围：0.0 - 1.0</summary>
        [Tooltip("喷涂省略的比例，范围：0.0 - 1.0")]
        [SerializeField] private float m_OmitPercentage = 0.1f;
        /// <summary>是否需要刷新电池信息</summary>
        private bool m_IsUpdateBatteryInfo = true;
        /// <summary>计时器</summary>
        private float m_Timer;
        
        /// <summary>对象池</summary>
        private IObjectPool m_ObjectPool;

        /// <summary>清洗面板</summary>
        protected EventWashingPanel panel;

        /// <summary>电量显示剩余时间</summary>
        private float m_PowerConsumptionCD;
        
        /// <summary>
        /// 协程：延迟添加飞溅动画
        /// </summary>
        /// <param name="data">添加动画位置信息</param>
        /// <returns></returns>
        private IEnumerator CreateSplashClone(EventWashingCleanerFollowPositionData data)
        {
            // Each cleaner-follow event starts its own coroutine, so every event gives a separate
            // splash after the same delay.
            yield return new WaitForSeconds(m_SplashDelayTime);

            // Goes through GetObjectPoolService rather than the cached field, so the pool is
            // resolved and created here if it does not exist yet.
            var clone = GetObjectPoolService().SpawnObject<SplashAnimation>();
            // 位置使用AOE碰撞的最近点
            clone.transform.position = data.position;
            // Aligning the splash's up axis with the hit normal makes it stand out from the
            // painted surface at the contact point.
            clone.transform.up = data.normal;
            // The splash's lifetime is handed to SplashAnimation; this coroutine does nothing more
            // with the clone.
            clone.SetTimer(m_SplashDisplayTime);
        }

        /// <summary>
        /// 获取对象池服务
        /// </summary>
        /// <returns>对象池服务</returns>
        private IObjectPoolService GetObjectPoolService()
        {
            // The pool is created only when the service is resolved, so CreatePool runs once for
            // each cached service.
            if (m_ObjectPoolService != null)
            {
                return m_ObjectPoolService;
            }

            // Resolved lazily from the global container the first time a splash or OnEnable needs
            // it.
            m_ObjectPoolService = GContext.container.Resolve<IObjectPoolService>(null);
            
            // The splash pool is registered right after resolving, so every service returned by
            // this method already has it.
            m_ObjectPoolService.CreatePool<SplashAnimation>(m_SplashPrefab, 8, 32);

            return m_ObjectPoolService;
        }

        /// <summary>
        /// 销毁对象池
        /// </summary>
        private void DestroyObjectPool()
        {
            // If no service is cached, no pool was created through this class, so there is nothing
            // to destroy.
            if (m_ObjectPoolService == null)
            {
                return;
            }
            
            // The pool is destroyed and the cached service is cleared, so a later OnEnable
            // resolves the service and creates the pool again in GetObjectPoolService.
            m_ObjectPoolService.DestroyPool<SplashAnimation>();
            m_ObjectPoolService = null;
        }

        /// <summary>
        /// 设置清洗面板
        /// </summary>
        protected virtual void InitPanel()
        {
            // Brush counter data is reset before the data manager is attached, so the panel starts
            // counting from a clean state.
            panel.ResetBrushChannelCounterData();
            panel.SetDataManager(m_DataManager);
            // When every game is already finished, the panel shows only the all-over view and
            // close button. Guidance and input pointers are left as they are.
            if (m_DataManager.WashingData.IsAllGameOver)
            {
                panel.ShowForAllGameOver();
                panel.SetBtnCloseClickListener(OnBtnCloseClickListener);
            }
            else
            {
                // Fill counting is stopped before the painting view is shown.
                panel.StopCountingFill();
                panel.ShowForPainting();
                // Passing null clears any earlier preview button handler.
                panel.SetBtnPreviewClickListener(null);
                panel.SetBtnCloseClickListener(OnBtnCloseClickListener);
                // Left publishes a backward camera move and right a forward one. Both arrive in
                // EventCameraForwardListener as EventWashingCameraMoveData.
                panel.SetBtnArrayClickListener(OnBtnLeftClick, OnBtnRightClick);
                // The panel decides whether guidance runs. While it does, the brush pointers stay
                // disabled until GuideListener sees the guide complete.
                m_IsGuiding = panel.InitGuidance();
                if (m_IsGuiding)
                {
                    StopInputOperation();
                }
                else
                {
                    ResumeInputOperation();
                }
            }
        }

        private void OnBtnLeftClick()
        {
            // Publishes a backward move request rather than moving the camera directly, so the
            // listener also stops painting during the move.
            FishingYachtAct.Publish(new EventWashingCameraMoveData(EventWashingCameraMoveDirection.Backward));
        }
        
        private void OnBtnRightClick()
        {
            FishingYachtAct.Publish(new EventWashingCameraMoveData(EventWashingCameraMoveDirection.Forward));
        }

        private void OnBtnCloseClickListener()
        {
            // Leaves the washing game by publishing an act transition to the fishing act.
            GContext.Publish(new UnloadActToNextAct("FishingAct", null, 0.5f));
        }
        
        /// <summary>
        /// 隐藏电量消耗
        /// </summary>
        private void HideElectricityConsumption()
        {
            // While the cooldown set by ShowElectricityConsumption is still positive, hide
            // requests are ignored and the indicator stays visible.
            if (m_PowerConsumptionCD > 0)
            {
                return;
            }
            panel.SetElectricityConsumptionVisible(false);
        }
        
        /// <summary>
        /// 显示电量消耗 
        /// </summary>
        private void ShowElectricityConsumption()
        {
            // Every show restarts the cooldown at m_PowerConsumptionTime (0.4 s by default), and
            // Update counts it down.
            m_PowerConsumptionCD = m_PowerConsumptionTime;
            panel.SetElectricityConsumptionVisible(true);
        }
        
        /// <summary>
        /// 初始化船体材质
        /// </summary>
        protected void InitShipMaterial()
        {
        }
        
        /// <summary>
        /// 保存渲染纹理为文件
        /// </summary>
        /// <param name="renderTexture">渲染纹理</param>
        /// <param name="file">文件路径</param>
        void SaveRenderTexture(RenderTexture renderTexture, string file)
        {
            // ReadPixels copies from RenderTexture.active, so the target must be made active
            // before reading.
            RenderTexture.active = renderTexture;

            // Uses the render texture's own size, ARGB32, no mip chain and the non-linear colour
            // space flag.
            Texture2D texture2D = new Texture2D(renderTexture.width, renderTexture.height, TextureFormat.ARGB32, false, false);
            texture2D.ReadPixels(new Rect(0,0, renderTexture.width, renderTexture.height), 0, 0);
            texture2D.Apply();
            
            var bytes = texture2D.EncodeToPNG();
            // The PNG bytes are already encoded at this point, so the temporary texture can be
            // destroyed before the file write.
            UnityEngine.Object.Destroy(texture2D);
            System.IO.File.WriteAllBytes(file, bytes);

            Debug.Log("write to File over");
        }
        
        /// <summary>
        /// 更改笔刷混合模式为慢慢变亮
        /// </summary>
        public void ChangePaintSphereBlendModeToAdditiveSoft()
        {
            if (m_PaintSphere == null)
            {
                return;
            }
            
            // Both the component and its object are switched on before the blend mode changes, so
            // the brush draws even if either was disabled.
            m_PaintSphere.enabled = true;
            m_PaintSphere.gameObject.SetActive(true);
            // Additive soft blending with all channels at one brightens the texture gradually with
            // each stroke.
            m_PaintSphere.BlendMode = CwBlendMode.AdditiveSoft(Vector4.one);
        }

        /// <summary>
        /// 更改笔刷混合模式为慢慢变暗
        /// </summary>
        public void ChangePaintSphereBlendModeToSubtractiveSoft()
        {
            if (m_PaintSphere == null)
            {
                return;
            }
            
            // Same activation as the additive variant, so switching between the two modes always
            // leaves the brush enabled.
            m_PaintSphere.enabled = true;
            m_PaintSphere.gameObject.SetActive(true);
            // Subtractive soft blending with all channels at one darkens the texture gradually,
            // which fits wiping paint away.
            m_PaintSphere.BlendMode = CwBlendMode.SubtractiveSoft(Vector4.one);
        }
        
        /// <summary>
        /// 清空笔刷绘制的纹理
        /// </summary>
        public void ClearPaintTexture()
        {
            if (m_PaintTexture == null)
            {
                return;
            }

            // Clears the paint texture without changing the colour set by SetPaintTextureColor.
            m_PaintTexture.Clear();
        }

        /// <summary>
        /// 设置颜色
        /// </summary>
        /// <param name="color">颜色池</param>
        /// <param name="isReplace">是否替换</param>
        public void SetPaintTextureColor(Color color, bool isReplace = false)
        {
            if (m_PaintTexture == null)
            {
                return;
            }
            
            // The colour is stored even without replacing. SyncGameData later uses it for
            // unpainted pixels in a synthesised save.
            m_PaintTexture.Color = color;
            if (isReplace)
            {
                // Replace fills the texture with the new colour only when asked; otherwise
                // existing strokes remain.
                m_PaintTexture.Replace();
            }
            
            // A static setter, so this changes shared state for every hit-screen user, whether or
            // not the colour was replaced.
            BHitScreenBase.SetTargetTransform(m_PaintTexture.transform);
        }

        /// <summary>
        /// 停止喷涂信息
        /// </summary>
        private void StopPainting(bool isInOperation = true)
        {
            // With no brush, neither the tool nor the hit screen is touched and the operation flag
            // keeps its old value.
            if (m_PaintSphere == null)
            {
                return;
            }

            if (m_Tool != null)
            {
                m_Tool.NotAuthorizedAnimation();
            }

            var hitScreen = m_PaintSphere.transform.transform.GetComponent<BHitScreen>();
            if (hitScreen != null)
            {
                hitScreen.NotAuthorizedDrawing();
            }
            // Camera moves and GameOver use the default true, which makes Update call
            // panel.ContinuousOperation every frame until ResumePainting. Pause, entering the game
            // and running out of energy pass false.
            m_IsDetectedAsInOperation = isInOperation;
        }
        
        /// <summary>
        /// 恢复喷涂信息
        /// </summary>
        private void ResumePainting()
        {
            if (m_PaintSphere == null)
            {
                return;
            }
            
            if (m_Tool != null)
            {
                m_Tool.AuthorizedAnimation();
            }

            var hitScreen = m_PaintSphere.transform.GetComponent<BHitScreen>();
            // The tool animation is always re-authorised, but drawing only when HaveEnergy is
            // true. An empty battery therefore shows the tool moving without painting.
            if (hitScreen != null && HaveEnergy())
            {
                hitScreen.AuthorizedDrawing();
            }
            // Resuming always clears the operation flag, ending the panel's continuous-operation
            // calls.
            m_IsDetectedAsInOperation = false;
        }

        /// <summary>
        /// 停止输入操作
        /// </summary>
        private void StopInputOperation()
        {
            // Disables every CwPointer on the brush object, so touches produce no strokes during
            // guidance or before the panel decides.
            var ps = m_PaintSphere.transform.GetComponents<CwPointer>();
            if (ps != null)
            {
                foreach (var p in ps)
                {
                    p.enabled = false;
                }
            }
        }
        
        /// <summary>
        /// 恢复输入操作
        /// </summary>
        private void ResumeInputOperation()
        {
            // Re-enables all brush pointers. It is the only path back from StopInputOperation,
            // used by InitPanel and GuideListener.
            var ps = m_PaintSphere.transform.GetComponents<CwPointer>();
            if (ps != null)
            {
                foreach (var p in ps)
                {
                    p.enabled = true;
                }
            }
        }

        /// <summary>
        /// 设置事件
        /// </summary>
        private void InitEvent()
        {
            // Each washing event is routed to one handler here. InitEvent runs from EnterGame only
            // after the panel exists, so handlers can assume a panel.
            Subscribe<EventWashingGestureFollowPositionData>(SetGestureFollowPosition);
            Subscribe<EventWashingConclusionData>(StartConclusion);
            Subscribe<EventWashingStepOverData>(StepOver);
            Subscribe<EventWashingCleanerFollowPositionData>(SetCleanerFollowPosition);
            Subscribe<EventWashingCameraMoveData>(EventCameraForwardListener);
            Subscribe<EventWashingCameraStopData>(EventWashingCameraStopListener);
            Subscribe<EventWashingMonitoringFoamProgressData>(EventMonitoringFoamProgressListener);
            Subscribe<EventWashingAllGameOverData>(AllGameOver);
            Subscribe<EventWashingTokenUpdateData>(UpdateBatteryInfo);
            
            // 引导面板监听
            GContext.OnEvent<AddIndexEvent>().Subscribe(GuideListener).AddTo(disposables);
        }

        /// <summary>
        /// 监听新手引导事件
        /// </summary>
        /// <param name="addIndexEvent">新手引导信息</param>
        private void GuideListener(AddIndexEvent addIndexEvent)
        {
            // Only guide-completion events act. The panel check covers events that arrive before
            // EnterGame has assigned it.
            if (addIndexEvent.CompleteGuide && panel != null)
            {
                panel.CompleteGuidance();
                m_IsGuiding = false;
                ResumeInputOperation();
            }
        }
        
        /// <summary>
        /// 更新充电电量
        /// </summary>
        /// <param name="data">更新充电电量消息</param>
        private void UpdateBatteryInfo(EventWashingTokenUpdateData data)
        {
            // Battery refreshes are suppressed after StepOver and allowed again by EnterGame.
            if (panel != null && m_IsUpdateBatteryInfo)
            {
                panel.SetBatteryInfo();
            }
        }

        /// <summary>
        /// 全部游戏结束
        /// </summary>
        /// <param name="data">全部结束信息</param>
        private void AllGameOver(EventWashingAllGameOverData data)
        {
            // Switches the panel to the all-over view without touching the brush or the data
            // manager.
            if (panel != null)
            {
                panel.ShowForAllGameOver();
            }
        }
        
        /// <summary>
        /// 监听估算值信息
        /// </summary>
        /// <param name="data">估算值信息</param>
        private void EventMonitoringFoamProgressListener(EventWashingMonitoringFoamProgressData data)
        {
            if (m_DataManager != null)
            {
                // Stores the raw painted fraction, not divided by the omitted share.
                m_DataManager.WashingData.Percent = data.progress;
                // The omit share is written on every progress event, so the token maths always
                // divides by the current inspector value.
                m_DataManager.WashingData.OmitPercent = m_OmitPercentage;
            }
        }

        /// <summary>
        /// 监听摄像机移动
        /// </summary>
        /// <param name="data">摄像机移动信息（向前移动还是后移动的信息）</param>
        private void EventCameraForwardListener(EventWashingCameraMoveData data)
        {
            if (m_CameraMoveController != null)
            {
                // Directions other than forward and backward move nothing but still stop painting
                // below.
                if (data.direction == EventWashingCameraMoveDirection.Forward)
                {
                    m_CameraMoveController.ForwardToNextRest();
                }
                else if (data.direction == EventWashingCameraMoveDirection.Backward)
                {
                    m_CameraMoveController.BackwardToNextRest();
                }
                // Painting stops with the operation flag set. EventWashingCameraStopListener
                // resumes it once the camera settles.
                StopPainting();
            }
        }

        /// <summary>
        /// 监听摄像机停止移动
        /// </summary>
        /// <param name="data">摄像机停止移动的消息</param>
        private void EventWashingCameraStopListener(EventWashingCameraStopData data)
        {
            // Called when the camera stops; drawing is re-authorised only if energy remains.
            ResumePainting();
        }
        
        /// <summary>
        /// 设置手势跟随光标位置
        /// </summary>
        /// <param name="data"></param>
        private void SetGestureFollowPosition(EventWashingGestureFollowPositionData data)
        {
            // While the gesture follows, the power indicator is refreshed each event. When
            // following ends, the indicator is hidden only if its cooldown has run out.
            if (data.isFollowing)
            {
                ShowElectricityConsumption();
                panel.SetGestureFollowPosition(data.position);
            }
            else
            {
                HideElectricityConsumption();
            }
        }
        
        /// <summary>
        /// 设置擦拭跟踪位置
        /// </summary>
        /// <param name="data">添加动画位置信息</param>
        private void SetCleanerFollowPosition(EventWashingCleanerFollowPositionData data)
        {
            // Game over is checked first. ConsumeTokens(1) is tried only when HaveEnergy is false,
            // so a token is spent only once the current energy runs out. If that also fails,
            // painting stops with the operation flag cleared.
            if (!IsGameOver() && (HaveEnergy() || ConsumeTokens(1)))
            {
                ResumePainting();
            }
            else
            {
                StopPainting(false);
            }

            if (m_Tool != null)
            {
                // The tool must be a ToolForFollowerAndNormalPosition; any other tool type makes
                // this cast throw.
                var newTool = (ToolForFollowerAndNormalPosition)m_Tool;
                newTool.Follow(data.position, data.normal);
                m_Tool.StartExecuting();
                // Each follow event refills the timer. Update stops the tool once no event arrives
                // for m_ToolPlayingEffectTimeAfterStoppedPainting (0.1 s by default).
                m_Timer = m_ToolPlayingEffectTimeAfterStoppedPainting;

                // 添加飞溅动画
                if (m_SplashPrefab != null && m_Tool.IsAuthorizedAnimation)
                {
                    // Splashes spawn only while the tool animation is authorised, so a stopped or
                    // empty brush makes no splashes.
                    StartCoroutine(CreateSplashClone(data));
                }
            }
        }
        
        /// <summary>
        /// 开始清洗结算
        /// </summary>
        /// <param name="data">开始清洗信息</param>
        protected virtual void StartConclusion(EventWashingConclusionData data)
        {
            if (m_DataManager != null)
            {
                // The over flag is synced to the data manager before the panel begins its
                // conclusion view.
                m_DataManager.WashingData.IsOver = true;
                m_DataManager.SyncData();
            }
            panel.StopCountingFill();
            panel.StartConclusion();
        }
        
        /// <summary>
        /// 关闭游戏
        /// </summary>
        /// <param name="data">单步完成游戏信息</param>
        private void StepOver(EventWashingStepOverData data)
        {
            // Turned off before GameOver so token-update events during the ending no longer
            // refresh the battery display.
            m_IsUpdateBatteryInfo = false;
            GameOver();
            FishingYachtAct.Publish(new EventWashingGameOverData());
        }

        /// <summary>
        /// 更新电池消耗信息
        /// </summary>
        /// <param name="deltaTime">帧间隔时间</param>
        protected void UpdateToken(float deltaTime)
        {
            if (m_DataManager == null || m_DataManager.WashingData == null)
            {
                return;
            }
            // Splits full coverage into StepEnergyConsume steps and keeps the energy at the part
            // of the current step not yet painted. With 4 steps, omit 0.1 and Percent 0.54,
            // percent is 0.6 and percent/step is 2.4. Energy becomes 1 − 0.4 = 0.6, or 0 if it was
            // already below 0.6. This needs positive StepEnergyConsume and an omit share below 1.
            var step = 1f / m_DataManager.WashingData.StepEnergyConsume;
            var totalPaintArea = 1f - m_DataManager.WashingData.OmitPercent;
            var percent = m_DataManager.WashingData.Percent / totalPaintArea;
            if (percent > 1f)
            {
                percent = 1f;
            }
            // On an exact step boundary the fraction is 0, so the remaining energy is a full 1.
            // For example, percent 0.5 with 4 steps gives 1.
            var remainsEnergy = 1f - math.frac(percent / step);
            // Energy below the remaining share drops to zero, so the battery never rises above its
            // current level here.
            if (m_DataManager.WashingData.Energy < remainsEnergy)
            {
                m_DataManager.WashingData.Energy = 0;
            }

            if (m_DataManager.WashingData.Energy > 0)
            {
                m_DataManager.WashingData.Energy = remainsEnergy;
            }

            if (m_DataManager.WashingData.Energy < 0f)
            {
                m_DataManager.WashingData.Energy = 0f;
            }
        }

        /// <summary>
        /// 是否更新结束
        /// </summary>
        /// <returns>是否更新结束</returns>
        protected bool IsUpdateTokenOver()
        {
            if (m_DataManager == null || m_DataManager.WashingData == null)
            {
                return true;
            }
            var step = 1f / m_DataManager.WashingData.StepEnergyConsume;
            var totalPaintArea = 1f - m_DataManager.WashingData.OmitPercent;
            var percent = m_DataManager.WashingData.Percent / totalPaintArea;
            if (percent > 1f)
            {
                percent = 1f;
            }
            // Gives the step now in progress, counting from 1. With 4 steps, percent 0.6 gives
            // floor(2.4) + 1 = 3. Full coverage gives 5, which exceeds the step count and marks
            // the game over.
            var currConsumeToken = (int)math.floor(percent / step) + 1;
            if (currConsumeToken > m_DataManager.WashingData.StepEnergyConsume)
            {
                m_DataManager.WashingData.IsOver = true;
            }

            // Returns true while the current step number is ahead of the tokens consumed so far;
            // missing data also returns true.
            if (currConsumeToken > m_DataManager.WashingData.ConsumedToken)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 获取游戏结束后批量消费电池操作集
        /// 基类：全量消耗电池
        /// 子类：分次消耗（喷涂，清洗）
        /// </summary>
        /// <returns>游戏结束后批量消费电池操作集</returns>
        protected override UpdateOperationSet GetUpdateOperationSet()
        {
            if (m_DataManager == null)
            {
                return null;
            }
            // Bundles the three per-step delegates. With no data manager, null is returned and no
            // stepwise consumption is set up.
            return new UpdateOperationSet
            {
                Update = UpdateToken,
                IsUpdateOver = IsUpdateTokenOver,
                Callback = ConsumeTokens
            };
        }

        /// <summary>
        /// 同步游戏数据
        /// </summary>
        private void SyncGameData()
        {
            // A save texture can be built only when data, texture and brush all exist.
            if (m_DataManager == null || m_DataManager.WashingData == null)
            {
                return;
            }
            if (m_PaintTexture == null)
            {
                return;
            }
            if (m_PaintSphere == null)
            {
                return;
            }
            
            // Only textures that save and load automatically take part, since only they read the
            // synthesised save by name.
            if (m_PaintTexture.SaveLoad == CwPaintableTexture.SaveLoadType.Automatic)
            {
                if (!string.IsNullOrEmpty(m_PaintTexture.SaveName))
                {
                    // The save name is recorded under this game's name whenever it is set, even
                    // when progress is zero.
                    m_DataManager.WashingData.AddLocalDataKey(m_GameName, m_PaintTexture.SaveName);
                    if (m_DataManager.WashingData.Percent > 0)
                    {
                        // A texture is synthesised only when progress is positive and no save
                        // exists yet, so a real painted save is never overwritten.
                        if (!CwCommon.SaveExists(m_PaintTexture.SaveName))
                        {
                            // The number of pixels to mark is width × height × raw Percent,
                            // truncated. For 256×256 at Percent 0.25 this is 16384.
                            var m_PercentCount = (int)(m_PaintTexture.Width * m_PaintTexture.Height * m_DataManager.WashingData.Percent);
                            var m_Index = 0;
                            var texture2D = new Texture2D(m_PaintTexture.Width, m_PaintTexture.Height, TextureFormat.ARGB32, false, false);
                            // The x loop is outer, so whole columns fill first. In the 256×256
                            // example, the first 64 columns take the painter colour and the rest
                            // take the texture colour.
                            for (var x = 0; x < texture2D.width; x++)
                            {
                                for (var y = 0; y < texture2D.height; y++)
                                {
                                    if (m_Index < m_PercentCount)
                                    {
                                        texture2D.SetPixel(x, y, m_PainterColor);
                                    }
                                    else
                                    {
                                        texture2D.SetPixel(x, y, m_PaintTexture.Color);
                                    }
                                    m_Index++;
                                }
                            }

                            texture2D.Apply();
                            var data = texture2D.EncodeToPNG();
                            CwHelper.Destroy(texture2D);
                            CwCommon.SaveBytes(m_PaintTexture.SaveName, data, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 设置电力充沛
        /// </summary>
        protected override void SetEnergyEnough()
        {
            base.SetEnergyEnough();
            if (panel != null)
            {
                panel.SetEnergyEnough();
            }
        }

        /// <summary>
        /// 设置电力短缺
        /// </summary>
        protected override void SetEnergyShortage()
        {
            base.SetEnergyShortage();
            if (panel != null)
            {
                panel.SetEnergyShortage();
            }
        }

        /// <inheritdoc />
        public override async void EnterGame()
        {
            // Base setup runs first, so its state is in place before the brush and panel are
            // prepared.
            base.EnterGame();
            
            // 只有当第一次进入（或者重置清洗进度）的时候，才需要刷新电池的信息
            m_IsUpdateBatteryInfo = true;
            
            // 初始化面板
            BrushChannelCounterFill.OmitPercentage = m_OmitPercentage;
            
            // 初始化笔刷
            StopPainting(false);
            
            // If the panel fails to show, the method returns with the brush stopped, no events
            // subscribed and AfterEnterGame not called.
            var wUi = await UIManager.Instance.ShowUI(UITypes.EventWashingPanel);
            if (wUi == null)
            {
                return;
            }
            
            // The panel must be assigned here because InitPanel and every event handler
            // dereference it.
            panel = wUi.transform.GetComponent<EventWashingPanel>();
            
            InitPanel();
            
            // 设置事件监听
            InitEvent();

            // Runs only after the panel is set up and events are wired.
            AfterEnterGame();
        }

        /// <inheritdoc />
        protected override void ResumeGame()
        {
            // Base resume runs first, then drawing is re-authorised subject to energy.
            base.ResumeGame();
            
            // 恢复笔刷
            ResumePainting();
        }

        /// <inheritdoc />
        protected override void PauseGame()
        {
            // Pausing stops the brush with the operation flag cleared, so the panel receives no
            // continuous-operation calls while paused.
            base.PauseGame();
           
            // 停止笔刷
            StopPainting(false);
        }
        
        /// <summary>
        /// 初始化游戏
        /// </summary>
        public override void Fresh(EventWashingDataManager dataManager)
        {
            base.Fresh(dataManager);

            // Guidance is assumed until InitPanel asks the panel, so input stays disabled between
            // Fresh and EnterGame.
            m_IsGuiding = true;
            StopInputOperation();

            if (dataManager != null)
            {
                var washData = dataManager.WashingData;
            }
        }

        /// <inheritdoc />
        public override void SyncData()
        {
            // The save texture and its local data key are prepared before the base sync runs.
            SyncGameData();
            base.SyncData();
        }

        /// <inheritdoc />
        protected override void OnEnable()
        {
            base.OnEnable();
            
            // Creates the splash pool as soon as the component is enabled instead of on the first
            // splash.
            GetObjectPoolService();
        }

        /// <inheritdoc />
        protected override void OnDisable()
        {
            base.OnDisable();
            
            // Pairs with OnEnable, so each enable and disable cycle creates and destroys the
            // splash pool once.
            DestroyObjectPool();
        }
        
        /// <inheritdoc />
        protected override void Update()
        {
            base.Update();
            
            // Counts down from the last follow event; at zero the tool stops every frame until a
            // new event refills the timer.
            m_Timer -= Time.deltaTime;
            if (m_Timer <= 0)
            {
                m_Timer = 0f;
                if (m_Tool != null)
                {
                    m_Tool.StopExecuting();
                }
            }
            
            // 持续操作
            if (m_IsDetectedAsInOperation && panel != null)
            {
                // Runs every frame while the operation flag set by StopPainting(true) stays on.
                panel.ContinuousOperation();
            }
            
            // 设置电量显示消耗属性
            m_PowerConsumptionCD -= Time.deltaTime;
            // The cooldown is clamped at zero so the next ShowElectricityConsumption starts from a
            // known value.
            if (m_PowerConsumptionCD <= 0)
            {
                m_PowerConsumptionCD = 0f;
            }
            
        }

        /// <inheritdoc />
        public override void GameOver()
        {
            // Base game-over handling runs before the panel and brush are reset.
            base.GameOver();
            
            // 重制画布进度条
            if (panel != null)
            {
                // Fill counting stops before the brush and counters are reset.
                panel.StopCountingFill();
            }

            // Uses the default flag, so the panel keeps getting continuous-operation calls after
            // game over until painting resumes.
            StopPainting();
            
            if (panel != null)
            {
                // Brush counter fill is reset after painting has stopped, so no new strokes are
                // counted into the reset state.
                panel.ResetBrushChannelCounterFillAndInverse(true, false);
            }
        }

        /// <summary>
        /// 电量显示持续消耗时间
        /// </summary>
        private float m_PowerConsumptionTime = 0.4f;
        
        /// <summary>
        /// 检测为操作状态
        /// </summary>
        private bool m_IsDetectedAsInOperation = false;
        
        /// <summary>
        /// 颜色
        /// </summary>
        protected Color m_PainterColor = Color.white;
    }
}
