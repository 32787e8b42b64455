/*
 * Base MonoBehaviour for the washing minigames, wiring a shared camera path controller, an
 * operating tool and an EventWashingDataManager, and running the token countdown that meters play.
 * The expected order is InitGame (name and type), then ResetAndInitData (camera and tool), then
 * Fresh (data, sync and countdown restart). Countdowns are UpdateOperationSet entries ticked in
 * LateUpdate. When one ends it calls ConsumeTokens(1). On success that queues a fresh entry; on
 * failure it zeroes energy and pauses. So play keeps paying one token per cycle until tokens run
 * out or the game ends.
 */
using System;
using System.Collections.Generic;
using cfg;
using Cinemachine;
using UniRx;
using UnityEngine;
using UnityEngine.Events;

namespace game
{
    // 清洗小游戏的基类
    public class WashingGameBase : MonoBehaviour
    {
        [Tooltip("游戏ID")] public int m_GameID;
        [Tooltip("摄像机跟随路径")] public CinemachinePath m_CameraPath;
        [Tooltip("摄像机移动速度")] public float m_CameraSpeed = 4;
        [Tooltip("路径停歇点索引,循环执行。eg:5个点，执行到最后一个位置会从移动到初始位置开始。")] public List<int> m_RestIndexList = new List<int>();
        [Tooltip("磁性距离，距离目标点一定距离，即认为到达目标点。")] public float m_MagneticDistance = 0.01f;
        [Tooltip("摄像机聚焦的位置(Transform)。")] [SerializeField] protected Transform m_CameraFocusedTransform;

        protected CameraFollowPathMoveController m_CameraMoveController;
        protected EventWashingOperation m_GameType;
        protected string m_GameName;
        protected CinemachineVirtualCamera m_VirtualCamera;
        protected EventWashingDataManager m_DataManager;
        protected EventWashingActionStatus m_Status;
        protected List<UpdateOperationSet> m_UpdateOperationSets = new List<UpdateOperationSet>();
        /// <summary>
        /// Together with m_ShowingTokenNotEnoughCD, this flag throttles the not-enough-tokens
        /// toast. Update clears it once the cooldown runs out.
        /// </summary>
        private bool m_IsShowingTokenNotEnough = false;
        private float m_ShowingTokenNotEnoughCD;
        protected OperatingToolsBase m_Tool;
        protected bool m_IsGuiding = false; // 是否正在引导中
        
        protected UniRx.CompositeDisposable disposables = new UniRx.CompositeDisposable();   // 事件订阅管理

        /// <summary>
        /// These camera helpers return 0 or do nothing while no controller is set. That stays the
        /// case until ResetAndInitData receives a controller, a path and a rest list.
        /// </summary>
        protected int GetCameraPathRestCount() {
            if (m_CameraMoveController == null)
            {
                return 0;
            }

            return m_CameraMoveController.RestCount;
        }
        
        protected void JumpCameraToRestIndex(int index)
        {
            if (m_CameraMoveController == null)
            {
                return;
            }
            m_CameraMoveController.JumpToRestIndex(index);
        }

        protected void ForwardCameraToNextRest()
        {
            if (m_CameraMoveController == null)
            {
                return;
            }
            m_CameraMoveController.ForwardToNextRest();
        }
        
        protected void BackwardCameraToNextRest()
        {
            if (m_CameraMoveController == null) {
                return;
            }
            
            m_CameraMoveController.BackwardToNextRest();
        }

        public int GetCameraCurrentMoveIndex() {
            if (m_CameraMoveController == null) {
                return 0;
            }
            return m_CameraMoveController.MoveIndex;
        }
        
        protected void JumpCameraToNextRestForward()
        {
            if (m_CameraMoveController == null)
            {
                return;
            }
            m_CameraMoveController.JumpToNextRestForward();
        }
        
        protected void JumpCameraToNextRestBackward()
        {
            if (m_CameraMoveController == null)
            {
                return;
            }

            m_CameraMoveController.JumpToNextRestBackward();
        }

        public EventWashingOperation GameType
        {
            get { return m_GameType;  }
        }
        
        public int GameID
        {
            get { return m_GameID;  }
        }

        /// <summary>
        /// Each of the three parts is set up on its own. A missing argument or path setting is
        /// logged and skipped, and the other parts are still configured.
        /// </summary>
        public virtual void ResetAndInitData(CinemachineVirtualCamera virtualCamera, CameraFollowPathMoveController cameraFollowPathMoveController, OperatingToolsBase tool)
        {
            if (virtualCamera != null)
            {
                m_VirtualCamera = virtualCamera;
                if (m_CameraFocusedTransform != null)
                {
                    m_VirtualCamera.LookAt = m_CameraFocusedTransform;
                }
            }
            else
            {
                Debug.LogError("--- WashingGameBase ResetAndInitData 找不到虚拟相机，virtualCamera");
            }
            
            if (cameraFollowPathMoveController != null && m_CameraPath != null && m_RestIndexList != null)
            {
                m_CameraMoveController = cameraFollowPathMoveController;
                // The camera is reset to the first rest point before it is enabled, so it starts
                // there rather than wherever the shared controller was left.
                m_CameraMoveController.ResetAndInit(m_CameraPath, m_RestIndexList, m_MagneticDistance);
                m_CameraMoveController.JumpToRestIndex(0);
                m_CameraMoveController.enabled = true;
                m_CameraMoveController.Speed = m_CameraSpeed;
            }
            else
            {
                Debug.LogError("--- WashingGameBase ResetAndInitData 找不到正确的路径配置，PathMoveControlle、CameraPath 或者 RestIndexList");
            }
            
            if (tool != null)
            {
                m_Tool = tool;
                m_Tool.gameObject.SetActive(true);
                m_Tool.JumpToExhibition();
                m_Tool.StopExecuting();
            }else{
                Debug.LogError("--- WashingGameBase ResetAndInitData 找不到工具包");
            }
        }

        protected void ChangeStatus(EventWashingActionStatus status)
        {
            m_Status = status;
        }

        /// <summary>
        /// Asks the data manager without spending anything. On a shortage the toast shows only if
        /// not already flagged, and every call resets the 0.3 s cooldown. So a check repeated each
        /// frame shows one toast, and another can appear only 0.3 s after the checks stop.
        /// </summary>
        protected bool IsTokenEnough(int spend)
        {
            if (m_DataManager == null)
            {
                return false;
            }
            
            bool isEnough = m_DataManager.IsEnough(spend);

            if (!isEnough && !m_IsShowingTokenNotEnough)
            {
                global::ToastPanel.Show(GameCore.LocalizationMgr.GetText("UI_ToastPanel_89"));
                m_IsShowingTokenNotEnough = true;
            }
            
            m_ShowingTokenNotEnoughCD = 0.3f;
            return isEnough;
        }
        
        /// <summary>
        /// Runs as the countdown callback. On failure it shows the throttled toast, sets energy and
        /// its speed to zero and pauses. On success it resumes, restores energy to 1 and queues a
        /// new countdown, so each successful spend starts the next cycle.
        /// </summary>
        protected bool ConsumeTokens(int count)
        {
            if (m_DataManager == null)
            {
                return false;
            }
            
            bool isEnough = m_DataManager.ConsumeTokens(count);

            if (!isEnough)
            {
                if (!m_IsShowingTokenNotEnough)
                {
                    global::ToastPanel.Show(GameCore.LocalizationMgr.GetText("UI_ToastPanel_89"));
                    m_IsShowingTokenNotEnough = true;
                }

                m_ShowingTokenNotEnoughCD = 0.3f;
                
                // 配置数值购买不够，停止游戏倒计时
                m_DataManager.SetEnergy(0, 0);
                SetEnergyShortage();
                PauseGame();
                
                return isEnough;
            }
            else
            {
                // 配置数值购买足够，恢复
                ResumeGame();
                SetEnergyEnough();
                // 重新下降卡槽token倒计时
                float speed = 1 / m_DataManager.WashingData.StepEnergyConsume;
                m_DataManager.SetEnergy(1, speed);
                
                var setOperation = GetUpdateOperationSet();
                if (setOperation != null)
                {
                    m_UpdateOperationSets.Add(setOperation);
                }
            }
            return isEnough;
        }

        /// <summary>
        /// Restarts a countdown left running in saved data. Only when both Energy and
        /// EnergyConsumptionSpeed are positive is the game resumed and a countdown queued;
        /// otherwise nothing changes.
        /// </summary>
        protected virtual void UpdateTokenConsume()
        {
            if (m_DataManager == null || m_DataManager.WashingData == null)
            {
                return;
            }

            if (m_DataManager.WashingData.Energy <= 0 || m_DataManager.WashingData.EnergyConsumptionSpeed <= 0)
            {
                return;
            }
            
            // 配置数值购买足够，恢复倒计时
            ResumeGame();
            SetEnergyEnough();
            var setOperation = GetUpdateOperationSet();
            if (setOperation != null)
            {
                m_UpdateOperationSets.Add(setOperation);
            }
        }

        /// <summary>
        /// Binds the countdown to the data manager's token timer and routes its end to
        /// ConsumeTokens. Returns null when there is no data manager, and callers skip a null.
        /// </summary>
        protected virtual UpdateOperationSet GetUpdateOperationSet()
        {
            if (m_DataManager == null)
            {
                return null;
            }
            
            return new UpdateOperationSet()
            {
                Update = m_DataManager.UpdateToken,
                IsUpdateOver = m_DataManager.IsUpdateTokenOver,
                Callback = ConsumeTokens
            };
        }

        protected virtual void SetEnergyShortage()
        {
            
        } 
        
        protected virtual void SetEnergyEnough()
        {
            
        }
        
        /// <summary>
        /// Looks only at saved Energy, and reports false when no data is loaded.
        /// </summary>
        protected bool HaveEnergy()
        {
            if (m_DataManager == null || m_DataManager.WashingData == null)
            {
                return false;
            }

            return m_DataManager.WashingData.Energy > 0;
        }

        public OperatingToolsBase ToolsBase { get { return m_Tool; } }

        public void JumpToolToExhibition()
        {
            if (m_Tool == null)
            {
                return;
            }
            
            m_Tool.JumpToExhibition();
        }

        public void MoveToolToTransform(Transform transform)
        {
            if (m_Tool == null)
            {
                return;
            }
            m_Tool.MoveToTransform(transform);
        }
        
        public void MoveToolToExhibition()
        {
            if (m_Tool == null)
            {
                return;
            }
            m_Tool.MoveToExhibition();
        }

        protected virtual void OnEnable()
        {
        }

        /// <summary>
        /// Clearing the CompositeDisposable drops current subscriptions and keeps it usable.
        /// Subscriptions made after a disable and re-enable therefore persist.
        /// </summary>
        protected virtual void OnDisable()
        {
            disposables.Clear();
        }
        
        protected virtual void OnDestroy()
        {
            disposables.Dispose();
            disposables = null;
        }
        
        // Update is called once per frame
        protected virtual void Update()
        {
            // Counts down the toast cooldown set by IsTokenEnough and ConsumeTokens. At zero the
            // flag clears, and the next shortage can show the toast again.
            if (m_ShowingTokenNotEnoughCD > 0)
            {
                m_ShowingTokenNotEnoughCD -= Time.deltaTime;

                if (m_ShowingTokenNotEnoughCD <= 0)
                {
                    m_ShowingTokenNotEnoughCD = 0;
                    m_IsShowingTokenNotEnough = false;
                }
            }
        }
        
        protected virtual void LateUpdate()
        {
            // 倒计时更新
            int count = m_UpdateOperationSets.Count;
            // Walks backwards and rechecks Count on each step because a callback can change the
            // list. ConsumeTokens appends a new entry above the current index, which is not ticked
            // until the next frame. IsGameOver may call GameOver, which clears the list and ends
            // the loop through the Count check.
            for (int index = count - 1; index >= 0 && index < m_UpdateOperationSets.Count; index--)
            {
                var operation = m_UpdateOperationSets[index];
                if (operation != null)
                {
                    operation.Update(Time.deltaTime);
                    if (operation.IsUpdateOver())
                    {
                        // 检查游戏是否已经结束，结束则不消耗token
                        if (!IsGameOver())
                        {
                            // When the game is over, no token is spent. The finished entry is
                            // removed in both cases; after a successful spend, its replacement is
                            // already queued.
                            operation.Callback(1);
                        }

                        m_UpdateOperationSets.Remove(operation);
                    }
                }
            }
        }

        /// <summary>
        /// Subclasses call this first and then set their own m_GameType. Fresh later uses
        /// m_GameName to choose which local data to keep.
        /// </summary>
        public virtual void InitGame(string name)
        {
            // 设定名称，方便区分
            m_GameName = name;
            m_GameType = EventWashingOperation.None;
            m_Status = EventWashingActionStatus.Invalid;
        }

        public virtual void EnterGame()
        {
        }

        /// <summary>
        /// Calls the data manager's IsEnough directly, so unlike IsTokenEnough it never shows a
        /// toast.
        /// </summary>
        protected virtual void AfterEnterGame()
        {
            if (m_DataManager != null)
            {
                if (m_DataManager.IsEnough(1))
                {
                    SetEnergyEnough();
                }
                else
                {
                    SetEnergyShortage();
                }
            }
        }

        public virtual void SaveContext()
        {
        }

        public virtual void LoadContext()
        {
        }

        public virtual void SyncData()
        {
            if (m_DataManager != null)
            {
                m_DataManager.SyncData();
            }
        }

        protected virtual void PauseGame()
        {
            
        }
        
        protected virtual void ResumeGame()
        {
            
        }

        /// <summary>
        /// The manager must be stored before SyncData and UpdateTokenConsume can use it. InitGame
        /// must already have set m_GameName for the local-data cleanup. With a null manager, the
        /// sync, the countdown restart and the cleanup are all skipped.
        /// </summary>
        public virtual void Fresh(EventWashingDataManager dataManager)
        {
            m_DataManager = dataManager;
            SyncData();
            
            // 注册数值订阅回调
            UpdateTokenConsume();

            // 清楚暂存数据
            if (m_DataManager != null && dataManager.WashingData != null)
            {
                dataManager.WashingData.ClearLocalDataExceptGroup(m_GameName);
            }
        }

        /// <summary>
        /// Saves, stops the camera, parks the tool and drops every pending countdown, so no more
        /// tokens are spent.
        /// </summary>
        public virtual void GameOver()
        {
            SyncData();

            if (m_CameraMoveController != null)
            {
                m_CameraMoveController.enabled = false;
            }

            if (m_Tool != null)
            {
                m_Tool.MoveToExhibition();
                m_Tool.StopExecuting();
            }

            m_UpdateOperationSets.Clear();
        }

        /// <summary>
        /// Reports true when no data is loaded. A true result from the data manager also runs
        /// GameOver, so every call that sees the end repeats the shutdown.
        /// </summary>
        public bool IsGameOver()
        {
            if (m_DataManager == null || m_DataManager.WashingData == null)
            {
                return true;
            }

            bool isOver = m_DataManager.IsGameOver();
            if (isOver)
            {
                // 停止游戏，进行结算
                GameOver();
            }
            
            return isOver;
        }

        /// <summary>
        /// Looks up the event stream by type and optional id, and subscribes nothing if none
        /// exists. Subscriptions go into disposables, which OnDisable clears.
        /// </summary>
        public void Subscribe<T>(Action<T> eventAction, string eventId=null)
        {
            var observable = FishingYachtAct.GetEvent<T>(eventId);
            if (observable != null)
            {
                observable.Subscribe(eventAction).AddTo(disposables);
            }
        }
    }
}
