/*
 * Gives each instance position a code in VisibleArray: 0 hides it, and 1, 2 or 3 choose a level of
 * detail by squared camera distance. Far instances are mostly thinned out by a position hash, the
 * rest must pass six plane tests, and survivors are graded by a smoothed ratio of their squared
 * distance between SqrDistanceStart and SqrDistanceEnd.
 */
using HotUpdate;
using Unity.Collections;
using Unity.Jobs;
using UnityEngine;

namespace HotUpdate.JobSystem
{
    /// <summary>
    /// DynamicGpuInstance链表数据
    /// </summary>
    public struct InstanceLodJob : IJobParallelFor
    {
        [ReadOnly] public NativeArray<Vector3> PositionArray;
        /// <summary>
        /// VisibleArray存储的数据要和Position完全匹配
        /// </summary>
        [WriteOnly] public NativeArray<byte> VisibleArray;

        /// <summary>
        /// lod第0级生效开始距离的平方值
        /// </summary>
        public float SqrDistanceStart;
        /// <summary>
        /// lod第3级生效开始距离的平方值
        /// </summary>
        public float SqrDistanceEnd;
        /// <summary>
        /// SqrDistanceEnd - posqrdistance
        /// </summary>
        public float SqrDistance;
        public float CullLength;
        public Vector3 CameraPosition;
        public float Size;
        public Plane PlaneA;
        public Plane PlaneB;
        public Plane PlaneC;
        public Plane PlaneD;
        public Plane PlaneE;
        public Plane PlaneF;
        public bool Created;
        /// <summary>
        /// Clamps t into [from, to] and divides its offset by SqrDistance, so the result stays
        /// within 0 to 1 only when SqrDistance equals to minus from. Example: from 100, to 900,
        /// SqrDistance 800 and t 500 give 0.5, and smoothing leaves 0.5.
        /// </summary>
        public readonly float SmoothStep(float from, float to, float t)
        {
            t = Mathf.Clamp(t, from, to);
            t = (t - from) / SqrDistance;
            return Mathf.SmoothStep(0.0f, 1.0f, t);
        }
        public readonly float Random(Vector3 position)
        {
            var scale = Mathf.Sin(position.x * 12.9898f * 0.0001f + position.z * 78.233f * 0.0001f) * 43758.5453f;
            // Keeps the fractional part; the cast truncates toward zero, so the result lies in
            // (-1, 1) and is negative when the sine is.
            scale = scale - (int)scale;
            return scale;
        }
        public void Execute(int index)
        {
            Vector3 center = PositionArray[index];
            // Negated so a plane culls only when the center is more than Size behind it, treating
            // Size as a radius around the point.
            float Halfsize = -Size;
            var sqrDistance = (CameraPosition - center).sqrMagnitude;
            // CullLength is compared with a squared distance. Beyond it an instance stays only
            // when its hash is at most 0.1, negative hashes included, and a given position always
            // gets the same outcome.
            if (sqrDistance >= CullLength && Random(center) > 0.1f)
            {
                VisibleArray[index] = 0;
                return;
            }

            if (PlaneA.GetDistanceToPoint(center) < Halfsize)
            {
                VisibleArray[index] = 0;
                return;
            }
            if (PlaneB.GetDistanceToPoint(center) < Halfsize)
            {
                VisibleArray[index] = 0;
                return;
            }
            if (PlaneC.GetDistanceToPoint(center) < Halfsize)
            {
                VisibleArray[index] = 0;
                return;
            }
            if (PlaneD.GetDistanceToPoint(center) < Halfsize)
            {
                VisibleArray[index] = 0;
                return;
            }
            if (PlaneE.GetDistanceToPoint(center) < Halfsize)
            {
                VisibleArray[index] = 0;
                return;
            }
            if (PlaneF.GetDistanceToPoint(center) < Halfsize)
            {
                VisibleArray[index] = 0;
                return;
            }

            var distance = SmoothStep(SqrDistanceStart, SqrDistanceEnd, sqrDistance);
            // Zero after clamping means sqrDistance is at or below SqrDistanceStart.
            if (distance <= 0f)
            {
                //及其近的情况，已经逼近和人靠在一起需要看清楚
                VisibleArray[index] = 1;
                return;
            }

            // The smoothing maps 0.5 to 0.5, so code 2 covers up to the midpoint of the squared
            // range and code 3 the rest, out to and beyond SqrDistanceEnd.
            if (distance <= 0.5)
            {
                VisibleArray[index] = 2;
                return;
            }
            VisibleArray[index] = 3;
        }
    }
}
