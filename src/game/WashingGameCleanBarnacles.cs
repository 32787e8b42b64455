/*
 * Barnacle-cleaning variant of the remove minigame. A finished item is hidden after the base
 * handling, and camera setup adds a move to a configured path index.
 */
using UnityEngine;

namespace game
{
    public class WashingGameCleanBarnacles : WashingGameRemove
    {
        [Tooltip("摄像机移动路径停止位置索引")]
        [SerializeField]
        private int m_PathStopIndex = 1;

        /// <summary>
        /// Runs the base handling first, then returns the tool to its display spot, stops the item
        /// and hides it.
        /// </summary>
        protected override void OperatedItemExecuteOverAction(LongPressStuffBase stuffBase)
        {
            base.OperatedItemExecuteOverAction(stuffBase);
            m_Tool.MoveToExhibition();
            m_CurOperatedItem.StopAction();
            m_CurOperatedItem.gameObject.SetActive(false);
        }
        
        /// <summary>
        /// Repeats the base setup without calling it and without error logs. After jumping to rest
        /// 0, it calls GoToPositionIndex with m_PathStopIndex (1 by default). A missing argument
        /// just leaves that part unset.
        /// </summary>
        public override void ResetAndInitData(Cinemachine.CinemachineVirtualCamera virtualCamera, CameraFollowPathMoveController cameraFollowPathMoveController, OperatingToolsBase tool)
        {
            if (virtualCamera != null)
            {
                m_VirtualCamera = virtualCamera;
                if (m_CameraFocusedTransform != null)
                {
                    m_VirtualCamera.LookAt = m_CameraFocusedTransform;
                }
            }

            if (cameraFollowPathMoveController != null && m_CameraPath != null && m_RestIndexList != null)
            {
                m_CameraMoveController = cameraFollowPathMoveController;
                m_CameraMoveController.ResetAndInit(m_CameraPath, m_RestIndexList, m_MagneticDistance);
                m_CameraMoveController.JumpToRestIndex(0);
                m_CameraMoveController.enabled = true;
                m_CameraMoveController.Speed = m_CameraSpeed;
                m_CameraMoveController.GoToPositionIndex(m_PathStopIndex);
            }

            if (tool != null)
            {
                m_Tool = tool;
                m_Tool.gameObject.SetActive(true);
                m_Tool.JumpToExhibition();
                m_Tool.StopExecuting();
            }
        }

        public override void InitGame(string name)
        {
            base.InitGame(name);
            // Set after base.InitGame, which resets the type to None.
            m_GameType = cfg.EventWashingOperation.Barnacle;
            m_Status = EventWashingActionStatus.Invalid;
        }
    }
}
