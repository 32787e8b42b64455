/*
 * Drives a pinball plunger: the player pulls a pin down along Y between two marker transforms, and
 * on release it springs back and, if the pull was deep and long enough, launches a cloned pellet.
 * Touch input in Update and Unity's mouse callbacks feed the same down, drag and up handlers,
 * which share isDragging and the touch-down timestamp. While dragging, the pull ratio from
 * GetDragRatio is published to energy-arrow and spring listeners. BounceBack then animates the
 * return, checks the pellet-running flag and spends a token through EventPinballDataManager before
 * firing. Bus events can also rebuild or launch the pellet and toggle the running flag.
 */
using System.Collections;
using asap.core;
using Game;
using GameCore;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace game
{
    public class PinballFiringPin : MonoBehaviour
    {
        [SerializeField]
        private Collider2D m_Collider2D;                   // 拖拽触点
        [SerializeField]
        private PinballPellet m_PelletBase;                // 弹珠

        [SerializeField]
        private float m_ReturnSpeed = 50.0f;               // 松开后的回弹速度
        [SerializeField]
        private float m_DeferTime = 0.1f;                  // 延迟时间（秒）
        /// <summary>
        /// Fraction of the full pull treated as a dead zone; pulls inside it give a drag ratio of 0
        /// and never fire.
        /// </summary>
        [SerializeField]
        private float m_ProtectedRatio = 0.1f;             // 保护比例
        /// <summary>
        /// Resolved in Start and only used to pass the simulator flag before a launch, while
        /// BounceBack resolves its own manager for tokens and force.
        /// </summary>
        private EventPinballDataManager m_DataManager;

        /// <summary>
        /// Live pellet cloned from m_PelletBase; each CreateNewPellet destroys the previous clone
        /// and replaces it.
        /// </summary>
        private PinballPellet m_Pellet;                    // 弹珠复制

        [Header("声音设置")]
        [SerializeField]
        private AudioClip m_FiringPinPullAudioClip;        // 拖
        [SerializeField]
        private AssetReferenceT<AudioClip> m_FiringPinSpringAudioClip;      // 弹
        private Sound m_FiringPinPullSound;
        [Header("开关设置")]
        [SerializeField]
        private Transform m_InitialTransform;
        [SerializeField]
        private Transform m_FarthestTransform;

        /// <summary>
        /// Signed Y offset from the initial marker to the farthest one; negative when the farthest
        /// marker is lower, which gives OnMouseDrag its clamp range of m_MaxDragDistance to 0.
        /// </summary>
        private float m_MaxDragDistance;                   // 最大向下拖动距离
        private float m_MaxDragDistancePositive;           // 最大向下拖动距离绝对值
        private Vector3 m_InitialPosition;                 // 初始位置
        private Vector3 m_FarthestPosition;                // 最远位置

        private bool isDragging = false;                   // 是否正在拖动
        private Camera mainCamera;

        [Header("物理设置/模拟数据设置")]
        [SerializeField]
        private float m_MinForce = 7.0f;
        [SerializeField]
        private float m_MaxForce = 10.0f;
        [SerializeField]
        private float m_ForceStep = 0.0001f;

        [SerializeField]
        private bool m_IsSimulatorMode = false;            // 是否启动模拟模式
        [SerializeField]
        private bool m_IsProcessingSimulatedData = false;  // 是否启用模拟数据处理

        /// <summary>
        /// Counter passed to each pellet; only ResumePellet advances it, and only when
        /// m_IsProcessingSimulatedData is set, raising the resume force by m_ForceStep per step.
        /// </summary>
        private int m_RecordTimes = 0;
        /// <summary>
        /// -1 means no pending press; BounceBack reads and resets it, so one press can lead to at
        /// most one launch.
        /// </summary>
        private float m_LastTouchDownTime = -1f;           // 最近一次按下的时间戳
        /// <summary>
        /// Set and cleared by the launch and reset status events; while true, a release plays the
        /// spring sound but does not fire.
        /// </summary>
        private bool m_IsPelletRunning;

        #region 弹珠操作

        /// <summary>
        /// Keeps the template hidden and clones it at the template's position, rotation and parent,
        /// so each new pellet starts from the same pose; the old clone is deactivated before
        /// Destroy because Destroy only takes effect at the end of the frame.
        /// </summary>
        private void CreateNewPellet()
        {
            if (m_PelletBase.gameObject.activeSelf)
            {
                m_PelletBase.gameObject.SetActive(false);
            }
            if (m_Pellet != null)
            {
                var go = m_Pellet.gameObject;
                go.SetActive(false);
                Destroy(go);
                m_Pellet = null;
            }
            var ball = GameObject.Instantiate(m_PelletBase.gameObject, m_PelletBase.transform.position, m_PelletBase.transform.rotation, m_PelletBase.transform.parent);
            m_Pellet = ball.GetComponent<PinballPellet>();
            m_Pellet.gameObject.SetActive(true);
            m_Pellet.InitPellet(m_RecordTimes);

            // Tells listeners which pellet instance is now current.
            EventPinballSetDummyPelletData closeEvent = new EventPinballSetDummyPelletData() { Pellet = m_Pellet };
            FishingPinballAct.Publish(closeEvent);
        }

        /// <summary>
        /// Wires the bus events that toggle m_IsPelletRunning, rebuild the pellet and launch it
        /// with an externally supplied force.
        /// </summary>
        private void InitEvent()
        {
            FishingPinballAct.Subscribe<EventPinballResetPelletStatusData>(ResetPelletInFiringPin);
            FishingPinballAct.Subscribe<EventPinballLaunchPelletStatusData>(LaunchPelletInFiringPin);
            FishingPinballAct.Subscribe<EventPinballResumePelletData>(ResumePellet);
            FishingPinballAct.Subscribe<EventPinballLaunchPelletData>(OnLaunchPelletDataEvent);
        }

        public void ResumePellet(EventPinballResumePelletData data)
        {
            CreateNewPellet();
            // Force grows linearly with m_RecordTimes: with the defaults 7 and 0.0001, a count of
            // 100 gives 7 + 0.01 = 7.01.
            var needPower = m_MinForce + m_ForceStep * m_RecordTimes;
            m_Pellet.ResumePellet(needPower, m_RecordTimes);

            // The increment comes after the pellet received the current count, so the next resume
            // uses the next step.
            if (m_IsProcessingSimulatedData)
            {
                m_RecordTimes++;
            }
        }
        
        public void OnLaunchPelletDataEvent(EventPinballLaunchPelletData data)
        {
            if (data == null)
            {
                return;
            }
            // Ignored when no pellet exists; the force comes from the event, not from the drag
            // ratio.
            if (m_Pellet != null)
            {
                m_Pellet.LaunchPellet(data.Force, m_RecordTimes);
            }
        }

        public void LaunchPelletInFiringPin(EventPinballLaunchPelletStatusData data)
        {
            m_IsPelletRunning = true;
        }


        public void ResetPelletInFiringPin(EventPinballResetPelletStatusData data)
        {
            m_IsPelletRunning = false;
        }

        #endregion

        #region 声音

        public void PlayPullSound()
        {
            if (m_FiringPinPullSound != null)
            {
                m_FiringPinPullSound.audioSource.Play();
            }
        }
        public void PlaySpringSound()
        {
            // Stops the pull sound before requesting the spring clip, so the two don't overlap.
            if (m_FiringPinPullSound != null)
            {
                m_FiringPinPullSound.audioSource.Stop();
            }
            GContext.Publish(new AssetReferenceAudioClip(m_FiringPinSpringAudioClip, false, SoundMainType.UI));
        }

        #endregion

        #region 滑动

        /// <summary>
        /// 鼠标/手指按下
        /// </summary>
        private void OnMouseDown()
        {
            isDragging = true;
            // The timestamp lets BounceBack reject presses shorter than m_DeferTime.
            m_LastTouchDownTime = Time.time;
            PlayPullSound();
        }

        /// <summary>
        /// 拖拽中
        /// </summary>
        private void OnMouseDrag()
        {
            if (!isDragging) 
            { 
                return; 
            }

            // 将屏幕坐标转换为世界坐标
            Vector3 mousePos = mainCamera.ScreenToWorldPoint(Input.mousePosition);

            // 强制XZ坐标锁定
            mousePos.x = m_InitialPosition.x;    // 初始x
            mousePos.z = m_InitialPosition.z;    // 初始z

            // 计算Y轴偏移量（基于初始位置）
            Vector3 newPosition = m_InitialPosition;

            // 计算拖动后的y点
            float yOffset = Mathf.Clamp(mousePos.y - m_InitialPosition.y, m_MaxDragDistance, 0);
            // Only Y moves, clamped between the start and the farthest marker. For example, with
            // initial y 0, farthest y -2 and pointer y -3, the offset -3 clamps to -2, so y is -2;
            // a pointer above the start clamps to 0.
            newPosition.y = m_InitialPosition.y + yOffset;  // 保持初始位置的Y基准

            // 应用位置（XZ保持初始，Y按偏移量变化）
            transform.position = newPosition;


            // 能量提示
            float energy = GetDragRatio();
            // The energy arrow gets the drag ratio while the spring event gets its complement, so
            // a full pull sends 1 and 0.
            EventPinballEnergyArrowData closeEvent = new EventPinballEnergyArrowData() { Energy = energy };
            FishingPinballAct.Publish(closeEvent);

            // 计算完成后发送通知
            EventPinballSpringUpdateData loadParamsData = new EventPinballSpringUpdateData()
            {
                Ratio = 1.0f - GetDragRatio()
            };
            FishingPinballAct.Publish(loadParamsData);
        }

        /// <summary>
        /// 鼠标/手指松开
        /// </summary>
        private void OnMouseUp()
        {
            // Update also calls this every frame when no touch is on the pin, so while idle this
            // branch keeps resetting the energy arrow.
            if (!isDragging)
            {
                EventPinballEnergyArrowRestoreData closeEvent = new EventPinballEnergyArrowRestoreData();
                FishingPinballAct.Publish(closeEvent); 
                
                return;
            }

            isDragging = false;
            // Release only starts the return animation; the launch decision is made after it
            // finishes.
            StartCoroutine(BounceBack());
        }

        /// <summary>
        /// Maps the pin's distance below the start to 0..1 after removing the dead zone. With a
        /// full pull of 2 and a protected ratio of 0.1, the dead zone is 0.2, and a pull of 1.1
        /// gives (1.1 - 0.2) / (2 - 0.2) = 0.5. Because OnMouseDrag clamps to the full pull, the
        /// result tops out at 1.
        /// </summary>
        public float GetDragRatio()
        {
            Vector3 currentPosition = transform.position;
            float protectedDistance = m_MaxDragDistancePositive * m_ProtectedRatio; // 保护范围的距离

            // 计算有效拖动距离（去掉保护范围）
            float effectiveOffset = Mathf.Abs(currentPosition.y - m_InitialPosition.y) - protectedDistance;

            if (effectiveOffset <= 0) return 0f; // 处于保护范围内

            // 计算可拖动总距离（减去保护范围）
            float effectiveMaxDistance = m_MaxDragDistancePositive - protectedDistance;

            // Reached when m_ProtectedRatio is 1 or more, or when both markers share a Y.
            if (effectiveMaxDistance <= 0) return 0f; // 防止除以0

            return effectiveOffset / effectiveMaxDistance;
        }

        private async void ShowChainPack()
        {
            await UIManager.Instance.ShowUI(UITypes.ChainPackPanel);
        }

        /// <summary>
        /// The ratio is captured before the pin moves, because GetDragRatio falls to 0 as the pin
        /// returns.
        /// </summary>
        private IEnumerator BounceBack()
        {
            const float t = 1.0f;
            float elapsed = 0f;
            Vector3 startPos = transform.position;

            float ratio = GetDragRatio();

            while (elapsed < t)
            {
                // With speed 50 at 60 fps each frame adds about 0.83, so the return takes two
                // frames; SmoothStep clamps its input, so the last frame lands exactly on the
                // start.
                elapsed += m_ReturnSpeed * Time.deltaTime;   // 速度（0，1）
                transform.position = Vector3.Lerp(startPos, m_InitialPosition, Mathf.SmoothStep(0f, 1f, elapsed));
                
                // 计算完成后发送通知
                EventPinballSpringUpdateData e = new EventPinballSpringUpdateData()
                {
                    Ratio = 1.0f - GetDragRatio()
                };
                // Spring listeners are updated on every frame of the return.
                FishingPinballAct.Publish(e);

                yield return null; // 逐帧更新
            }

            float touchDownTime = m_LastTouchDownTime;
            // Consumed here, so a later release without a new press sees -1 and cannot fire.
            m_LastTouchDownTime = -1f;

            if (ratio <= 0f)
            {
                EventPinballEnergyArrowRestoreData closeEvent = new EventPinballEnergyArrowRestoreData();
                FishingPinballAct.Publish(closeEvent);

                yield break;
            }

            if (touchDownTime < 0f)
            {
                EventPinballEnergyArrowRestoreData closeEvent = new EventPinballEnergyArrowRestoreData();
                FishingPinballAct.Publish(closeEvent);

                yield break;
            }
            // Measured when the animation ends, so it includes the return time as well as the
            // hold.
            float heldTime = Time.time - touchDownTime;
            if (heldTime < m_DeferTime)
            {
                EventPinballEnergyArrowRestoreData closeEvent = new EventPinballEnergyArrowRestoreData();
                FishingPinballAct.Publish(closeEvent);

                yield break;
            }

            // Plays for every release that passes the checks, even when the running check below
            // then stops the launch; that path publishes no restore event.
            PlaySpringSound();

            // 动画执行完成后发弹
            if (m_IsPelletRunning)
            {
                yield break;
            }
            
            var manager = GContext.container.Resolve<EventPinballDataManager>();
            // A launch needs a token; on failure the arrow is reset and the player gets a toast if
            // the chain pack is depleted, otherwise the chain pack panel.
            if (!manager.ConsumeTemporaryTokensDefault())
            {
                EventPinballEnergyArrowRestoreData closeEvent = new EventPinballEnergyArrowRestoreData();
                FishingPinballAct.Publish(closeEvent);

                var eventData = GContext.container.Resolve<FishingEventData>();
                var thanksGivingPackData = eventData.ThanksGivingPackData;
                if (thanksGivingPackData.IsChainPackDepleted)
                {
                    ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_103"));
                }
                else
                {
                    ShowChainPack();
                }

                yield break;
            }

            if (m_DataManager != null)
            {
                m_DataManager.IsSimulatorMode = m_IsSimulatorMode;
            }
            
            // Force bounds go to the pellet first; the actual force comes from the manager for the
            // ratio captured at release.
            m_Pellet.SetForceInfo(m_MinForce, m_MaxForce, m_ForceStep);
            var force = manager.GetRandomForce(ratio);
            m_Pellet.LaunchPellet(force, m_RecordTimes);

            EventPinballEnergyArrowRestoreData closeEvent1 = new EventPinballEnergyArrowRestoreData();
            FishingPinballAct.Publish(closeEvent1);
        }

        #endregion


        #region 触屏


        private bool IsTouchingSwitch(Vector2 screenPos)
        {
            // A zero-direction ray acts as a point test at the touch's world position; only this
            // object's own collider counts as a hit.
            RaycastHit2D hit = Physics2D.Raycast(mainCamera.ScreenToWorldPoint(screenPos), Vector2.zero);

            return hit.collider != null && hit.collider.gameObject == gameObject;
        }

        #endregion

        #region 基础方法

        private void Start()
        {
            m_DataManager = GContext.container.Resolve<EventPinballDataManager>();
            m_InitialPosition = m_InitialTransform.position;                                            // 记录初始位置
            m_FarthestPosition = m_FarthestTransform.position;                                          // 记录最远位置
            // For example, initial y 1 and farthest y -1 give -2 here and 2 as the absolute value.
            m_MaxDragDistance = m_FarthestTransform.position.y - m_InitialPosition.y;                   // 计算向下拖动的最大Y轴偏移量
            m_MaxDragDistancePositive = Mathf.Abs(m_MaxDragDistance);                                   // 计算最大拖动距离绝对值
            mainCamera = Camera.main;                                                                   // 获取主相机
            m_LastTouchDownTime = -1f;
            
            m_FiringPinPullSound = GContext.container.Resolve<ISoundService>().GetNewUISound(m_FiringPinPullAudioClip, false);

            // Overrides any inspector value, so simulator mode is off after every Start.
            m_IsSimulatorMode = false;
            m_IsPelletRunning = false;

            InitEvent();

            // 创建一个可用的弹珠实例
            CreateNewPellet();
        }

        private void Update()
        {
            // Without the collider reference, neither the touch handling nor the forced release
            // runs.
            if (m_Collider2D == null)
            {
                return;
            }

            bool hasTouch = false;                // 是否检测到有效触摸
            bool isTouchDown = false;             // 是否触屏开始
            bool isTouchDrag = false;             // 是否触屏拖动中
            bool isTouchEnd = false;              // 是否触摸结束
            Vector2 touchPosition = Vector2.zero; // 触摸点位置

            hasTouch = Input.touchCount > 0;
            if (hasTouch)
            {
                // Only the first touch is followed.
                Touch touch = Input.GetTouch(0);
                touchPosition = touch.position;

                // Stationary and Canceled set no flag, so a still finger on the pin keeps the drag
                // without moving it.
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        isTouchDown = true;
                        break;
                    case TouchPhase.Moved:
                        isTouchDrag = true;
                        break;
                    case TouchPhase.Ended:                       // 触摸结束
                        isTouchEnd = true;
                        break;
                }
            }

            // 统一处理逻辑
            if (hasTouch && IsTouchingSwitch(touchPosition))
            {
                if (isTouchDown)
                {
                    OnMouseDown();
                }
                else if (isTouchEnd)
                {
                    OnMouseUp();
                }
                else if (isTouchDrag)
                {
                    OnMouseDrag();
                }
            }
            else
            {
                // Any frame without a touch over the pin ends the drag, including when a finger
                // slides off the collider.
                OnMouseUp();
            }
        }

        #endregion
    }
}
