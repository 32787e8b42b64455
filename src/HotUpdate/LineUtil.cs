/*
 * Exact 2D segment tests and point-to-line distances. IsOnLineSegment and IntersectsLine both rely
 * on PositionRelativeToLine, which reduces a cross product to -1, 0 or 1, and on
 * bounding-rectangle checks for the collinear cases. No tolerance is used, so float rounding can
 * move a point that is on a line just off it.
 */
using UnityEngine;

namespace HotUpdate
{
    public static class LineUtil
    {

        /// <summary>
        /// 判断点是否在线段上
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        public static bool IsOnLineSegment(Vector2 from, Vector2 to, Vector2 point)
        {
            float min, max;
            // The bounding-box test runs first; it is cheap and rules out collinear points beyond
            // either end.
            if (from.x < to.x)
            {
                min = from.x;
                max = to.x;
            }
            else
            {
                min = to.x;
                max = from.x;
            }
            if (point.x < min || point.x > max)
                return false;
            if (from.y < to.y)
            {
                min = from.y;
                max = to.y;
            }
            else
            {
                min= to.y;
                max = from.y;
            }
            if (point.y< min || point.y>max)
                return false;
            return IsOnLine(from, to, point);
        }

        private static bool IsOnLine(Vector2 from, Vector2 to, Vector2 point)
        {
            return PositionRelativeToLine(from, to, point) == 0;
        }

        private static float PositionRelativeToLine(Vector2 from, Vector2 to, Vector2 point)
        {

            // Cross product of (point - to) and (to - from), of which only the sign is kept. from
            // (0,0), to (2,0), point (1,1) gives (-1)(0) - (1)(2) = -2, so the result is -1.
            float num = (point.x - to.x) * (to.y - from.y) - (point.y - to.y) * (to.x - from.x);
            if (num < 0f) return -1f;
            if (num > 0f) return 1f;
            return 0f;
        }

        public static bool IntersectsLine(Vector2 f1, Vector2 t1, Vector2 f2, Vector2 t2)
        {
            float num = PositionRelativeToLine(f1, t1, f2);
            float num2 = PositionRelativeToLine(f1, t1, t2);
            float num3 = PositionRelativeToLine(f2, t2, f1);
            float num4 = PositionRelativeToLine(f2, t2, t1);
            // Each segment's endpoints give different side values against the other segment's
            // line, so the two segments cross.
            if (num != num2 && num3 != num4)
            {
                return true;
            }
            // An endpoint lying exactly on the other line counts only if it is also within that
            // segment's bounding rectangle; this covers collinear overlaps and touching ends.
            if (num == 0f && IsInsideRectangle(f1, t1, f2))
            {
                return true;
            }
            if (num2 == 0f && IsInsideRectangle(f1, t1, t2))
            {
                return true;
            }
            if (num3 == 0f && IsInsideRectangle(f2, t2, f1))
            {
                return true;
            }
            if (num4 == 0f && IsInsideRectangle(f2, t2, t1))
            {
                return true;
            }
            return false;
        }
        private static bool IsInsideRectangle(Vector2 from, Vector2 to, Vector2 point)
        {
            float minX;
            float maxX;
            if (from.x < to.x)
            {
                minX = from.x;
                maxX = to.x;
            }
            else
            {
                minX = to.x;
                maxX = from.x;
            }
            if (point.x < minX || point.x > maxX)
                return false;
            float minY;
            float maxY;
            if (from.y < to.y)
            {
                minY = from.y;
                maxY = to.y;
            }
            else
            {
                minY = to.y;
                maxY = from.y;
            }
            if(point.y<minY || point.y > maxY)
                return false;
            return true;
        }

        public static float GetDistancePoint2Line(Vector3 point, Vector3 linePoint, Vector3 forward)
        {
            // forward must be unit length. len is then the projection onto the line, and
            // Pythagoras leaves the perpendicular distance.
            float len = Vector3.Dot(point - linePoint, forward);
            return Mathf.Sqrt((point - linePoint).sqrMagnitude - (len * len));
        }

        public static float GetDistancePoint2LineSegment(Vector2 line1, Vector2 line2, Vector2 point)
        {
            float a = Vector2.Distance(line1, line2);
            float b = Vector2.Distance(line1, point);
            float c = Vector2.Distance(line2, point);
            // A point that coincides with either endpoint is at distance 0.
            if (c <= 0.000001f || b <= 0.000001f)
            {
                return 0;
            }
            if (a <= 0.000001) //a=0说明line1和line2重合
            {
                return b;
            }
            // If the angle at line1 is right or obtuse (law of cosines), the nearest point is
            // line1 itself; the next test does the same for line2.
            if (c * c >= a * a + b * b)
            {
                return b;
            }
            if (b * b >= a * a + c * c)
            {
                return c;
            }
            // Otherwise the perpendicular foot lies inside, and the distance is 2 × area / base,
            // with the area from Heron's formula. Line (0,0)-(4,0) and point (2,3) give a = 4, b =
            // c ≈ 3.606, area 6 and distance 3.
            float p = (a + b + c) / 2;//半周长求得三角形行的面积
            float s = Mathf.Sqrt(p * (p - a) * (p - b) * (p - c));
            return 2 * s / a;
        }

    }
}
