// Stand-in for UIParticleAttractor (Coffee.UIExtensions): draws a particle system's particles to this object. Particles are
// plain here (they neither live nor move), so none arrive: it holds its settings and events and raises none.
using UnityEngine;
using UnityEngine.Events;

namespace Coffee.UIExtensions
{
    public class UIParticleAttractor : MonoBehaviour
    {
        [SerializeField] private ParticleSystem m_ParticleSystem;
        [SerializeField] private float m_DestinationRadius;
        [SerializeField] private float m_DelayRate;
        [SerializeField] private float m_MaxSpeed;
        [SerializeField] private UnityEvent m_OnAttractedStart = new UnityEvent();
        [SerializeField] private UnityEvent m_OnAttractedEnd = new UnityEvent();

        /// <summary>The particle system whose particles are drawn here.</summary>
        public ParticleSystem particleSystem
        {
            get => m_ParticleSystem;
            set => m_ParticleSystem = value;
        }

        public float destinationRadius
        {
            get => m_DestinationRadius;
            set => m_DestinationRadius = value;
        }

        public float delay
        {
            get => m_DelayRate;
            set => m_DelayRate = value;
        }

        public float maxSpeed
        {
            get => m_MaxSpeed;
            set => m_MaxSpeed = value;
        }

        /// <summary>Raised when particles start to be drawn here.</summary>
        public UnityEvent onAttractedStart
        {
            get => m_OnAttractedStart;
            set => m_OnAttractedStart = value;
        }

        /// <summary>Raised when a particle arrives.</summary>
        public UnityEvent onAttractedEnd
        {
            get => m_OnAttractedEnd;
            set => m_OnAttractedEnd = value;
        }

        /// <summary>Lets go of the particles being drawn (there are none here).</summary>
        public void Clear()
        {
        }
    }
}
