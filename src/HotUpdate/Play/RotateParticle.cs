/*
 * Points a particle system's shape along the object's recent direction of travel. At most once per
 * interval of real time, it averages up to CAPACITY stored positions. It then writes to the shape
 * rotation the rotation that turns the offset from that average to the current position onto
 * transform.forward.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    [RequireComponent(typeof(ParticleSystem))]
    public class RotateParticle : MonoBehaviour
    {
        public const int CAPACITY = 5;
        public float interval;
        private readonly Queue<Vector3> positions = new Queue<Vector3>(capacity: CAPACITY);
        private float beginTime = 0;
        private ParticleSystem particle;
        private ParticleSystem.ShapeModule shape;
        void OnEnable()
        {
            // A very negative start time makes the first Update pass the interval check at once.
            beginTime = int.MinValue;
            particle = GetComponent<ParticleSystem>();
            shape = particle.shape;
            
            positions.Clear();
            positions.Enqueue(transform.position);
        }
        void Update()
        {
            float current = Time.realtimeSinceStartup;
            // The 0.005 s slack lets an update that arrives just short of interval still count.
            // Real time is used, so time scale does not slow it.
            if(current - beginTime - interval < -0.005f)
            {
                return;
            }
            beginTime = current;

            Vector3 currentPosition = transform.position;
            Vector3 centerPosition = Vector3.zero;
            if(positions.Count > 0)
            {
                float queueCountWeight = 1.0f / positions.Count;
                int weightValue = 0;
                foreach(Vector3 pos in positions)
                {
                    centerPosition += pos * queueCountWeight;
                    weightValue += 1;
                }
            }
            Quaternion rotation = Quaternion.FromToRotation(currentPosition - centerPosition, transform.forward);
            // The oldest entry is dropped before adding, so the queue holds at most five
            // positions. The average is taken before the current position is added.
            if(positions.Count >= CAPACITY)
            {
                positions.Dequeue();
            }
            positions.Enqueue(currentPosition);

            if(shape.enabled)
            {
                shape.rotation = rotation.eulerAngles;
            }
        }
        
    }
}
