/*
 * Pushes a stored progress value into the sprite material's "_Progress" shader property every
 * frame. Start resets the value to 0, so a SetProgress call made before Start is lost.
 */
using UnityEngine;

namespace game
{
    /// <summary>
    /// 弹珠机圆形进度条(Shader实现)
    /// </summary>
    public class PinballCircularProgress : MonoBehaviour
    {
        private float m_Progress;
        private Material m_Material;

        public void SetProgress(float progress)
        {
            m_Progress = progress;
        }

        /// <summary>
        /// 在启动时调用
        /// </summary>
        private void Start()
        {
            SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
            // SpriteRenderer.material returns an instance for this renderer, so other sprites
            // sharing the material are not affected.
            m_Material = spriteRenderer.material;

            m_Progress = 0;
        }

        /// <summary>
        /// 每帧更新时调用
        /// </summary>
        private void Update()
        {
            if (m_Material != null)
            {
                m_Material.SetFloat("_Progress", m_Progress);
            }
        }
    }
}
