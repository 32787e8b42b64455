/*
 * Runs a washing mini-game in which the player drags over cleaning areas with a vacuum tool to
 * remove trash objects. Each frame, Update casts a ray from the offset touch point. If it hits a
 * cleaning area and energy or a token is available, the tool moves to that point and starts
 * working. Trash objects report when they are cleared through a callback set in ResetAndInitData;
 * their state is kept in the data manager's StepItems list, one entry per trash, and saved through
 * SyncData. Progress is the share of trashes that are cleared. The first time it reaches 0.999,
 * the data is marked over and a conclusion event is published once. The expected order is
 * InitGame, ResetAndInitData, then EnterGame, which loads the panel asynchronously before hooking
 * up events.
 */
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using Random = UnityEngine.Random;
using GameCore;
using UnityEngine.Events;
using cfg;

namespace game
{
    /// <summary>
    /// 吸尘器清洁Game
    /// </summary>
    public class WashingGameVacuumCleaner : WashingGameBase
    {
        #region 序列化数据

        // 清洁区域
        [Tooltip("清洁区域")]
        [SerializeField]
        List<StuffCleaningArea> m_CleaningAreas = new List<StuffCleaningArea>();

        // 垃圾
        [Tooltip("垃圾")]
        [SerializeField]
        List<StuffTrash> m_Trashes = new List<StuffTrash>();

        // 屏幕点坐标偏移
        [Tooltip("屏幕点坐标偏移")]
        [SerializeField]
        Vector2 m_Offset = Vector2.zero;

        /// <summary>
        /// Passed to each trash in ResetAndInitData as its disappear time.
        /// </summary>
        [Tooltip("垃圾消失时间")]
        [SerializeField]
        float m_TrashDisappearTime = 0.1f;

        [Tooltip("垃圾消失距离")]
        [SerializeField]
        float m_TrashDisappearDistance = 0.1f;

        #endregion

        /// <summary>
        /// Null until EnterGame finishes awaiting the UI, which is why most panel calls check it
        /// first.
        /// </summary>
        EventWashingPanel panel;

        /// <summary>
        /// Keeps the conclusion from being published more than once per clean. UpdatePanelProgress
        /// and Fresh clear it again.
        /// </summary>
        bool m_HasPublishConclusion = false;

        // 页面初始化
        void InitPanel()
        {
            // When every game is already over, the panel only offers closing. Otherwise it shows
            // the cleaning view, and input stays blocked while InitGuidance reports that a guide
            // is running.
            panel.SetDataManager(m_DataManager);
            if (m_DataManager.WashingData.IsAllGameOver)
            {
                panel.ShowForAllGameOver();
                panel.SetBtnCloseClickListener(OnBtnCloseClickListener);
            }
            else
            {
                panel.ShowForCleaning();
                panel.SetBtnPreviewClickListener(null);
                panel.SetBtnCloseClickListener(OnBtnCloseClickListener);
                m_IsGuiding = panel.InitGuidance();
            }
        }

        // 设置电量消耗不可见
        void HideElectricityConsumption()
        {
            if (panel == null)
            {
                return;
            }
            panel.SetElectricityConsumptionVisible(false);
        }

        // 设置电量消耗可见
        void ShowElectricityConsumption()
        {
            // Called only through SetGestureFollowPosition, after that method has checked panel
            // for null.
            panel.SetElectricityConsumptionVisible(true);
        }

        // 设置手势和电量显示
        void SetGestureFollowPosition(Vector2 position, float time = 0.1f)
        {
            if (panel == null)
            {
                return;
            }

            ShowElectricityConsumption();
            panel.SetGestureFollowPosition(position);
        }

        void OnBtnCloseClickListener()
        {
            // Closing the panel unloads this act and moves to FishingAct.
            GContext.Publish(new UnloadActToNextAct("FishingAct"));
        }

        // 刷新页面进度
        void UpdatePanelProgress()
        {
            if (panel == null)
                return;

            // Reading CleaningProgress also rewrites StepItems from the live trash states.
            float progress = CleaningProgress;
            panel.UpdateSingleProgress(progress);
            if (m_DataManager != null)
                m_DataManager.WashingData.Percent = progress;

            // If progress falls back under the threshold, the flag is cleared, so a later
            // completion publishes the conclusion again.
            if (progress < 0.999f)
            {
                m_HasPublishConclusion = false;
            }
            else if (!m_HasPublishConclusion)
            {
                if (m_DataManager != null)
                {
                    m_DataManager.WashingData.Percent = 1f;
                    m_DataManager.WashingData.IsOver = true;
                    m_DataManager.SyncData();
                }
                FishingYachtAct.Publish(new EventWashingConclusionData());
                m_HasPublishConclusion = true;
            }
        }

        // 进度值
        public float CleaningProgress
        {
            get
            {
                // Counts trashes whose IsOver is true, and writes 1 or 0 into StepItems for each
                // one, so StepItems must hold at least as many entries as there are trashes. For
                // example, 3 cleared trashes out of 4 gives 0.75.
                int count = m_Trashes.Count;

                int over = 0;
                EventWashingData washingData = null;
                if (m_DataManager != null) washingData = m_DataManager.WashingData;
                for (int i = 0; i < count; i++)
                {
                    if (m_Trashes[i].IsOver())
                    {
                        ++over;
                        if (washingData != null) washingData.StepItems[i] = 1f;
                    }
                    else
                    {
                        if (washingData != null) washingData.StepItems[i] = 0f;
                    }
                }

                return over / (float)count;
            }
        }

        // 设置/恢复游戏暂停
        void StopAllTrashesAction()
        {
            int n = m_Trashes.Count;
            for (int i = 0; i < n; i++)
            {
                m_Trashes[i].StopAction();
            }
        }

        void ResumeAllTrashesAction()
        {
            int n = m_Trashes.Count;
            for (int i = 0; i < n; i++)
            {
                // Passes null as the argument when each trash resumes.
                m_Trashes[i].StartAction(null);
            }
        }

        // 游戏数据初始化
        public override void ResetAndInitData(
            Cinemachine.CinemachineVirtualCamera virtualCamera,
            CameraFollowPathMoveController cameraFollowPathMoveController, OperatingToolsBase tool)
        {
            // When the tool is present, every trash is linked to it as a
            // ToolForFollowerAndNormalPosition, along with its RangeCoverage, the disappear time
            // and the completion callback.
            base.ResetAndInitData(virtualCamera, cameraFollowPathMoveController, tool);

            // 吸尘器工具可能是在 GameCore 提供的工具点中动态添加的，此处为碎屑设置工具
            if (tool != null)
            {
                int n = m_Trashes.Count;
                for (int i = 0; i < n; i++)
                {
                    var trashes = m_Trashes[i];
                    trashes.SetCleaner(tool as ToolForFollowerAndNormalPosition, ((tool as ToolForFollowerAndNormalPosition)).RangeCoverage, m_TrashDisappearTime, OnTrashItemCompleteAction);
                }
            }
        }

        // 垃圾清洗完成事件
        void OnTrashItemCompleteAction(StuffTrash stuffTrash)
        {
            // Finds the trash by reference, marks its step as 1 and saves at once, so a cleared
            // trash stays cleared even if the game is left before progress is next checked.
            if (m_DataManager == null)
                return;

            EventWashingData washingData = m_DataManager.WashingData;
            int n = m_Trashes.Count;
            for (int i = 0; i < n; i++)
            {
                if (m_Trashes[i] == stuffTrash)
                {
                    washingData.StepItems[i] = 1f;
                    break;
                }
            }

            // 数据同步
            m_DataManager.SyncData();
        }

        /// <summary>
        /// Turns screen dpi into a factor relative to 200 dpi. A dpi of 0 or less counts as 200,
        /// giving 1. At 400 dpi the factor is 0.5, so an offset of (0, 100) moves the touch point
        /// by (0, 50) pixels.
        /// </summary>
        public static float ScaleFactor
        {
            get
            {
                float dpi = Screen.dpi;
                if (dpi <= 0)
                {
                    dpi = 200;
                }
                return 200 / dpi;
            }
        }

        // 检查游戏结束
        protected void CheckIsOver()
        {
            // Same threshold as UpdatePanelProgress, but this runs once after EnterGame and never
            // clears the flag.
            float progress = CleaningProgress;
            panel.UpdateSingleProgress(progress);
            if (m_DataManager != null)
                m_DataManager.WashingData.Percent = progress;

            if (progress >= 0.999f && !m_HasPublishConclusion)
            {
                if (m_DataManager != null)
                {
                    m_DataManager.WashingData.Percent = 1f;
                    m_DataManager.WashingData.IsOver = true;
                    m_DataManager.SyncData();
                }
                FishingYachtAct.Publish(new EventWashingConclusionData());
                m_HasPublishConclusion = true;
            }
        }

        // 注册事件
        void InitEvent()
        {
            // Conclusion, step-over, all-over and token events come through this.Subscribe. Guide
            // progress comes from GContext and is tied to disposables.
            this.Subscribe<EventWashingConclusionData>(StartConclusion);
            this.Subscribe<EventWashingStepOverData>(StepOver);
            this.Subscribe<EventWashingAllGameOverData>(AllGameOver);
            this.Subscribe<EventWashingTokenUpdateData>(UpdateBatteryInfo);
            GContext.OnEvent<AddIndexEvent>()
                .Subscribe(GuideListener)
                .AddTo(disposables);
        }

        // 监听新手引导
        void GuideListener(AddIndexEvent addIndexEvent)
        {
            // Finishing the guide closes the guidance on the panel and lets Update accept touch
            // input again.
            if (addIndexEvent.CompleteGuide && panel != null)
            {
                panel.CompleteGuidance();
                m_IsGuiding = false;
            }
        }

        #region 事件

        // 更新剩余体力
        bool m_IsUpdateBatteryInfo = true;
        void UpdateBatteryInfo(EventWashingTokenUpdateData data)
        {
            if (panel != null && m_IsUpdateBatteryInfo)
                panel.SetBatteryInfo();
        }

        protected virtual void StartConclusion(EventWashingConclusionData data)
        {
            panel.StartConclusion();
        }

        // 单棵船清理完成
        void StepOver(EventWashingStepOverData data)
        {
            // Battery display updates stop once this boat is finished, and stay off until
            // EnterGame turns them on again.
            m_IsUpdateBatteryInfo = false;
            GameOver();

            // GameOver runs first and hides all areas and trashes; then game over is announced.
            FishingYachtAct.Publish(new EventWashingGameOverData());
        }

        void AllGameOver(EventWashingAllGameOverData data)
        {
            if (panel != null)
                panel.ShowForAllGameOver();
        }
        
        #endregion

        // 数据同步
        void SyncGameData()
        {
            if (m_DataManager == null)
                return;

            EventWashingData washingData = m_DataManager.WashingData;

            // Set when StepItems has to be extended, so the changed list is saved at the end.
            bool forceSync = false;
            int n = m_Trashes.Count;
            // Empty steps, zero percent and not over together mean the saved record was never
            // filled in, so one step of 0 is made per trash and every trash is shown.
            if (washingData.StepItems.Count == 0 && washingData.Percent == 0 && !washingData.IsOver)
            {
                for (int i = 0; i < n; i++)
                {
                    washingData.StepItems.Add(0);
                    m_Trashes[i].gameObject.SetActive(true);
                }
                forceSync = true; // 数据是存在的，但是其内部数据是无效的，需要进行数据初始化并强制同步
            }
            else
            {
                for (int i = 0; i < n; i++)
                {
                    // The loop runs in index order, so a step list shorter than the trash list is
                    // extended one entry at a time.
                    if (washingData.StepItems.Count == i) // 新增步骤数据
                    {
                        washingData.StepItems.Add(0);
                        m_Trashes[i].gameObject.SetActive(true);
                        forceSync = true;
                    }
                    else if (washingData.StepItems[i] >= 1)
                    {
                        // A step of 1 or more means the trash was already cleared: it is set to
                        // Ending and hidden. Any lower value resets it to Invalid and shows it.
                        m_Trashes[i].SetStatus(EventWashingActionStatus.Ending);
                        m_Trashes[i].gameObject.SetActive(false);
                    }
                    else
                    {
                        m_Trashes[i].SetStatus(EventWashingActionStatus.Invalid);
                        m_Trashes[i].gameObject.SetActive(true);
                    }
                }
            }
            if (forceSync)
                m_DataManager.SyncData();
        }


        #region 电量消耗
        protected override void SetEnergyEnough()
        {
            base.SetEnergyEnough();
            if (panel != null)
                panel.SetEnergyEnough();
        }

        protected override void SetEnergyShortage()
        {
            base.SetEnergyShortage();
            if (panel != null)
                panel.SetEnergyShortage();
        }
        #endregion


        // 游戏初始化
        public override void InitGame(string name)
        {
            base.InitGame(name);

            m_GameType = EventWashingOperation.Cleaning;
            // Input stays blocked from here until InitPanel finds out whether guidance is really
            // running.
            m_IsGuiding = true;
        }

        // 进入游戏
        public override async void EnterGame()
        {
            base.EnterGame();

            m_IsUpdateBatteryInfo = true;

            // Async: Update can run before this returns, and while panel is still null its checks
            // make the panel calls do nothing.
            GameObject panel = await UIManager.Instance.ShowUI(UITypes.EventWashingPanel);
            this.panel = panel.transform.GetComponent<EventWashingPanel>();
            InitPanel();
            InitEvent();
            AfterEnterGame();

            CheckIsOver();
        }

        // 帧更新
        protected override void Update()
        {
            base.Update();

            // 未获得洗船工具，不更新
            if (m_Tool == null) 
                return;

            // With no cleaning areas assigned, nothing updates, including progress.
            int n = m_CleaningAreas.Count;
            if (n < 1)
                return;

            UpdatePanelProgress();

            // 处于新手引导的操作中
            if (m_IsGuiding)
                return;

            bool pressed = false;
            Vector2 mouseScreenPosition = Vector2.zero; // 用于 SetGestureFollowPosition
            // True on the first frame of a press and on every frame the button is held.
            if (Input.GetMouseButtonDown(0) || Input.GetMouseButton(0))
            {
                // 设置上下偏移，更符合实际需求
                mouseScreenPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y) + m_Offset * ScaleFactor;

                RaycastHit hit;
                // 发射射线判断是否命中
                if (Physics.Raycast(Camera.main.ScreenPointToRay(mouseScreenPosition), out hit))
                {
                    // 判断射线命中对象
                    for (int i = 0; i < n; ++i)
                    {
                        // The hit only counts while the game is not over.
                        if (hit.transform == m_CleaningAreas[i].transform && !IsGameOver())
                        {
                            // 消耗体力
                            if (HaveEnergy() || ConsumeTokens(1))
                            {
                                Vector3 n2 = hit.normal;
                                Vector3 p = hit.point;
                                (m_Tool as ToolForFollowerAndNormalPosition).Follow(p, n2);
                                pressed = true;
                            }
                        }
                    }
                }
            }

            // 执行清洁检测并设置效果
            if (pressed)
            {
                // 刷新手势位置和电量消耗
                SetGestureFollowPosition(mouseScreenPosition);

                // Runs every frame: the tool works only on frames with a valid hit, and stops on
                // any other frame.
                m_Tool.StartExecuting();
            }
            else
            {
                // 设置电量消耗不可见
                HideElectricityConsumption();

                m_Tool.StopExecuting();
            }
        }

        protected override void PauseGame()
        {
            base.PauseGame();

            StopAllTrashesAction();
        }

        protected override void ResumeGame()
        {
            base.ResumeGame();

            ResumeAllTrashesAction();
        }

        public override void Fresh(EventWashingDataManager dataManager)
        {
            base.Fresh(dataManager);

            int n = m_CleaningAreas.Count;
            for (int i = 0; i < n; i++)
            {
                // Turns the cleaning areas back on after GameOver hid them, and lets the
                // conclusion be published again. Trash visibility is restored by SyncGameData, not
                // here.
                m_CleaningAreas[i].gameObject.SetActive(true);
            }
            m_HasPublishConclusion = false;
        }

        public override void GameOver()
        {
            base.GameOver();

            int n = m_CleaningAreas.Count;
            for (int i = 0; i < n; i++)
            {
                m_CleaningAreas[i].gameObject.SetActive(false);
            }

            n = m_Trashes.Count;
            for (int i = 0; i < n; i++)
            {
                m_Trashes[i].gameObject.SetActive(false);
            }
        }

        public override void SyncData()
        {
            // Trash states and StepItems are brought in line before the base class syncs.
            SyncGameData();
            base.SyncData();
        }
    }
}
