/*
 * Multiplier target whose tip reads like "x5". PlaySound publishes its addressable clip through
 * GContext. ShowEffect turns the effect object on and hides it again after m_EffectDuration
 * seconds. The effect can also be hidden at any time by an event subscribed in Start.
 */
using System.Collections;
using Game;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace game
{
    public class PinballScoringWidgetMultiple : PinballScoringWidgetBase
    {
        [Header("声音设置")]
        [SerializeField] private AssetReferenceT<AudioClip> m_Sound;

        [Header("特效设置")]
        [SerializeField] public GameObject m_Effect;

        [SerializeField] public float m_EffectDuration = 0.6f;

        public void PlaySound()
        {
            GContext.Publish(new AssetReferenceAudioClip(m_Sound, false));
        }


        public void ShowEffect()
        {
            if (m_Effect != null)
            {
                if (!m_Effect.activeSelf)
                {
                    m_Effect.SetActive(true);
                }

                // Each hit starts a new timer. Example: with duration 0.6 and hits at 0 s and 0.4
                // s, the first timer hides the effect at 0.6 s, only 0.2 s after the second hit.
                StartCoroutine(AutoHideEffect());
            }
        }

        private IEnumerator AutoHideEffect()
        {
            yield return new WaitForSeconds(m_EffectDuration);
            HideEffect(null);
        }

        public void HideEffect(EventPinballHideWidgetMultipleEffectData data)
        {
            if (m_Effect != null)
            {
                if (m_Effect.activeSelf)
                {
                    m_Effect.SetActive(false);
                }
            }
        }

        public override string GetTip()
        {
            return "x" + Number.ToString();
        }

        private void Start()
        {
            // Until Start runs, BonusType holds the enum's default value rather than TypeMultiple.
            m_BonusType = EventPinballBonusType.TypeMultiple;
            HideEffect(null);
            FishingPinballAct.Subscribe<EventPinballHideWidgetMultipleEffectData>(HideEffect);
        }
    }
}
