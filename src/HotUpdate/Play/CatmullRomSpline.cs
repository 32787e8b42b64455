/*
 * Evaluates a uniform Catmull-Rom curve through a list of control points and spreads the parameter
 * t from 0 to 1 evenly over the segments between consecutive points. The constructor pads a 2- or
 * 3-point input to 4 or 5 points. GetPoint and GetDirection share the same segment lookup.
 * GetPointWithClamping repeats the end points as the outer control points of the first and last
 * segments.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    public class CatmullRomSpline
    {
        public List<Vector3> path;
        private int segmentCount;

        public CatmullRomSpline(List<Vector3> path)
        {
            // A list of 4 or more points is kept by reference, while 2 or 3 points are expanded
            // into a new list. segmentCount is fixed here, so later changes to path's length are
            // not reflected.
            this.path = path.Count < 4 ? InterpolatePoints(path) : path;
            segmentCount = this.path.Count - 1;
        }

        List<Vector3> InterpolatePoints(List<Vector3> inputPath)
        {
            var result = new List<Vector3>();

            // Two points get interior points at about one and two thirds of the way. Three points
            // get the midpoint of each leg, giving 5. Any other count returns an empty list.
            if (inputPath.Count == 2)
            {
                result.Add(inputPath[0]);
                result.Add(Vector3.Lerp(inputPath[0], inputPath[inputPath.Count - 1], 0.333f));
                result.Add(Vector3.Lerp(inputPath[0], inputPath[inputPath.Count - 1], 0.666f));
                result.Add(inputPath[inputPath.Count - 1]);
            }
            else if (inputPath.Count == 3)
            {
                result.Add(inputPath[0]);
                result.Add(Vector3.Lerp(inputPath[0], inputPath[1], 0.5f));
                result.Add(inputPath[1]);
                result.Add(Vector3.Lerp(inputPath[1], inputPath[2], 0.5f));
                result.Add(inputPath[2]);
            }

            return result;
        }

        public Vector3 GetPoint(float t)
        {
            var lengthAdd = 1f / segmentCount;
            // Example: 5 points give 4 segments of width 0.25. t = 0.6 picks index 2 with segmentT
            // 0.4. t = 1 is clamped to index 3 with segmentT 1, which lands exactly on the last
            // point.
            var index = (int) (t / lengthAdd);
            if (index >= segmentCount)
            {
                index = segmentCount - 1;
            }

            var segmentT = (t - index * lengthAdd) / lengthAdd;

            Vector3 P0 = GetPointWithClamping(index - 1);
            Vector3 P1 = path[index];
            Vector3 P2 = path[index + 1];
            Vector3 P3 = GetPointWithClamping(index + 2);

            var tt = segmentT * segmentT;
            var ttt = tt * segmentT;
            return 0.5f * ((2f * P1) +
                           (-P0 + P2) * segmentT +
                           (2f * P0 - 5f * P1 + 4f * P2 - P3) * tt +
                           (-P0 + 3f * P1 - 3f * P2 + P3) * ttt);
        }

        public Vector3 GetDirection(float t)
        {
            var lengthAdd = 1f / segmentCount;
            var index = (int) (t / lengthAdd);
            if (index >= segmentCount)
            {
                index = segmentCount - 1;
            }

            var segmentT = (t - index * lengthAdd) / lengthAdd;

            Vector3 P0 = GetPointWithClamping(index - 1);
            Vector3 P1 = path[index];
            Vector3 P2 = path[index + 1];
            Vector3 P3 = GetPointWithClamping(index + 2);

            var tt = segmentT * segmentT;

            // This is the derivative of the GetPoint polynomial with respect to segmentT,
            // normalized to a unit tangent.
            return (0.5f * (-P0 + P2 +
                            (2 * P0 - 5 * P1 + 4 * P2 - P3) * (2f * segmentT) +
                            (-P0 + 3 * P1 - 3 * P2 + P3) * (3f * tt))).normalized;
        }

        private Vector3 GetPointWithClamping(int index)
        {
            if (index < 0)
            {
                return path[0];
            }

            if (index >= path.Count)
            {
                return path[path.Count - 1];
            }

            return path[index];
        }
    }
}
