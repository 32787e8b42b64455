/*
 * Score target that shows Number as text and plays two timed effects. Each effect follows a
 * cumulative timer checked in every Update: the effect is active while its timer is below its
 * duration and inactive afterwards. So the Show methods only reset a timer to zero, and the next
 * Update does the toggling. Effect 1 starts by a direct call and effect 2 by an event. Start sets
 * the bonus type, subscribes the score, show, hide and effect-2 handlers, and pushes both timers
 * past their durations so the effects begin hidden.
 */
using UnityEngine;

namespace game
{
    public class PinballScoringWidgetScore : PinballScoringWidgetBase
    {
        [SerializeField] private TMPro.TextMeshPro m_TextMesh;

        [Header("特效设置")]
        [SerializeField] public GameObject m_Effect1;
        [SerializeField] public float m_Effect1Duration = 0.3f;

        [SerializeField] public GameObject m_Effect2;
        [SerializeField] public float m_Effect2Duration = 0.3f;
        
        private float m_Effect1_CumulativeTime;
        private float m_Effect2_CumulativeTime;

        public void ShowEffect1()
        {
            // Retriggering restarts the full duration. Example: with duration 0.3 and a retrigger
            // at 0.2 s, the effect stays on until 0.5 s.
            m_Effect1_CumulativeTime = 0.0f;
        }

        private void UpdateEffect1()
        {
            if (m_Effect1 != null)
            {
                if (m_Effect1_CumulativeTime < m_Effect1Duration)
                {
                    if (!m_Effect1.activeSelf)
                    {
                        m_Effect1.SetActive(true);
                    }
                }
                else
                {
                    if (m_Effect1.activeSelf)
                    {
                        m_Effect1.SetActive(false);
                    }
                }
                // The timer keeps growing after the effect ends; only the comparison above decides
                // visibility.
                m_Effect1_CumulativeTime += Time.deltaTime;
                if (m_Effect1_CumulativeTime > float.MaxValue)
                {
                    m_Effect1_CumulativeTime = m_Effect1Duration + 1.0f;
                }
            }
        }
        public void ShowEffect2(EventPinballShowWidgetScoreEffect2Data data)
        {
            m_Effect2_CumulativeTime = 0.0f;
        }
        
        private void UpdateEffect2()
        {
            if (m_Effect2 != null)
            {
                // Same rule as effect 1, with its own timer and duration, so the two effects can
                // overlap or run apart.
                if (m_Effect2_CumulativeTime < m_Effect2Duration)
                {
                    if (!m_Effect2.activeSelf)
                    {
                        m_Effect2.SetActive(true);
                    }
                }
                else
                {
                    if (m_Effect2.activeSelf)
                    {
                        m_Effect2.SetActive(false);
                    }
                }
                m_Effect2_CumulativeTime += Time.deltaTime;
                if (m_Effect2_CumulativeTime > float.MaxValue)
                {
                    m_Effect2_CumulativeTime = m_Effect2Duration + 1.0f;
                }
            }
        }

        public override string GetTip()
        {
            return "+" + Number.ToString();
        }
        private void InitEvent()
        {
            // Every score widget instance subscribes its own handlers in Start.
            FishingPinballAct.Subscribe<EventPinballBasicScore>(UpdateScore);
            FishingPinballAct.Subscribe<EventPinballBasicScoreHideData>(HideScore);
            FishingPinballAct.Subscribe<EventPinballBasicScoreShowData>(ShowScore);
            FishingPinballAct.Subscribe<EventPinballShowWidgetScoreEffect2Data>(ShowEffect2);
        }
        private void UpdateScore(EventPinballBasicScore data)
        {
            if (data == null)
            {
                return;
            }

            // Overwriting Number also changes later tips, for example to "+20" after a score of
            // 20.
            Number = data.Score;

            if (m_TextMesh != null)
            {
                m_TextMesh.text = Number.ToString();
            }
        }
        private void HideScore(EventPinballBasicScoreHideData data)
        {
            if (m_TextMesh != null)
            {
                m_TextMesh.gameObject.SetActive(false);
            }
        }
        private void ShowScore(EventPinballBasicScoreShowData data)
        {
            if (m_TextMesh != null)
            {
                m_TextMesh.gameObject.SetActive(true);
            }
        }
        private void Start()
        {
            m_BonusType = EventPinballBonusType.TypeScore;
            InitEvent();
            // A timer starting at zero would be below the duration and show the effect on the
            // first frame; starting it at duration + 1 keeps the effect hidden until a Show call.
            m_Effect1_CumulativeTime = m_Effect1Duration + 1.0f;
            m_Effect2_CumulativeTime = m_Effect2Duration + 1.0f;
        }
        private void Update()
        {
            UpdateEffect1();
            UpdateEffect2();
        }
    }
}
