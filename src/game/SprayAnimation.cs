/*
 * Turns a set of particle systems on and off together. PlayEffect activates and plays each one,
 * StopEffect stops and then hides each, and DisableEffect hides them without calling Stop. When
 * the array is unassigned, all three do nothing.
 */
namespace game
{
    using UnityEngine;

    public class SprayAnimation : MonoBehaviour
    {
        [Tooltip("粒子特效")]
        [SerializeField]
        ParticleSystem[] m_ParticleSystems;


        public void PlayEffect()
        {
            if (m_ParticleSystems != null)
            {
                var particelsCount = m_ParticleSystems.Length;
                for (var i = 0; i < particelsCount; i++)
                {
                    m_ParticleSystems[i].gameObject.SetActive(true);
                    m_ParticleSystems[i].Play();
                }
            }
        }

        public void StopEffect()
        {
            if (m_ParticleSystems != null)
            {
                var particelsCount = m_ParticleSystems.Length;
                for (var i = 0; i < particelsCount; i++)
                {
                    // Stop runs before the object is hidden.
                    m_ParticleSystems[i].Stop();
                    m_ParticleSystems[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 关闭特效
        /// </summary>
        public void DisableEffect()
        {
            if (m_ParticleSystems != null)
            {
                var particelsCount = m_ParticleSystems.Length;
                for (var i = 0; i < particelsCount; i++)
                {
                    m_ParticleSystems[i].gameObject.SetActive(false);
                }
            }
        }
    }
}
