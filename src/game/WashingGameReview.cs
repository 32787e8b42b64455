/*
 * Shows the final review step: the panel opens in ship-over mode if the data manager reports
 * another event step, or in all-game-over mode otherwise. The close button then either publishes
 * RewardPanelClose to move on or unloads to FishingAct. ResetAndInitData binds the virtual camera
 * and the path controller, EnterGame turns the controller on, and GameOver stops a looped path
 * from moving.
 */
using System;
using UnityEngine;
using cfg;
using asap.core;
using Cinemachine;
using UnityEngine.Events;
using GameCore;

namespace game
{
    /// <summary>
    /// 对应代码中的“检阅”
    /// </summary>
    public class WashingGameReview : WashingGameBase
    {
        /// <summary>
        /// Stays null until the await in EnterGame finishes, so Update checks it.
        /// </summary>
        private EventWashingPanel panel;

        /// <summary>
        /// 饰演面板
        /// </summary>
        private void InitPanel()
        {
            panel.SetDataManager(m_DataManager);
            if (m_DataManager.HaveNextEventStep())
            {
                panel.ShowForShipOver();
            }
            else
            {
                // This flag is saved in WashingData, and WashingGameRemove.InitPanel reads it to
                // show the all-game-over view.
                m_DataManager.WashingData.IsAllGameOver = true;
                panel.ShowForAllGameOver();
            }

            panel.SetBtnPreviewClickListener(null);

            m_DataManager.HaveNextEventStep();

            var sholdGoToNextStep = false;
            if(m_DataManager != null && m_DataManager.WashingData != null)
            {
                sholdGoToNextStep = m_DataManager.HaveNextEventStep();
            }

            // With another step ahead, closing moves on to that step; without one, it leaves for
            // FishingAct.
            panel.SetBtnCloseClickListener(sholdGoToNextStep ? GoToNextStep : OnBtnCloseClickListener);

            panel.ResetBrushChannelCounterFillAndInverse(false, false);
            // The panel's guidance result sets the guiding flag.
            m_IsGuiding = panel.InitGuidance();
        }

        private void GoToNextStep()
        {
            GContext.Publish(new RewardPanelClose());
        }

        /// <summary>
        /// 按下关闭按钮的回调
        /// </summary>
        private void OnBtnCloseClickListener()
        {
            GContext.Publish(new UnloadActToNextAct("FishingAct", null, 0.5f));
        }

        public override void InitGame(string name)
        {
            base.InitGame(name);
            // Set after base.InitGame so this type overrides whatever the base assigns.
            m_GameType = EventWashingOperation.Review;
        }

        /// <summary>
        /// 进入游戏
        /// </summary>
        public override async void EnterGame()
        {
            base.EnterGame();

            var ui = await UIManager.Instance.ShowUI(UITypes.EventWashingPanel);
            panel = ui.transform.GetComponent<EventWashingPanel>();
            InitPanel();

            // The controller exists only if ResetAndInitData received one along with a path and
            // rest indexes.
            if (m_CameraMoveController != null)
            {
                m_CameraMoveController.enabled = true;
            }

            AfterEnterGame();
        }

        public override void ResetAndInitData(CinemachineVirtualCamera virtualCamera, CameraFollowPathMoveController cameraFollowPathMoveController, OperatingToolsBase tool)
        {
            if (virtualCamera != null)
            {
                m_VirtualCamera = virtualCamera;
                if (m_CameraFocusedTransform != null)
                {
                    m_VirtualCamera.LookAt = m_CameraFocusedTransform;
                }
            }

            // The controller is taken only when the path, the rest index list and the controller
            // are all present; otherwise the previous controller stays.
            if (cameraFollowPathMoveController != null && m_CameraPath != null && m_RestIndexList != null)
            {
                m_CameraMoveController = cameraFollowPathMoveController;
                m_CameraMoveController.ResetAndInit(m_CameraPath, m_RestIndexList, m_MagneticDistance);
                if (m_CameraMoveController.Path.Looped)
                {
                    // A looped path keeps the camera moving continuously until GameOver turns it
                    // off.
                    m_CameraMoveController.IsAlwaysMoving = true;
                }
                m_CameraMoveController.Speed = m_CameraSpeed;
            }
        }

        public override void GameOver()
        {
            // ResetAndInitData may not have set a controller; skip the camera step when none exists.
            if (m_CameraMoveController != null && m_CameraMoveController.Path.Looped)
            {
                m_CameraMoveController.IsAlwaysMoving = false;
            }
            base.GameOver();
        }

        protected override void Update()
        {
            base.Update();
            if (panel != null)
            {
                // The panel is ticked every frame once it has loaded.
                panel.ContinuousOperation();
            }
        }
    }
}
