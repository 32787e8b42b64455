// Stand-in for Unity: Cinemachine paths (CinemachinePathBase, CinemachinePath): waypoints joined by Bezier segments, evaluated by path units, distance or normalized position.
using System;
using UnityEngine;

namespace Cinemachine
{
    public abstract class CinemachinePathBase : MonoBehaviour
    {
        public enum PositionUnits
        {
            PathUnits = 0,
            Distance = 1,
            Normalized = 2
        }

        public int m_Resolution = 20;

        private float[] distances;
        private float pathLength;

        public abstract float MinPos { get; }
        public abstract float MaxPos { get; }
        public abstract bool Looped { get; }

        public virtual int DistanceCacheSampleStepsPerSegment => m_Resolution;

        /// <summary>The position on the path, in path units (the segment index and the fraction along it), in local space.</summary>
        protected abstract Vector3 EvaluateLocalPosition(float pos);

        protected abstract Quaternion EvaluateLocalOrientation(float pos);

        public virtual Vector3 EvaluatePosition(float pos) => transform.TransformPoint(EvaluateLocalPosition(pos));

        public virtual Quaternion EvaluateOrientation(float pos) => transform.rotation * EvaluateLocalOrientation(pos);

        public virtual float StandardizePos(float pos)
        {
            if (Looped && MaxPos > 0f)
            {
                pos %= MaxPos;
                if (pos < 0f)
                    pos += MaxPos;
                return pos;
            }
            return Mathf.Clamp(pos, MinPos, MaxPos);
        }

        public float PathLength
        {
            get
            {
                Measure();
                return pathLength;
            }
        }

        public void InvalidateDistanceCache() => distances = null;

        // The distance along the path at each sample (samples per path unit).
        private void Measure()
        {
            // The cache is kept until InvalidateDistanceCache is called, even if waypoints,
            // m_Resolution or the transform change, whereas Cinemachine rebuilds it at least when
            // the sample step count changes.
            if (distances != null)
                return;
            int steps = Mathf.Max(1, DistanceCacheSampleStepsPerSegment);
            int count = Mathf.RoundToInt((MaxPos - MinPos) * steps) + 1;
            distances = new float[Mathf.Max(1, count)];
            var prev = EvaluatePosition(MinPos);
            float total = 0f;
            for (int i = 1; i < distances.Length; i++)
            {
                var p = EvaluatePosition(MinPos + i / (float)steps);
                total += Vector3.Distance(prev, p);
                distances[i] = total;
                prev = p;
            }
            pathLength = total;
        }

        public float FromPathNativeUnits(float pos, PositionUnits units)
        {
            if (units == PositionUnits.PathUnits)
                return pos;
            Measure();
            float length = pathLength;
            if (length < 0.0001f)
                return 0f;
            pos = StandardizePos(pos);
            float f = (pos - MinPos) * Mathf.Max(1, DistanceCacheSampleStepsPerSegment);
            int i = Mathf.Clamp(Mathf.FloorToInt(f), 0, distances.Length - 1);
            int j = Mathf.Min(i + 1, distances.Length - 1);
            float d = Mathf.Lerp(distances[i], distances[j], f - i);
            return units == PositionUnits.Normalized ? d / length : d;
        }

        public float ToNativePathUnits(float pos, PositionUnits units)
        {
            if (units == PositionUnits.PathUnits)
                return pos;
            Measure();
            float length = pathLength;
            if (length < 0.0001f)
                return MinPos;
            float d = units == PositionUnits.Normalized ? pos * length : pos;
            if (Looped)
            {
                d %= length;
                if (d < 0f)
                    d += length;
            }
            d = Mathf.Clamp(d, 0f, length);
            int steps = Mathf.Max(1, DistanceCacheSampleStepsPerSegment);
            for (int i = 1; i < distances.Length; i++)
                if (distances[i] >= d)
                {
                    float span = distances[i] - distances[i - 1];
                    float t = span > 0f ? (d - distances[i - 1]) / span : 0f;
                    return MinPos + (i - 1 + t) / steps;
                }
            return MaxPos;
        }

        public virtual float StandardizeUnit(float pos, PositionUnits units)
        {
            if (units == PositionUnits.PathUnits)
                return StandardizePos(pos);
            if (units == PositionUnits.Distance)
            {
                float length = PathLength;
                if (length < 0.0001f)
                    return 0f;
                if (Looped)
                {
                    pos %= length;
                    return pos < 0f ? pos + length : pos;
                }
                return Mathf.Clamp(pos, 0f, length);
            }
            return Looped ? (pos % 1f + 1f) % 1f : Mathf.Clamp01(pos);
        }

        public Vector3 EvaluatePositionAtUnit(float pos, PositionUnits units) => EvaluatePosition(ToNativePathUnits(pos, units));

        public Quaternion EvaluateOrientationAtUnit(float pos, PositionUnits units) => EvaluateOrientation(ToNativePathUnits(pos, units));
    }

    public class CinemachinePath : CinemachinePathBase
    {
        [Serializable]
        public struct Waypoint
        {
            public Vector3 position;
            public Vector3 tangent;
            public float roll;
        }

        public bool m_Looped;
        public Waypoint[] m_Waypoints = new Waypoint[0];

        public override float MinPos => 0f;

        public override float MaxPos
        {
            get
            {
                int count = m_Waypoints.Length - 1;
                if (count < 1)
                    return 0f;
                return m_Looped ? count + 1 : count;
            }
        }

        public override bool Looped => m_Looped;

        // The segment the position lies on and how far along it.
        private (int from, int to, float t) Segment(float pos)
        {
            pos = StandardizePos(pos);
            int from = Mathf.Clamp(Mathf.FloorToInt(pos), 0, m_Waypoints.Length - 1);
            float t = pos - from;
            int to = from + 1;
            if (to >= m_Waypoints.Length)
                to = m_Looped ? 0 : m_Waypoints.Length - 1;
            return (from, to, t);
        }

        protected override Vector3 EvaluateLocalPosition(float pos)
        {
            if (m_Waypoints.Length == 0)
                return Vector3.zero;
            var (from, to, t) = Segment(pos);
            var a = m_Waypoints[from];
            var b = m_Waypoints[to];
            var p1 = a.position + a.tangent;
            var p2 = b.position - b.tangent;
            float u = 1f - t;
            return u * u * u * a.position + 3f * u * u * t * p1 + 3f * u * t * t * p2 + t * t * t * b.position;
        }

        protected override Quaternion EvaluateLocalOrientation(float pos)
        {
            if (m_Waypoints.Length == 0)
                return Quaternion.identity;
            var (from, to, t) = Segment(pos);
            var a = m_Waypoints[from];
            var b = m_Waypoints[to];
            var p1 = a.position + a.tangent;
            var p2 = b.position - b.tangent;
            float u = 1f - t;
            var tangent = 3f * u * u * (p1 - a.position) + 6f * u * t * (p2 - p1) + 3f * t * t * (b.position - p2);
            if (tangent.sqrMagnitude < 0.0001f)
                tangent = b.position - a.position;
            if (tangent.sqrMagnitude < 0.0001f)
                return Quaternion.identity;
            float roll = Mathf.Lerp(a.roll, b.roll, t);
            return Quaternion.LookRotation(tangent, Vector3.up) * Quaternion.AngleAxis(roll, Vector3.forward);
        }
    }
}
