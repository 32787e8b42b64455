/*
 * Keeps two queues of pre-instantiated, inactive FloatingText objects, one per prefab (score and
 * multiple), and exposes itself as the scene's single Instance. Awake fills each queue with its
 * configured size. The Get methods dequeue and activate an object, creating a new one first when
 * the queue is empty, so each pool grows as far as demand needs. The Return methods deactivate an
 * object and enqueue it. FloatingText calls the Return methods itself when its fade ends, so
 * callers only need to Get and then Initialize.
 */
using System.Collections.Generic;
using UnityEngine;

namespace game
{
    public class FloatingTextPool : MonoBehaviour
    {
        /// <summary>
        /// These are only starting counts: zero or a negative value creates nothing up front, and
        /// the Get methods still create objects on demand.
        /// </summary>
        [SerializeField] private int initialScorePoolSize = 12;
        [SerializeField] private int initialMultiplePoolSize = 2; 

        public static FloatingTextPool Instance { get; private set; }
        
        [SerializeField] private GameObject floatingScoreTextPrefab;
        [SerializeField] private GameObject floatingMultipleTextPrefab;

        private Queue<FloatingText> m_ScorePool = new Queue<FloatingText>();

        private Queue<FloatingText> m_MultiplePool = new Queue<FloatingText>();

        private void Awake()
        {
            if (Instance != null && Instance != this)
            {
                // The whole GameObject of the extra pool is destroyed, not just this component, so
                // any children it has go with it.
                Destroy(gameObject);
                return;
            }
            // Instance is assigned before the pools are filled, so the instances created during
            // filling can already reach the pool.
            Instance = this;

            InitializePool();
        }
        private void OnDestroy()
        {
            // Pooled objects are parented to this transform, so they go away with this GameObject;
            // clearing the queues only drops the references.
            m_ScorePool.Clear();
            m_ScorePool = null;
            
            m_MultiplePool.Clear();
            m_MultiplePool = null;

            // A duplicate destroyed in Awake leaves the surviving pool as Instance.
            if (Instance == this)
            {
                Instance = null;
            }
        }
        
        private void InitializePool()
        {
            for (int i = 0; i < initialScorePoolSize; i++)
            {
                CreateNewScoreTextObject();
            }

            for (int i = 0; i < initialMultiplePoolSize; i++)
            {
                CreateNewMultipleTextObject();
            }
        }

        private void CreateNewScoreTextObject()
        {
            // The prefab must carry a FloatingText component, because that component is what gets
            // queued and handed out.
            var textObject = Instantiate(floatingScoreTextPrefab, transform);
            var floatingText = textObject.GetComponent<FloatingText>();
            textObject.SetActive(false);
            m_ScorePool.Enqueue(floatingText);
        }
        private void CreateNewMultipleTextObject()
        {
            var textObject = Instantiate(floatingMultipleTextPrefab, transform);
            var floatingText = textObject.GetComponent<FloatingText>();
            textObject.SetActive(false);
            m_MultiplePool.Enqueue(floatingText);
        }
        public FloatingText GetFloatingScoreText()
        {
            // Example: with 12 score texts preallocated and none returned yet, the 13th request
            // creates a new object and then dequeues it.
            if (m_ScorePool.Count == 0)
            {
                CreateNewScoreTextObject();
            }

            var textObject = m_ScorePool.Dequeue();
            textObject.gameObject.SetActive(true);
            return textObject;
        }
        public FloatingText GetFloatingMultipleText()
        {
            if (m_MultiplePool.Count == 0)
            {
                CreateNewMultipleTextObject();
            }

            var textObject = m_MultiplePool.Dequeue();
            textObject.gameObject.SetActive(true);
            return textObject;
        }
        public void ReturnToScorePool(FloatingText text)
        {
            // Nothing checks for duplicates, so returning the same instance twice queues it twice,
            // and two later Get calls would hand out the same object.
            text.gameObject.SetActive(false);
            m_ScorePool.Enqueue(text);
        }
        public void ReturnToMultiplePool(FloatingText text)
        {
            text.gameObject.SetActive(false);
            m_MultiplePool.Enqueue(text);
        }
    }
}
