/*
 * Drives one ball through a pinball round. InitPellet and ResetPellet prepare the board, and
 * LaunchPellet arms a one-shot upward impulse that FixedUpdate applies. The collision callbacks
 * then route each hit through bonus scoring, the collision sound and exit detection. A state field
 * gates this flow: launches happen only in Prepare, bonus and exit hits count only while Running,
 * and an exit hit or the Update timeout moves the state to Ended. When m_IsSaveTrackInfoData is
 * set, collisions are also recorded into a track record that is written as a CSV row when an exit
 * is hit. ResumePellet then either relaunches after a delay for simulated runs or only resets the
 * ball.
 */
using System;
using System.Collections.Generic;
using System.IO;
using asap.core;
using Game;
using GameCore;
using UnityEngine;
using UnityEngine.AddressableAssets;


namespace game
{
    /// <summary>
    /// 玻璃球。
    /// </summary>
    [RequireComponent(typeof(Rigidbody2D))]
    public class PinballPellet : MonoBehaviour
    {
        /// <summary>
        /// Magnitude of the global 2D gravity set on each launch; the sign is dropped, so 9.81 and
        /// -9.81 both pull down at 9.81.
        /// </summary>
        [Header("物理设置")] 
        public float Gravity = 9.81f;

        /// <summary>
        /// Widgets that score while the ball is Running; a hit on any of them also suppresses the
        /// plain collision sound.
        /// </summary>
        [Header("操作设置")]
        [SerializeField]
        List<PinballScoringWidgetBase> m_BonusList = new List<PinballScoringWidgetBase>(); // 收益区域

        /// <summary>
        /// Widgets that end the run: a hit stores the widget's Number as the round multiple and
        /// applies it through AddScore.
        /// </summary>
        [SerializeField] 
        List<PinballScoringWidgetBase> m_ExitList = new List<PinballScoringWidgetBase>();   // 倍率出口
        
        [SerializeField]
        private AssetReferenceT<AudioClip> m_CollisionSound;

        [Header("声音设置")] 
        [SerializeField] 
        private List<AssetReferenceT<AudioClip>> m_BonusSoundList = new List<AssetReferenceT<AudioClip>>();

        /// <summary>
        /// Objects, compared by reference, whose collisions play no collision sound.
        /// </summary>
        [SerializeField] 
        private List<GameObject> m_CollisionSoundBlacklist = new List<GameObject>();

        /// <summary>
        /// Seconds the ball may stay Running before Update stops the round and returns the token;
        /// with the default of 15, a ball still moving after 15 s is stopped.
        /// </summary>
        [Header("数据存储设置")]
        [SerializeField] 
        private float m_MaxTime = 15;
        /// <summary>
        /// Name prefixes that make an entered object count as a route point in the track record.
        /// </summary>
        [SerializeField] 
        private List<string> m_WhiteNamePrefixList = new List<string>();
        
        #region Properties

        /// <summary>
        /// Must be assigned: FixedUpdate uses it without a null check, while the recording methods
        /// silently skip when it is null.
        /// </summary>
        public Rigidbody2D m_Rigidbody2D;

        /// <summary>
        /// Position in m_BonusSoundList for the next bonus hit; ResetPellet sets it back to 0.
        /// </summary>
        private int m_BonusSoundIndex = 0;

        private EventPinballDataManager m_DataManager;
        private EventPinballState m_State;
        
        private PinballPelletTrackInfo m_PelletTrackInfo = new PinballPelletTrackInfo();

        /// <summary>
        /// When set, ResumePellet relaunches automatically and SetForceInfo accepts values.
        /// </summary>
        [SerializeField]
        private bool m_IsProcessingSimulatedData;

        /// <summary>
        /// Gates every track-recording and CSV method; when it is clear, they all return at once.
        /// </summary>
        [SerializeField] 
        private bool m_IsSaveTrackInfoData;

        /// <summary>
        /// Impulse strength of the current launch, which ClearPelletTrackInfo copies into the track
        /// record.
        /// </summary>
        private float m_Force = 10.0f;
        private float m_ForceStep = 0.0001f;
        
        private int m_RecordTimes = 0;
        /// <summary>
        /// Seconds spent Running since the last launch, checked against m_MaxTime.
        /// </summary>
        private float m_CumulativeTime;
        
        /// <summary>
        /// Track records that SavePelletTrackInfoToCsv writes as rows; after a launch it holds only
        /// the current m_PelletTrackInfo.
        /// </summary>
        private List<PinballPelletTrackInfo> m_PelletTrackInfoList = new List<PinballPelletTrackInfo>();
    
        private float m_MinForce = 0.0f;
        private float m_MaxForce = 0.0f;
        
        /// <summary>
        /// One-shot flag: LaunchPellet sets it and the next FixedUpdate consumes it, so the impulse
        /// is applied on a physics step.
        /// </summary>
        private bool m_ReadyToLaunch = false;
        
        [SerializeField]
        private SpriteRenderer m_SpriteRenderer;
        [SerializeField]
        private GameObject m_Trail;
        
        private Vector3 m_OriginalPosition;
        private Quaternion m_OriginalQuaternion;

        // 轨迹信息专用锁对象
        private static readonly object trackInfoLock = new object();

        #endregion

        #region PublicMethods

        // 播放得分音效
        public void PlayBonusSound()
        {
            // Each bonus hit plays the next clip in order, and the index keeps rising past the
            // end. With three clips, the fourth and later hits play nothing until ResetPellet sets
            // the index back to 0.
            int count = m_BonusSoundList.Count;

            if (m_BonusSoundIndex >= 0 && m_BonusSoundIndex < count)
            {
                GContext.Publish(new AssetReferenceAudioClip(m_BonusSoundList[m_BonusSoundIndex], false, SoundMainType.UI, 0f));
            }

            m_BonusSoundIndex++;
        }

        // 播放碰撞音效
        public void PlayCollisionSound()
        {
            GContext.Publish(new AssetReferenceAudioClip(m_CollisionSound, false, SoundMainType.UI, 0f));
        }

        // 增加分数
        public void AddScore(PinballScoringWidgetBase scoringWidget, ContactPoint2D contactPoint, bool isCumulativeResponseNumber = true)
        {
            if (scoringWidget == null) return;

            // Every call counts one response unless the flag is false, as it is for exit hits.
            // TypeAdd adds Number to the temporary score and floats the tip text at the contact
            // point. TypeMultiple passes Number to MultiplyTemporaryScore. Any other type only
            // bumps the count.
            if (isCumulativeResponseNumber)
            {
                GetDataManager().CumulativeResponseNumber++;
            }
                
            string tip = scoringWidget.GetTip();
            EventPinballBonusType bonusType = scoringWidget.BonusType;
            int number = scoringWidget.Number;

            // 根据结果类型更新数据
            if (bonusType == EventPinballBonusType.TypeAdd)
            {
                var text = FloatingTextPool.Instance.GetFloatingScoreText();
                GetDataManager().AddTemporaryScore(number);
                text.Initialize(tip, contactPoint.point);
            }
            else if (bonusType == EventPinballBonusType.TypeMultiple)
            {
                GetDataManager().MultiplyTemporaryScore(number);
            }
            
        }

        public EventPinballDataManager GetDataManager()
        {
            // The manager is resolved from the container on first use and then cached; every data
            // access in this class goes through here.
            if (m_DataManager == null)
            {
                m_DataManager = GContext.container.Resolve<EventPinballDataManager>();
            }

            return m_DataManager;
        }
        
        public void SetState(EventPinballState state)
        {
            if (m_State != state)
            {
                m_State = state;
            }
        }
        
        /// <summary>
        /// OnCollisionExit2D calls this once scoring is no longer valid, so the bonus widgets look
        /// disabled until ResetPellet restores them.
        /// </summary>
        public void SetBonusListToInvalid()
        {
            foreach (var widget in m_BonusList)
            {
                widget.SetInvalidMaterial();
            }
        }
        
        public void ResetBonusListToValid()
        {
            foreach (var widget in m_BonusList)
            {
                widget.ResetValidMaterial();
            }
        }
        
        public void ResetExitListToValid()
        {
            foreach (var widget in m_ExitList)
            {
                widget.ResetValidMaterial();
            }
        }

        // 设置力的信息。
        public void SetForceInfo(float minForce, float maxForce, float forceStep)
        {
            // Ignored unless simulated data processing is on.
            if (!m_IsProcessingSimulatedData) return;

            m_MinForce = minForce;
            m_MaxForce = maxForce;
            m_ForceStep = forceStep;
        }

        // 清理轨迹信息。
        public void ClearPelletTrackInfo(int recordTimes)
        {
            if (!m_IsSaveTrackInfoData) return;
            if (m_Rigidbody2D == null) return;
            
            // Metadata is stamped before the lists are cleared, so LaunchPellet must set m_Force
            // first for the record to hold the new force. The same record object is reused across
            // launches.
            m_PelletTrackInfo.ID = recordTimes;
            m_PelletTrackInfo.Name = gameObject.name;
            m_PelletTrackInfo.Force = m_Force;
            m_PelletTrackInfo.Gravity = Gravity;
            
            // 清理所有轨迹信息
            m_PelletTrackInfo.Clear();
        }

        // 保存轨迹信息到文件。
        public void SavePelletTrackInfo()
        {
            if (!m_IsSaveTrackInfoData) return;
            // The score is read once the exit is reached, after AddScore has applied the exit
            // widget; every record in m_PelletTrackInfoList is then written.
            m_PelletTrackInfo.Score = GetDataManager().TemporaryScore;
            SavePelletTrackInfoToCsv("pinball.csv");
        }

        // 记录轨迹信息
        public void RecordTrackInfo(List<ContactPoint2D> list, EventPinballTrackType trackType, Collision2D collision)
        {
            if (!m_IsSaveTrackInfoData) return;
            
            // 加锁
            lock (trackInfoLock)
            {
                // The lock object is static, so recordings from all pellet instances run one at a
                // time; a null contact list records nothing.
                if (m_Rigidbody2D == null || list == null) return;

                string contactName = collision.gameObject.name;
                // Null when the other collider has no rigidbody or no shared material.
                string materialName = collision.rigidbody?.sharedMaterial?.name;
                
                // 保存轨迹信息到小球
                PinballPelletTrackNode trackNode = new PinballPelletTrackNode
                {
                    TrackType = trackType, 
                    ContactName = contactName,
                    MaterialName = materialName
                };
                // One node per enter or exit event, holding the relative velocity and position of
                // each contact point.
                m_PelletTrackInfo.TrackNodeList.Add(trackNode);

                foreach (var p in list)
                {
                    TrackNodeContactPoint2D trackNodePoint = new TrackNodeContactPoint2D
                    {
                        Velocity = p.relativeVelocity,
                        Position = p.point
                    };
                    trackNode.ContactPoint2DList.Add(trackNodePoint);
                }
            }
        }
        
        // 记录指定进入时轨迹信息
        public void RecordEnter(Collision2D collision, List<ContactPoint2D> contactPointList)
        {
            if (!m_IsSaveTrackInfoData) return;
            if (m_Rigidbody2D == null || collision == null) return;
            
            // Only whitelisted names become route points, which the CSV Count column counts; every
            // collision still gets a full track node.
            if (CheckNeedRecord(collision))
            {
                m_PelletTrackInfo.RoutePointList.Add(collision.gameObject.name);
            }
            
            RecordTrackInfo(contactPointList, EventPinballTrackType.TypeEnter, collision);
        }
        
        // 记录指定退出时轨迹信息
        public void RecordExit(Collision2D collision)
        {
            if (!m_IsSaveTrackInfoData) return;
            if (m_Rigidbody2D == null || collision == null) return;
            
            // Exit callers pass no contacts, so they are read from the collision here.
            List<ContactPoint2D> contactPointList = new List<ContactPoint2D>();
            collision.GetContacts(contactPointList);
            
            RecordTrackInfo(contactPointList, EventPinballTrackType.TypeExit, collision);
        }
        
        // 判断名称前缀是否在白名单列表中
        public bool CheckNeedRecord(Collision2D collision)
        {
            if (collision == null) return false;
            
            // Returns on the first matching prefix; with an empty list, nothing becomes a route
            // point.
            foreach (var namePrefix in m_WhiteNamePrefixList)
            {
                if (collision.gameObject.name.StartsWith(namePrefix))
                {
                    return true;
                }
            }
            
            return false;
        }

        // 每轮小球保存信息之前的准备。
        public System.Collections.IEnumerator PrepareToSavePelletTrackInfo(float force, int recordTimes)
        {
            // Waits 0.2 + 1.0 + 2.0 = 3.2 s in total, then resets and relaunches with the same
            // force and record id. SetState(Prepare) must come before LaunchPellet, which refuses
            // any other state.
            yield return new WaitForSeconds(0.2f); 

            // 延时释放资源。
            yield return new WaitForSeconds(1.0f);
            
            // 延时显示画面
            yield return new WaitForSeconds(2.0f);
            
            ResetPellet();
            
            SetState(EventPinballState.Prepare);
            FishingPinballAct.Publish(new EventPinballResetPelletStatusData());
            
            LaunchPellet(force, recordTimes);
        }
        
        // 清理所有小球的轨迹信息（包括子对象）。
        public void ClearPelletTrackInfoList()
        {
            if (!m_IsSaveTrackInfoData) return;

            // Clears the lists inside each record before dropping the records; LaunchPellet
            // re-adds the current record straight afterwards.
            foreach (PinballPelletTrackInfo pelletTrackInfo in m_PelletTrackInfoList)
            {
                pelletTrackInfo.Clear();
            }
            m_PelletTrackInfoList.Clear();
        }
        
        // 添加小球的轨迹信息（包括子对象）。
        public void AddPelletTrackInfo(PinballPelletTrackInfo pelletTrackInfo)
        {
            if (!m_IsSaveTrackInfoData) return;
            m_PelletTrackInfoList.Add(pelletTrackInfo);
        }
        
        // 获取csv文件的头部数组。
        public string GetPelletTrackInfoCsvHeader()
        {
            // The column order must match PinballPelletTrackInfo.ToString: id, name, force, route
            // count, multiple, score.
            var csvHeadList = new List<string>();
            csvHeadList.Add("id");
            csvHeadList.Add("Name");
            
            csvHeadList.Add("Force");
            csvHeadList.Add("Count");
            csvHeadList.Add("Multiple");
            csvHeadList.Add("Score");
            csvHeadList.Add("TrackInfo");

            return string.Join(",", csvHeadList);
        }

        // 创建轨迹信息的csv文件。
        public void CreatePelletTrackInfoCsv(string filename)
        {
            if (!m_IsSaveTrackInfoData) return;
            // The header is written only when the file does not exist yet, so later runs do not
            // repeat it.
            string filepath = GetDataManager().GetSaveFilepath(filename);
            Debug.LogWarning($"--- filepath:{filepath}");
            // 判断文件是否已经存在
            if (!File.Exists(filepath))
            {
                PinballUtils.ExportToCSV(new List<string>{ GetPelletTrackInfoCsvHeader() }, filepath);
            }
        }
        
        // 保存轨迹信息到文件。
        public void SavePelletTrackInfoToCsv(string filename)
        {
            if (!m_IsSaveTrackInfoData) return;
            
            // 获取路径
            string filepath = GetDataManager().GetSaveFilepath(filename);
            Debug.LogWarning($"--- filepath:{filepath}");
            
            // Each record in the list becomes one line through its ToString.
            List<string> list = new List<string>();
            
            // 加入详细轨迹信息
            foreach (PinballPelletTrackInfo pelletTrackInfo in m_PelletTrackInfoList)
            {
                list.Add(pelletTrackInfo.ToString());
            }
            
            PinballUtils.ExportToCSV(list, filepath);
        }
        
        // 重置小球。
        public System.Collections.IEnumerator PrepareToResetPellet()
        {
            // Normal mode: wait 2 s, then reset and return to Prepare without relaunching.
            yield return new WaitForSeconds(2.0f); 
            ResetPellet();
            
            SetState(EventPinballState.Prepare);
            FishingPinballAct.Publish(new EventPinballResetPelletStatusData());
        }
        
        // 发射小球
        public void LaunchPellet(float force, int recordTimes)
        {
            // The launch is refused unless the ball is in Prepare, so repeated calls while Running
            // do nothing.
            if (m_State != EventPinballState.Prepare) return;

            SetState(EventPinballState.Running);

            m_CumulativeTime = 0;

            m_Force = force;
            GetDataManager().PinballData.Force = force;

            // Order matters here. m_Force is set before ClearPelletTrackInfo stamps it, and the
            // list is emptied before the current record is re-added, leaving that record as the
            // only entry.
            ClearPelletTrackInfo(recordTimes);
            ClearPelletTrackInfoList();
            
            // 创建新的轨迹对象
            AddPelletTrackInfo(m_PelletTrackInfo);

            // This is a global setting: it changes gravity for every 2D body in the scene and
            // always points down.
            Physics2D.gravity = new Vector2(0, -Mathf.Abs(Gravity));
            
            // The impulse is deferred to FixedUpdate instead of being applied here.
            m_ReadyToLaunch = true;
            
            FishingPinballAct.Publish(new EventPinballLaunchPelletStatusData());
        }
        
        public void ResetPellet()
        {
            // Loads the next round's data before InitGameRound runs. It then restores the sound
            // order, the widget materials and the ball visuals that an exit or timeout hid.
            GetDataManager().GetNextPinballData();
            
            FishingPinballAct.Publish(new EventPinballSwitcherOpen());
            FishingPinballAct.Publish(new EventPinballStopArrowBreathAnimData());
            FishingPinballAct.Publish(new EventPinballHideWidgetMultipleEffectData());
            FishingPinballAct.Publish(new EventPinballHideCircularRotationalAnim());
            FishingPinballAct.Publish(new EventPinballBasicScoreShowData());
            
            GetDataManager().InitGameRound();

            m_BonusSoundIndex = 0;
            
            ResetBonusListToValid();
            ResetExitListToValid();
            
            ShowRenderer();
            
            FishingPinballAct.Publish(new EventPinballResetMagnification());
        }

        public void CheckIfTriggeredBonusOver()
        {
            // Once scoring stops being valid, four events switch the board to its post-bonus
            // presentation.
            if (!GetDataManager().IsAddScoreValid())
            {
                FishingPinballAct.Publish(new EventPinballShowWidgetScoreEffect2Data());
                FishingPinballAct.Publish(new EventPinballPlayArrowBreathAnimData());
                FishingPinballAct.Publish(new EventPinballShowCircularRotationalAnim());
                FishingPinballAct.Publish(new EventPinballBasicScoreHideData());
            }
        }
        
        // 当小球碰到加分目标时记录轨迹信息
        public bool HavePelletTriggeredBonus(Collision2D collision, List<ContactPoint2D> contactPointList, bool isAddScore)
        {
            // At least one contact is needed, because the first contact positions the score text.
            if (collision == null || contactPointList == null || contactPointList.Count < 1) return false;
            
            if (m_State == EventPinballState.Running)
            {
                var point = contactPointList[0];
                
                foreach (var scoringWidget in m_BonusList)
                {
                    // A bonus hit is counted and returns true even when isAddScore is false, so
                    // the caller still skips the collision sound. The score, popup, end check and
                    // bonus sound happen only when scoring is valid.
                    if (scoringWidget.gameObject == collision.gameObject)
                    {
                        GetDataManager().AccumulatedTriggerCount++;
                        if (isAddScore)
                        {
                            (scoringWidget as PinballScoringWidgetScore)?.ShowEffect1();
                            
                            AddScore(scoringWidget, point);
                            
                            FishingPinballAct.Publish(new EventPinballShowPopupData()
                            {
                                Scores = GetDataManager().TemporaryScore,
                                BonusType = scoringWidget.BonusType,
                                IsMultipleMax = false
                            });
                            CheckIfTriggeredBonusOver();
                            PlayBonusSound();
                        }
                        
                        return true;
                    }
                }
            }
            
            return false;
        }

        public void CheckIfMultipleMax(int multiple)
        {
            // Only exactly 10 counts as the maximum: 10 sets IsMultipleMax and plays the light-on
            // animation, while any other value, such as 9, clears the flag.
            if (multiple == 10)
            {
                GetDataManager().IsMultipleMax = true;

                FishingPinballAct.Publish(new EventPinballPlayLightOnAnimData());
            }
            else
            {
                GetDataManager().IsMultipleMax = false;
            }
        }
        
        // 当小球碰到离开目标
        public void HavePelletTriggeredExit(Collision2D collision, List<ContactPoint2D> contactPointList)
        {
            if (collision == null || contactPointList == null || contactPointList.Count < 1) return;

            if (m_State == EventPinballState.Running)
            {
                var point = contactPointList[0];
                
                foreach (var scoringWidget in m_ExitList)
                {
                    if (scoringWidget.gameObject == collision.gameObject)
                    {
                        // Stores the multiple and applies it through AddScore without counting a
                        // response. It then ends the run, so later bonus or exit hits are ignored.
                        GetDataManager().PinballData.Multiple = scoringWidget.Number;
                        
                        // 播放闪动效果
                        (scoringWidget as PinballScoringWidgetMultiple)?.ShowEffect();

                        // 播放闪动音效
                        (scoringWidget as PinballScoringWidgetMultiple)?.PlaySound();

                        AddScore(scoringWidget, point, false);
                        SetState(EventPinballState.Ended);
                        
                        // 判断是否达到最大倍数
                        CheckIfMultipleMax(scoringWidget.Number);

                        // 将倍数保存到轨迹信息
                        m_PelletTrackInfo.Multiple = scoringWidget.Number;
                        // 保存轨迹信息
                        // 进入倍率区域后就将轨迹保存。
                        SavePelletTrackInfo();
                        // The max flag here uses the same exactly-10 test as CheckIfMultipleMax,
                        // and the score shown already includes the exit widget's effect.
                        FishingPinballAct.Publish(new EventPinballShowMultipleTextData()
                        {
                            BonusType = scoringWidget.BonusType, 
                            Position = point.point, 
                            Tips = scoringWidget.GetTip(), 
                            Scores = GetDataManager().TemporaryScore, 
                            IsMultipleMax = scoringWidget.Number == 10
                        });
                        
                        // 隐藏小球外圈和拖尾
                        HideRenderer();

                        // Only the first matching exit widget is handled.
                        return;
                    }
                }
            }
        }
        
        // 当小球碰到环境触发行为。
        public void ResumePellet(float force, int recordTimes)
        {
            // Simulated runs loop: they reset and relaunch with the given force. Otherwise the
            // ball is only reset.
            if (m_IsProcessingSimulatedData)
            {
                StartCoroutine(PrepareToSavePelletTrackInfo(force, recordTimes));    
            }
            else
            {
                StartCoroutine(PrepareToResetPellet());
            }
        }

        // 碰撞进入事件。
        protected virtual void OnCollisionEnter2D(Collision2D collision)
        {
            // Recording runs first so every hit is logged. The bonus check decides whether the
            // collision sound plays, and the exit check runs either way.
            List<ContactPoint2D> contactPointList = new List<ContactPoint2D>();
            collision.GetContacts(contactPointList);
            
            RecordEnter(collision, contactPointList);
            
            // 播放碰撞音效
            if (!HavePelletTriggeredBonus(collision, contactPointList, GetDataManager().IsAddScoreValid()))
            {
                // A non-bonus hit plays the collision sound unless the object is blacklisted.
                bool isBlacklist = false;
                
                foreach (var blackItem in m_CollisionSoundBlacklist)
                {
                    if (collision.gameObject == blackItem)
                    {
                        isBlacklist = true;
                        break;
                    }
                }
                
                if (!isBlacklist)
                {
                    PlayCollisionSound();
                }
            }

            HavePelletTriggeredExit(collision, contactPointList);
        }

        // 碰撞退出事件。
        protected virtual void OnCollisionExit2D(Collision2D collision)
        {
            // Runs on every collision exit, so the bonus widgets turn invalid as soon as scoring
            // ends.
            RecordExit(collision);
            
            // 判断是否有效
            if (!GetDataManager().IsAddScoreValid())
            {
                SetBonusListToInvalid();
            }
        }

        // 隐藏小球外圈和拖尾
        public void HideRenderer()
        {
            // 让精灵不可见
            if (m_SpriteRenderer != null)
            {
                m_SpriteRenderer.enabled = false;
            }
            
            if (m_Trail != null)
            {
                m_Trail.SetActive(false);
            }
        }

        // 显示小球外圈和拖尾
        public void ShowRenderer()
        {
            // 让精灵可见
            if (m_SpriteRenderer != null)
            {
                m_SpriteRenderer.enabled = true;
            }
            
            if (m_Trail != null)
            {
                m_Trail.SetActive(true);
            }
        }
        
        public void InitEvent()
        {
        }

        public void InitPellet(int recordTimes)
        {
            // Captures the transform, prepares the track record and the CSV header, then enters
            // Prepare and resets the board; call this before the first LaunchPellet.
            m_OriginalPosition = transform.position;
            m_OriginalQuaternion = transform.rotation;
            
            m_ReadyToLaunch = false;

            InitEvent();
            ClearPelletTrackInfo(recordTimes);
            CreatePelletTrackInfoCsv("pinball.csv");
            SetState(EventPinballState.Prepare);
            ResetPellet();
        }

        #endregion

        #region LifeCycle

        private void Update()
        {
            // Timeout: after m_MaxTime seconds of Running, the consumed token is returned, a toast
            // is shown, the ball is hidden and the state is set to Ended.
            if (m_State == EventPinballState.Running)
            {
                m_CumulativeTime += Time.deltaTime;
                
                if (m_CumulativeTime > m_MaxTime)
                {
                    GetDataManager().ReturnConsumedToken();
                    ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_104"));
                    HideRenderer();
                    SetState(EventPinballState.Ended);
                    FishingPinballAct.Publish(new EventPinballResumePelletData());
                }
            }
        }

        private void FixedUpdate()
        {
            // Runs once per launch: switches the body to dynamic, then applies m_Force as a single
            // upward impulse. With a force of 10 and a mass of 1, this adds 10 units/s of upward
            // velocity.
            if (m_ReadyToLaunch)
            {
                // 发射时开启物理
                m_Rigidbody2D.bodyType = RigidbodyType2D.Dynamic;
                m_Rigidbody2D.isKinematic = false;

                Vector2 forceDirection = new Vector2(0.0f, 1.0f);
            
                m_Rigidbody2D.AddForce(forceDirection * m_Force, ForceMode2D.Impulse);
                
                m_ReadyToLaunch = false;
            }
        }

        #endregion
    }
}
