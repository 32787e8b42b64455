/*
 * A pooled text label that drifts along a fixed direction each frame and fades its alpha from 1 to
 * 0 over fadeDuration seconds. When the timer reaches the duration, it hands itself back to the
 * FloatingTextPool queue that matches FloatingTextType. Initialize restarts the timer so a reused
 * instance plays its drift and fade again.
 */
using TMPro;
using UnityEngine;

namespace game
{
    [RequireComponent(typeof(TextMeshPro))]
    public class FloatingText : MonoBehaviour
    {
        [Header("Type")]
        public EventPinballBonusType FloatingTextType;
       
        [Header("Movement Settings")]
        public float moveSpeed = 1f;
        public float fadeDuration = 1f;
        [Header("Renderer")]
        public int OrderInLayer = 3;
        
        private TextMeshPro textMesh;
        private float timer;
        private float currentAlpha = 1f;
        private Vector3 moveDirection = Vector3.up;

        private void Awake()
        {
            textMesh = GetComponent<TextMeshPro>();
            // The sorting order is read once here, so changing OrderInLayer after Awake has no
            // effect on an instance that already exists.
            GetComponent<Renderer>().sortingOrder = OrderInLayer;
        }

        public void Initialize(string text, Vector3 position)
        {
            transform.position = position;
            textMesh.text = text;
            currentAlpha = 1f;
            timer = 0f;
            
            gameObject.SetActive(true);
        }

        private void Update()
        {
            transform.position += moveDirection * moveSpeed * Time.deltaTime;
            timer += Time.deltaTime;
            
            // The pool's return methods deactivate the object, which stops Update until the next
            // Get. A type other than score or multiple is not returned, so the object stays active
            // at its last alpha and keeps moving.
            if (timer >= fadeDuration)
            {
                switch (FloatingTextType)
                {
                    case EventPinballBonusType.TypeScore:
                        FloatingTextPool.Instance.ReturnToScorePool(this);
                        break;
                    case EventPinballBonusType.TypeMultiple:
                        FloatingTextPool.Instance.ReturnToMultiplePool(this);
                        break;
                    default:
                        break;
                }
                
                return;
            }

            // Example: with fadeDuration 1 and timer 0.25, alpha becomes 0.75. On a reused
            // instance this write, not the reset in Initialize, is what brings the color back to
            // nearly opaque on its first frame.
            currentAlpha = Mathf.Lerp(1f, 0f, timer / fadeDuration);
            Color color = textMesh.color;
            color.a = currentAlpha;
            textMesh.color = color;
        }
    }
}
