// Stand-in for Unity: UnityEngine.Splines: knots joined by Bezier curves (Spline, SplineContainer) and SplineAnimate, which moves its object along a container's spline on the frame loop.
using System;
using System.Collections.Generic;
using Unity.Mathematics;

namespace UnityEngine.Splines
{
    [Serializable]
    public struct BezierKnot
    {
        public float3 Position;
        public float3 TangentIn;
        public float3 TangentOut;

        public BezierKnot(float3 position)
        {
            Position = position;
            TangentIn = default;
            TangentOut = default;
        }
    }

    [Serializable]
    public class Spline
    {
        private List<BezierKnot> knots = new List<BezierKnot>();

        public bool Closed { get; set; }

        public int Count => knots.Count;

        public BezierKnot this[int index]
        {
            get => knots[index];
            set => knots[index] = value;
        }

        public void Add(BezierKnot knot) => knots.Add(knot);

        private int SegmentCount => knots.Count < 2 ? 0 : Closed ? knots.Count : knots.Count - 1;

        // A point of segment i (from knot i to the next) at t in [0, 1], in the spline's space.
        private Vector3 SegmentPoint(int i, float t)
        {
            var a = knots[i];
            var b = knots[(i + 1) % knots.Count];
            Vector3 p0 = a.Position;
            Vector3 p1 = p0 + (Vector3)a.TangentOut;
            Vector3 p3 = b.Position;
            // The tangents are added as plain offsets in the spline's space, as if every knot had
            // an identity rotation; Unity's BezierKnot also carries a Rotation that turns its
            // tangents first.
            Vector3 p2 = p3 + (Vector3)b.TangentIn;
            float u = 1f - t;
            return u * u * u * p0 + 3f * u * u * t * p1 + 3f * u * t * t * p2 + t * t * t * p3;
        }

        private const int Samples = 16;

        /// <summary>The points of the curve, sampled along each segment.</summary>
        internal List<Vector3> Polyline(Matrix4x4 toWorld)
        {
            var points = new List<Vector3>();
            if (knots.Count == 1)
                points.Add(toWorld.MultiplyPoint3x4(knots[0].Position));
            for (int s = 0; s < SegmentCount; s++)
                for (int k = s == 0 ? 0 : 1; k <= Samples; k++)
                    points.Add(toWorld.MultiplyPoint3x4(SegmentPoint(s, k / (float)Samples)));
            return points;
        }

        public float GetLength() => Length(Polyline(Matrix4x4.identity));

        internal static float Length(List<Vector3> points)
        {
            float total = 0f;
            for (int i = 1; i < points.Count; i++)
                total += Vector3.Distance(points[i - 1], points[i]);
            return total;
        }
    }

    public class SplineContainer : MonoBehaviour
    {
        private List<Spline> splines = new List<Spline> { new Spline() };

        public IReadOnlyList<Spline> Splines => splines;

        public Spline Spline
        {
            get => splines.Count > 0 ? splines[0] : null;
            set
            {
                if (splines.Count == 0)
                    splines.Add(value);
                else
                    splines[0] = value;
            }
        }

        public Spline this[int index] => splines[index];

        /// <summary>The spline's length in world space.</summary>
        public float CalculateLength(int splineIndex = 0) => Spline.Length(splines[splineIndex].Polyline(transform.localToWorldMatrix));
    }

    public class SplineAnimate : MonoBehaviour
    {
        public enum LoopMode
        {
            Once = 0,
            Loop = 1,
            LoopEaseInOnce = 2,
            PingPong = 3
        }

        private SplineContainer container;
        private float elapsedDistance;
        private bool playing;
        private bool forward = true;

        public SplineContainer Container
        {
            get => container;
            set => container = value;
        }

        public float MaxSpeed { get; set; } = 10f;

        public LoopMode Loop { get; set; } = LoopMode.Loop;

        public bool PlayOnAwake { get; set; } = true;

        public bool IsPlaying => playing;

        private void Start()
        {
            if (PlayOnAwake)
                Play();
        }

        public void Play() => playing = true;

        public void Pause() => playing = false;

        /// <summary>Back to the start of the spline (and playing, if asked).</summary>
        public void Restart(bool autoplay)
        {
            elapsedDistance = 0f;
            forward = true;
            playing = autoplay;
            Place();
        }

        private void Update()
        {
            if (!playing || container == null)
                return;
            float length = container.CalculateLength();
            if (length <= 0f)
                return;
            // Motion here is always speed-based, at MaxSpeed units per second, whereas Unity's
            // SplineAnimate by default moves by time, covering the spline in its Duration.
            elapsedDistance += MaxSpeed * Time.deltaTime * (forward ? 1f : -1f);
            if (elapsedDistance >= length || elapsedDistance < 0f)
            {
                switch (Loop)
                {
                    case LoopMode.Loop:
                        elapsedDistance = (elapsedDistance % length + length) % length;
                        break;
                    case LoopMode.PingPong:
                        forward = !forward;
                        elapsedDistance = Mathf.Clamp(elapsedDistance, 0f, length);
                        break;
                    // LoopEaseInOnce falls to this case and stops at the end like Once, whereas in
                    // Unity it keeps looping and eases in only on the first loop.
                    default:
                        elapsedDistance = length;
                        playing = false;
                        break;
                }
            }
            Place();
        }

        // Puts the object at the elapsed distance along the spline, facing along it.
        private void Place()
        {
            if (container == null || container.Splines.Count == 0)
                return;
            var points = container[0].Polyline(container.transform.localToWorldMatrix);
            if (points.Count == 0)
                return;
            float left = elapsedDistance;
            for (int i = 1; i < points.Count; i++)
            {
                float d = Vector3.Distance(points[i - 1], points[i]);
                if (left <= d || i == points.Count - 1)
                {
                    float t = d > 0f ? Mathf.Clamp01(left / d) : 0f;
                    transform.position = Vector3.Lerp(points[i - 1], points[i], t);
                    var dir = (points[i] - points[i - 1]) * (forward ? 1f : -1f);
                    if (dir.sqrMagnitude > 1e-8f)
                        transform.rotation = Quaternion.LookRotation(dir, Vector3.up);
                    return;
                }
                left -= d;
            }
            transform.position = points[0];
        }
    }
}
