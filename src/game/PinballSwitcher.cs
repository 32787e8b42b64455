/*
 * A gate that opens or closes on events. Opening plays the open animation, records the Open state
 * and deactivates the blocking collider object. Closing does the reverse. Start subscribes both
 * handlers and then publishes an open event, so the gate begins open.
 */
using UnityEngine;

namespace game
{
    public class PinballSwitcher : MonoBehaviour
    {
        public Animator m_Animator;

        public string m_OpenAnimation;
        public string m_CloseAnimation;

        public GameObject m_Collider;

        private EventPinballSwitcherState m_State;

        public bool IsOpen()
        {
            return m_State == EventPinballSwitcherState.Open;
        }

        public void OpenSwitcher(EventPinballSwitcherOpen data)
        {
            // State changes only when an animator and a clip name are set. The collider is toggled
            // regardless, so IsOpen follows the last animation played rather than the collider.
            if (m_Animator != null && !string.IsNullOrEmpty(m_OpenAnimation))
            {
                m_Animator.Play(m_OpenAnimation);
                m_State = EventPinballSwitcherState.Open;
            }

            if (m_Collider != null)
            {
                m_Collider.SetActive(false);
            }
        }

        public void CloseSwitcher(EventPinballSwitcherClose data)
        {
            if (m_Animator != null && !string.IsNullOrEmpty(m_CloseAnimation))
            {
                m_Animator.Play(m_CloseAnimation);
                m_State = EventPinballSwitcherState.Close;
            }

            if (m_Collider != null)
            {
                m_Collider.SetActive(true);
            }
        }

        public void InitEvent()
        {
            FishingPinballAct.Subscribe<EventPinballSwitcherOpen>(OpenSwitcher);
            FishingPinballAct.Subscribe<EventPinballSwitcherClose>(CloseSwitcher);
        }

        private void Start()
        {
            InitEvent();

            // The open is sent through the event bus rather than called directly, so any other
            // subscribers to the open event also see the initial open.
            FishingPinballAct.Publish(new EventPinballSwitcherOpen());
        }
    }
}
