/*
 * Squashes a spring sprite vertically in response to an update event and keeps it resting on a
 * bottom anchor. The event's Ratio sets the vertical scale between 1 - m_MaxRatio and 1. This
 * object is then placed half the new rendered height above m_BottomPosition.
 */
using UnityEngine;

namespace game
{
    public class PinballSpring : MonoBehaviour
    {
        [SerializeField] private float m_MaxRatio = 0.5f;
        [SerializeField] private Transform m_BottomPosition;
        [SerializeField] private SpriteRenderer m_SpriteRenderer;
        public void InitEvent()
        {
            FishingPinballAct.Subscribe<EventPinballSpringUpdateData>(UpdateSpring);
        }

        public void UpdateSpring(EventPinballSpringUpdateData data)
        {
            float originalSpriteHeight = gameObject.GetComponent<SpriteRenderer>().bounds.size.y;

            float minRatio = 1.0f - m_MaxRatio;
            // Example: with m_MaxRatio 0.5, Ratio 0 gives a scale of 0.5, Ratio 0.4 gives 0.7, and
            // Ratio 1 gives 1.0.
            float addRatio = m_MaxRatio * data.Ratio;
            
            float ratio = minRatio + addRatio;
            m_SpriteRenderer.transform.localScale = new Vector3(m_SpriteRenderer.transform.localScale.x, ratio, m_SpriteRenderer.transform.localScale.z);

            // The height is read after scaling, so the position below follows the squashed size.
            float newSpriteHeight = m_SpriteRenderer.bounds.size.y;

            float newPositonY = m_BottomPosition.position.y + newSpriteHeight / 2;
            transform.position = new Vector3(transform.position.x, newPositonY, transform.position.z);
        }
        private void Start()
        {
            InitEvent();
        }
        private void Update()
        {
            
        }
    }
}
