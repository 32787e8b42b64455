/*
 * Drives the pinball scene's visuals in response to FishingPinballAct events: energy arrows, bonus
 * progress rings, a spinning ring swap, breath and light-on animations, and the firing pin. Start
 * resolves the EventPinballDataManager from GContext, pushes the configured response number into
 * it, and then subscribes every handler. Update publishes an act unload when Escape is released.
 * It also spins the ring transforms while the flag set by ShowCircularRotationalAnim is on. The
 * progress rings and the rotating rings replace each other: showing one set hides the other.
 */
using asap.core;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Game;

namespace game
{
    public class PinballSceneController : MonoBehaviour
    {
        /// <summary>
        /// This stays null until Start resolves it, and UpdateBonusCircularProgress returns early
        /// while it is null.
        /// </summary>
        private EventPinballDataManager m_DataManager;

        #region 场景元素相关属性

        [Header("新手相关设置")]
        [SerializeField] public SpriteRenderer FiringPin;


        /// <summary>
        /// These objects are deactivated when the breath animation is stopped; nothing in this
        /// class activates them again.
        /// </summary>
        [SerializeField] private List<GameObject> m_HideArrowGameObjectList = new List<GameObject>();
        /// <summary>
        /// The order matters: lower indices light first as energy rises, and the restore coroutine
        /// darkens them from the top index down.
        /// </summary>
        [SerializeField] private List<SpriteRenderer> m_EnergyArrowList = new List<SpriteRenderer>();
        [SerializeField] private Color m_EnergyArrowColorBright = Color.white;
        [SerializeField] private Color m_EnergyArrowColorDark = Color.black;
        /// <summary>
        /// Seconds between darkening successive arrows in RestoreEnergyArrowListToDark.
        /// </summary>
        private float m_RestoreIntervalTime = 0.1f;


        [Header("奖励圆盘特效&动画相关设置")]
        [SerializeField] private int m_ResponseNumber = 10;
        public List<PinballCircularProgress> m_CircularProgressList = new List<PinballCircularProgress>();

        public List<Transform> m_CircularAnimList = new List<Transform>();
        /// <summary>
        /// Degrees per second about the z axis; the sign sets the spin direction.
        /// </summary>
        public float m_CircularAnimRotationalSpeed = -180.0f;


        [Header("动画相关设置")]
        [SerializeField] private Animation m_ArrowBreathAnim;

        [SerializeField] private string m_LightOnAnimName;
        [SerializeField] private float m_LightOnAnimTime;
        [SerializeField] private Animator m_LightOnAnim;

        /// <summary>
        /// Show sets this flag and Hide clears it; while it is set, Update rotates the rings every
        /// frame.
        /// </summary>
        private bool m_IsShowCircularRotationalAnim = false;
        #endregion




        #region 场景元素相关处理事件

        private void HideFiringPin(EventPinballHideFiringPinData data)
        {
            if (FiringPin != null)
            {
                if (FiringPin.gameObject.activeSelf)
                {
                    FiringPin.gameObject.SetActive(false);
                }
            }
        }
        private void ShowFiringPin(EventPinballShowFiringPinData data)
        {
            if (FiringPin != null)
            {
                if (!FiringPin.gameObject.activeSelf)
                {
                    FiringPin.gameObject.SetActive(true);
                }
            }
        }
        public void PlayArrowBreathAnim(EventPinballPlayArrowBreathAnimData data)
        {
            m_ArrowBreathAnim.Play();
        }
        public void HideArrowGameObjectList(EventPinballStopArrowBreathAnimData data)
        {
            m_ArrowBreathAnim.Stop();
            foreach (var VARIABLE in m_HideArrowGameObjectList)
            {
                VARIABLE.SetActive(false);
            }
        }
        public void PlayLightOnAnim(EventPinballPlayLightOnAnimData data)
        {
            m_LightOnAnim.gameObject.SetActive(true);
            m_LightOnAnim.Play(m_LightOnAnimName);
            // Each call starts its own timer. Example: with m_LightOnAnimTime 2 and calls at 0 s
            // and 1 s, the first timer hides the object at 2 s, only 1 s into the second play.
            StartCoroutine(StopLightOnAnim());
        }
        private IEnumerator StopLightOnAnim()
        {
            yield return new WaitForSeconds(m_LightOnAnimTime);
            m_LightOnAnim.gameObject.SetActive(false);
        }

        public void UpdateEnergyArrowList(EventPinballEnergyArrowData data)
        {
            if (data == null)
            {
                return;
            }

            int arrowCount = m_EnergyArrowList.Count;
            // With an empty list this is 1/0, which is +Infinity. Energy divided by infinity then
            // gives 0, so the loop below does nothing.
            float oneArrowValue = 1.0f / arrowCount;

            // Example: with 5 arrows each arrow is worth 0.2; energy 0.45 gives 2.25, which rounds
            // up to 3 bright arrows. Energy 0 lights none, and energy 1 or more lights all.
            int targetColorArrowCount = (int) Mathf.Ceil(data.Energy / oneArrowValue);
            
            for (int i = 0; i < arrowCount; i++)
            {
                SpriteRenderer spriteRenderer = m_EnergyArrowList[i];

                if (i < targetColorArrowCount)
                {
                    spriteRenderer.color = m_EnergyArrowColorBright;
                }
                else
                {
                    spriteRenderer.color = m_EnergyArrowColorDark;
                }
            }
        }
        
        public void RestoreEnergyArrowList(EventPinballEnergyArrowRestoreData data)
        {
            if (data == null)
            {
                return;
            }
            StartCoroutine(RestoreEnergyArrowListToDark());
        }
        
        public IEnumerator RestoreEnergyArrowListToDark()
        {
            int arrowCount = m_EnergyArrowList.Count;
            int breginIndex = -1;

            for (int i = 0; i < arrowCount; i++)
            {
                // The scan uses exact color equality and keeps the highest index that matches, so
                // it finds the topmost bright arrow.
                if (m_EnergyArrowList[i].color == m_EnergyArrowColorBright)
                {
                    breginIndex = i;
                }
            }

            if (breginIndex >= 0)
            {
                // A wait comes before each darkening, so arrows go dark one at a time from the
                // top. Example: with 3 bright arrows and 0.1 s intervals, the last one turns dark
                // at 0.3 s.
                for (int i = breginIndex; i >= 0; i--)
                {
                    yield return new WaitForSeconds(m_RestoreIntervalTime);
                    m_EnergyArrowList[i].color = m_EnergyArrowColorDark;
                }
            }
        }

        public void UpdateBonusCircularProgress(EventPinballUpdateBonusCircularProgress data)
        {
            if (m_DataManager == null)
            {
                return;
            }

            // One ratio from the data manager is applied to every ring, so all progress rings show
            // the same fill.
            float ratio = m_DataManager.GetBonusResponseRatio();

            foreach (var VARIABLE in m_CircularProgressList)
            {
                VARIABLE.SetProgress(ratio);
            }
        }

        public void UpdateCircularRotationalAnim()
        {
            if (m_CircularAnimList.Count <= 0)
            {
                return;
            }

            // The first ring's angle serves as the shared base for all rings, which keeps them in
            // lockstep. Example: at speed -180 and 60 fps, z moves by -3 degrees per frame.
            Vector3 zAngle = m_CircularAnimList[0].eulerAngles;
            zAngle += new Vector3(0.0f, 0.0f, 1.0f) * m_CircularAnimRotationalSpeed * Time.deltaTime;
            // The wrap keeps z within plus or minus 360 degrees before it is written back.
            if (zAngle.z > 360.0f)
            {
                zAngle.z -= 360.0f;
            }
            else if (zAngle.z < -360.0f)
            {
                zAngle.z += 360.0f;
            }

            foreach (var VARIABLE in m_CircularAnimList)
            {
                VARIABLE.eulerAngles = zAngle;
            }
        }
        public void ShowCircularRotationalAnim(EventPinballShowCircularRotationalAnim data)
        {
            foreach (var VARIABLE in m_CircularProgressList)
            {
                VARIABLE.gameObject.SetActive(false);
            }
            foreach (var VARIABLE in m_CircularAnimList)
            {
                VARIABLE.gameObject.SetActive(true);
                // Resetting to zero makes every show start from the same angle.
                VARIABLE.eulerAngles = Vector3.zero;
            }
            m_IsShowCircularRotationalAnim = true;
        }
        public void HideCircularRotationalAnim(EventPinballHideCircularRotationalAnim data)
        {
            m_IsShowCircularRotationalAnim = false;
            foreach (var VARIABLE in m_CircularProgressList)
            {
                VARIABLE.gameObject.SetActive(true);
            }
            foreach (var VARIABLE in m_CircularAnimList)
            {
                VARIABLE.gameObject.SetActive(false);
            }
        }
        #endregion

        public void InitEvent()
        {
            FishingPinballAct.Subscribe<EventPinballEnergyArrowData>(UpdateEnergyArrowList);
            FishingPinballAct.Subscribe<EventPinballEnergyArrowRestoreData>(RestoreEnergyArrowList);
            FishingPinballAct.Subscribe<EventPinballUpdateBonusCircularProgress>(UpdateBonusCircularProgress);
            
            FishingPinballAct.Subscribe<EventPinballPlayArrowBreathAnimData>(PlayArrowBreathAnim);
            FishingPinballAct.Subscribe<EventPinballStopArrowBreathAnimData>(HideArrowGameObjectList);
            FishingPinballAct.Subscribe<EventPinballPlayLightOnAnimData>(PlayLightOnAnim);
            
            FishingPinballAct.Subscribe<EventPinballShowFiringPinData>(ShowFiringPin);
            FishingPinballAct.Subscribe<EventPinballHideFiringPinData>(HideFiringPin);
            
            FishingPinballAct.Subscribe<EventPinballShowCircularRotationalAnim>(ShowCircularRotationalAnim);
            FishingPinballAct.Subscribe<EventPinballHideCircularRotationalAnim>(HideCircularRotationalAnim);
        }

        private void Start()
        {
            // The manager is resolved and configured before any subscription, so every handler
            // that runs afterwards can see it.
            m_DataManager = GContext.container.Resolve<EventPinballDataManager>();
            m_DataManager.BonusResponseNumber = m_ResponseNumber;

            InitEvent();
        }

        private void Update()
        {
            // GetKeyUp is true only on the frame the key is released, so one press publishes one
            // unload.
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                GContext.Publish(new UnloadActToNextAct("FishingAct"));
            }

            if (m_IsShowCircularRotationalAnim)
            {
                UpdateCircularRotationalAnim();
            }
        }
    }
}
