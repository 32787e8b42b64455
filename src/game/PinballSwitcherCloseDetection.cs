/*
 * Closes the switcher after the tracked pellet stops touching this collider. When the pellet
 * leaves while the switcher reports open, a coroutine waits m_WaitFrames frames and then publishes
 * a close event. An event subscribed in Awake can replace the pellet being tracked.
 */
using System.Collections;
using UnityEngine;

namespace game
{
    [RequireComponent(typeof(Rigidbody2D))]
    [RequireComponent(typeof(Collider2D))]
    public class PinballSwitcherCloseDetection : MonoBehaviour
    {
        public PinballPellet m_Pellet;
        public PinballSwitcher m_Switcher;

        /// <summary>
        /// Example: 3 means the close is published three frames after the exit; 0 publishes it at
        /// once, during the exit callback.
        /// </summary>
        public int m_WaitFrames = 3;

        public IEnumerator CloseSwitcher()
        {
            for (int i = 0; i < m_WaitFrames; i++)
            {
                yield return null;
            }
            FishingPinballAct.Publish(new EventPinballSwitcherClose());
        }


        private void OnCollisionExit2D(Collision2D collision)
        {
            if (m_Pellet != null && m_Switcher != null && m_Switcher.IsOpen() &&
                collision.gameObject == m_Pellet.gameObject)
            {
                StartCoroutine(CloseSwitcher());
            }
        }

        public void InitEvent()
        {
            FishingPinballAct.Subscribe<EventPinballSetDummyPelletData>(SetData);
        }

        public void SetData(EventPinballSetDummyPelletData data)
        {
            if (data == null)
            {
                return;
            }

            // This replaces whatever pellet was assigned in the inspector; a null event is
            // ignored.
            m_Pellet = data.Pellet;
        }
        private void Awake()
        {
            InitEvent();
        }
    }
}
