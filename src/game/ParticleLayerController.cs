/*
 * At start, copies the parent renderer's sorting layer name and rendering layer mask onto this
 * particle system's renderer and gives it a fixed sorting order, so the particles draw in the
 * parent's layer.
 */
using UnityEngine;

namespace game 
{
    [RequireComponent(typeof(ParticleSystem))]
    public class ParticleLayerController : MonoBehaviour
    {
        [Header("Renderer")]
        [SerializeField] Renderer m_ParentRenderer;
        [SerializeField]int m_SortingOrder = 100;
        Renderer m_Renderer;

        private void Start()
        {
            Renderer screenRenderer = GetComponent<ParticleSystem>().GetComponent<Renderer>();

            // 设置 Sorting Layer 和顺序
            screenRenderer.sortingLayerName = m_ParentRenderer.sortingLayerName;
            screenRenderer.renderingLayerMask = m_ParentRenderer.renderingLayerMask;
            screenRenderer.sortingOrder = m_SortingOrder;
        }

        private void Update()
        {
            if (m_Renderer != null)
            {
                // Reapplies the order every frame once m_Renderer has been set.
                m_Renderer.sortingOrder = m_SortingOrder;
            }
        }
    }
}
