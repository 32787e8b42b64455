// Stand-in for DOTween: Path, the waypoints a DOPath tween follows at an even speed (straight or Catmull-Rom curved), and its plugin.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Core.Enums;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening.Plugins.Core.PathCore
{
    public class Path
    {
        internal PathType type;
        internal Vector3[] wps;
        internal int subdivisionsXSegment;
        internal float length;

        float[] sampleDist;     // distance along the path at each sample
        float[] sampleT;        // the path parameter (segment index + local t) at each sample
        float[] wpDist;         // distance along the path at each waypoint
        internal int lastWaypoint = -1;

        internal Path(PathType type, Vector3[] waypoints, int subdivisionsXSegment)
        {
            this.type = type;
            wps = waypoints ?? new Vector3[0];
            this.subdivisionsXSegment = Math.Max(1, subdivisionsXSegment);
        }

        /// <summary>The path the tween runs: from the start point through the waypoints (and back when closed).</summary>
        internal Path Prepared(Vector3 start, bool closed)
        {
            var pts = new List<Vector3> { start };
            pts.AddRange(wps);
            if (closed) pts.Add(start);
            var p = new Path(type, pts.ToArray(), subdivisionsXSegment);
            p.closedLoop = closed;
            p.Measure();
            return p;
        }

        bool closedLoop;

        Vector3 Segment(int i, float u)
        {
            int n = wps.Length;
            Vector3 p1 = wps[i], p2 = wps[Math.Min(i + 1, n - 1)];
            // CubicBezier is drawn here as a Catmull-Rom curve through every point; DOTween
            // instead reads each waypoint as followed by two control points.
            if (type == PathType.Linear || n < 3) return p1 + (p2 - p1) * u;
            Vector3 p0 = i > 0 ? wps[i - 1] : (closedLoop ? wps[n - 2] : p1 + (p1 - p2));
            Vector3 p3 = i + 2 < n ? wps[i + 2] : (closedLoop ? wps[1] : p2 + (p2 - p1));
            float u2 = u * u, u3 = u2 * u;
            return 0.5f * ((2f * p1) + (-p0 + p2) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * u2 + (-p0 + 3f * p1 - 3f * p2 + p3) * u3);
        }

        void Measure()
        {
            int segs = Math.Max(0, wps.Length - 1);
            int steps = type == PathType.Linear ? 1 : subdivisionsXSegment;
            int count = segs * steps + 1;
            sampleDist = new float[count];
            sampleT = new float[count];
            wpDist = new float[wps.Length];
            float d = 0f;
            Vector3 prev = wps.Length > 0 ? wps[0] : Vector3.zero;
            int k = 1;
            for (int s = 0; s < segs; s++)
            {
                wpDist[s] = d;
                for (int j = 1; j <= steps; j++, k++)
                {
                    float u = (float)j / steps;
                    Vector3 p = Segment(s, u);
                    d += (p - prev).magnitude;
                    prev = p;
                    sampleDist[k] = d;
                    sampleT[k] = s + u;
                }
            }
            if (wps.Length > 0) wpDist[wps.Length - 1] = d;
            length = d;
        }

        /// <summary>The point at perc (0..1) of the path's length.</summary>
        internal Vector3 GetPoint(float perc)
        {
            if (wps.Length == 0) return Vector3.zero;
            if (wps.Length == 1 || length <= 0f) return wps[0];
            float target = Mathf.Clamp01(perc) * length;
            int hi = Array.BinarySearch(sampleDist, target);
            if (hi < 0) hi = ~hi;
            if (hi <= 0) return wps[0];
            if (hi >= sampleDist.Length) return wps[wps.Length - 1];
            float d0 = sampleDist[hi - 1], d1 = sampleDist[hi];
            float f = d1 > d0 ? (target - d0) / (d1 - d0) : 0f;
            float pt = sampleT[hi - 1] + (sampleT[hi] - sampleT[hi - 1]) * f;
            int seg = Math.Min((int)pt, wps.Length - 2);
            return Segment(seg, pt - seg);
        }

        /// <summary>The last waypoint passed at perc (0 is the start point).</summary>
        internal int WaypointAt(float perc)
        {
            float target = Mathf.Clamp01(perc) * length;
            int idx = 0;
            for (int i = 0; i < wpDist.Length; i++) if (wpDist[i] <= target + 1e-5f) idx = i;
            return idx;
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct PathOptions : IPlugOptions
    {
        public PathMode mode;
        public bool isClosedPath;
        public AxisConstraint lockPositionAxis;
        public AxisConstraint lockRotationAxis;
        public void Reset() { mode = PathMode.Ignore; isClosedPath = false; lockPositionAxis = lockRotationAxis = AxisConstraint.None; }
    }
}

namespace DG.Tweening.Plugins
{
    internal class PathPlugin : ABSTweenPlugin<Vector3, Path, PathOptions>
    {
        public override void Reset(TweenerCore<Vector3, Path, PathOptions> t) { }
        public override void SetFrom(TweenerCore<Vector3, Path, PathOptions> t, bool isRelative) { }
        public override void SetFrom(TweenerCore<Vector3, Path, PathOptions> t, Path fromValue, bool setImmediately, bool isRelative) { }

        public override Path ConvertToStartValue(TweenerCore<Vector3, Path, PathOptions> t, Vector3 value)
        {
            Path p = t.endValue;
            if (t.isRelative)
            {
                var moved = new Vector3[p.wps.Length];
                for (int i = 0; i < moved.Length; i++) moved[i] = p.wps[i] + value;
                p = new Path(p.type, moved, p.subdivisionsXSegment);
            }
            return p.Prepared(value, t.plugOptions.isClosedPath);
        }

        public override void SetRelativeEndValue(TweenerCore<Vector3, Path, PathOptions> t) { }
        public override void SetChangeValue(TweenerCore<Vector3, Path, PathOptions> t) { t.changeValue = t.startValue; }
        public override float GetSpeedBasedDuration(PathOptions options, float unitsXSecond, Path changeValue) => changeValue.length / unitsXSecond;

        public override void EvaluateAndApply(PathOptions options, Tween t, bool isRelative, DOGetter<Vector3> getter, DOSetter<Vector3> setter,
            float elapsed, Path startValue, Path changeValue, float duration, bool usingInversePosition, int newCompletedSteps, UpdateNotice updateNotice)
        {
            float perc = t.Ease01(elapsed, duration);
            Vector3 p = changeValue.GetPoint(perc);
            // Only position is set: mode and lockRotationAxis are never read, whereas DOTween uses
            // them to orient the target when the path tween has SetLookAt.
            if (options.lockPositionAxis != AxisConstraint.None)
            {
                Vector3 cur = getter();
                if ((options.lockPositionAxis & AxisConstraint.X) != 0) p.x = cur.x;
                if ((options.lockPositionAxis & AxisConstraint.Y) != 0) p.y = cur.y;
                if ((options.lockPositionAxis & AxisConstraint.Z) != 0) p.z = cur.z;
            }
            setter(p);
            int wp = changeValue.WaypointAt(perc);
            if (wp != changeValue.lastWaypoint)
            {
                changeValue.lastWaypoint = wp;
                t.onWaypointChange?.Invoke(wp);
            }
        }
    }
}

namespace DG.Tweening
{
    public static partial class TweenSettingsExtensions
    {
        /// <summary>closePath makes the path run back to its start point.</summary>
        public static TweenerCore<Vector3, Path, PathOptions> SetOptions(this TweenerCore<Vector3, Path, PathOptions> t, bool closePath,
            AxisConstraint lockPosition = AxisConstraint.None, AxisConstraint lockRotation = AxisConstraint.None)
        {
            if (t == null || !t.active) return t;
            t.plugOptions.isClosedPath = closePath;
            t.plugOptions.lockPositionAxis = lockPosition;
            t.plugOptions.lockRotationAxis = lockRotation;
            return t;
        }
    }
}
