/*
 * Stateless geometry and sampling helpers for point and polygon tests in the XZ plane, 2D and 3D
 * segment tests, plane height lookup and texture height reads. Several checks build on one
 * another: CheckInPolygon uses CrossXZ, CheckPointInTri uses Cross2D, and CheckSegmentCollideAABB
 * narrows a parameter range by calling SutherlandCohenCalculate once per axis. The texture readers
 * combine the red and green channels into one value, except for R16 textures.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate
{
    public static class GraphAlgorithm
    {
        /// <summary>
        /// Extension that rotates counterclockwise by rad radians with the standard 2D rotation
        /// matrix; (1,0) rotated by π/2 gives (0,1).
        /// </summary>
        public static Vector2 Rotation(this Vector2 vector, float rad)
        {
            var cos = Mathf.Cos(rad);
            var sin = Mathf.Sin(rad);
            return new Vector2(vector.x * cos - vector.y * sin, vector.y * cos + vector.x * sin);
        }
        /// <summary>
        /// 判断点是否在凸多边环中
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="poly"></param>
        /// <returns></returns>
        public static bool CheckInPolygon(Vector3 pos, List<Vector3> poly)
        {
            // Only X and Z are used. The polygon must be convex and ordered so that, as i runs
            // from 1 to n-1, CrossXZ(poly[0], pos, poly[i]) turns from non-negative to negative at
            // most once. The polygon is treated as a fan of triangles around poly[0], and binary
            // search finds the right one.
            int n = poly.Count;
            if (n < 3)
            {
                return false;
            }

            // Rejects pos when it lies outside the wedge between the first and last edges leaving
            // poly[0].
            if (CrossXZ(poly[0], pos, poly[1]) < 0)
            {
                return false;
            }

            if (CrossXZ(poly[0], pos, poly[n - 1]) > 0)
            {
                return false;
            }

            // Searches for the smallest index whose vertex is on the negative side of the ray from
            // poly[0] through pos. pos can then only lie in the triangle poly[0], poly[lineNum-1],
            // poly[lineNum].
            int begin = 2;
            int end = n - 1;
            int lineNum = -1;
            while (begin <= end)
            {
                int mid = (begin + end) / 2;
                if (CrossXZ(poly[0], pos, poly[mid]) < 0)
                {
                    lineNum = mid;
                    end = mid - 1;
                }
                else
                {
                    begin = mid + 1;
                }
            }

            if (lineNum == -1)
            {
                return false;
            }

            // Only the outer edge remains to test, and the strict > 0 rejects points exactly on
            // it. Take the (x,z) square (0,0),(0,1),(1,1),(1,0) with pos (0.5,0.5): the search
            // ends with lineNum 3, CrossXZ((1,1),pos,(1,0)) is 0.5, and the result is true.
            return CrossXZ(poly[lineNum - 1], pos, poly[lineNum]) > 0;
        }

        /// <summary>
        /// 忽略Y ， XZ 坐标三角形面积公式， 可表示叉积计算
        /// </summary>
        public static float CrossXZ(Vector3 pos1, Vector3 pos2, Vector3 pos3)
        {
            // Twice the signed area of the triangle pos1, pos2, pos3 in XZ; it is zero when the
            // three points are collinear.
            return (pos2.x - pos1.x) * (pos3.z - pos1.z) - (pos3.x - pos1.x) * (pos2.z - pos1.z);
        }

        /// <summary>
        /// 用于求凸多边形内的点的Y
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="poly"></param>
        /// <param name="yValue"></param>
        /// <returns></returns>
        public static bool GetPosYInPolygon(Vector3 pos, Vector3[] poly, ref float yValue)
        {
            //找出一组可行的poly的点求解得到点pos的y值
            var posXZ = new Vector2(pos.x, pos.z);
            // Drops Y, so X maps to pos.x and Z to pos.y for the Vector2 overload.
            if (GetPosYInPolygon(posXZ, poly, ref yValue))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// pos.x is world X and pos.y is world Z. Only the first three vertices are used: they
        /// define a plane n·p = v, which is solved for y. Vertices (0,1,0), (1,1,0), (0,1,1) give
        /// normal (0,-1,0) and v = -1, so yValue becomes 1. pos is not tested against the polygon
        /// outline.
        /// </summary>
        public static bool GetPosYInPolygon(Vector2 pos, Vector3[] poly, ref float yValue)
        {
            if (poly == null || (poly.Length < 3))
            {
                return false;
            }
            var C = poly[1] - poly[0];
            var S = poly[2] - poly[0];
            var Coefficient = Vector3.Cross(C, S).normalized;
            // A vertical plane has no single height, so yValue keeps its incoming value while true
            // is still returned.
            if (Coefficient.y != 0)
            {
                var v = Vector3.Dot(Coefficient, poly[0]);
                yValue = (v - pos.x * Coefficient.x - pos.y * Coefficient.z) / Coefficient.y;
            }
            return true;
        }

        /// <summary>
        /// 判断点是否在三角形内
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="points"></param>
        /// <returns></returns>
        public static bool CheckPointInTri(Vector2 pos, Vector2[] points)
        {
            // pos counts as inside, or on an edge, when all three cross products share a sign,
            // which accepts either winding.
            var A = points[0] - pos;
            var B = points[1] - pos;
            var C = points[2] - pos;
            var Sab = Cross2D(A, B);
            var Sbc = Cross2D(B, C);
            var Sca = Cross2D(C, A);
            if ((Sab >= 0 && Sbc >= 0 && Sca >= 0) || (Sab <= 0 && Sbc <= 0 && Sca <= 0))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// The z component of the 3D cross product; it is positive when B lies counterclockwise
        /// from A.
        /// </summary>
        public static float Cross2D(Vector2 A, Vector2 B)
        {
            return A.x * B.y - A.y * B.x;
        }

        /// <summary>
        /// 两线段是否重叠
        /// </summary>
        public static bool CheckLineOverlying(Vector3 lineA1, Vector3 lineA2, Vector3 lineB1, Vector3 lineB2, float threshold = 0.001f)
        {
            // threshold is clamped to [0, 0.1]. It serves both as a minimum endpoint distance and
            // as a tolerance on dot products of unit vectors.
            if (threshold < 0)
            {
                threshold = 0;
            }
            else if (threshold > 0.1f)
            {
                threshold = 0.1f;
            }
            Vector3 lineDirA = (lineA2 - lineA1).normalized;
            Vector3 lineDirB = (lineB2 - lineB1).normalized;
            Vector3 p = Vector3.zero;
            // p is the direction from an endpoint of A to the first endpoint of B farther away
            // than threshold. If all four endpoints coincide within threshold, p stays zero and
            // the collinearity test below returns false.
            if ((lineB1 - lineA1).magnitude > threshold)
            {
                p = (lineB1 - lineA1).normalized;
            }
            else if ((lineB2 - lineA1).magnitude > threshold)
            {
                p = (lineB2 - lineA1).normalized;
            }
            else if ((lineB1 - lineA2).magnitude > threshold)
            {
                p = (lineB1 - lineA2).normalized;
            }
            else if ((lineB2 - lineA2).magnitude > threshold)
            {
                p = (lineB2 - lineA2).normalized;
            }
            // The directions must be parallel or opposite; with the default threshold, |dot| must
            // reach 0.999.
            if (Mathf.Abs(Vector3.Dot(lineDirA, lineDirB)) < 1.0f - threshold)
            {
                //不平行
                return false;
            }

            // The line joining A to B must run along A. Only directions are compared, so positions
            // along the line do not change the result.
            if (Mathf.Abs(Vector3.Dot(lineDirA, p)) < 1.0f - threshold)
            {
                //不在一条线上
                return false;
            }
            return true;
        }
        /// <summary>
        /// 点在线段是否重叠
        /// </summary>
        public static bool CheckPointBetweenLine(Vector3 point, Vector3 line1, Vector3 line2, float threshold = 0.001f)
        {
            if (threshold < 0)
            {
                threshold = 0;
            }
            else if (threshold > 0.1f)
            {
                threshold = 0.1f;
            }
            Vector3 lineDirection = line2 - line1;
            Vector3 v = point - line1;
            // r is the squared length and n is the projection scaled by the length, so n / r goes
            // from 0 at line1 to 1 at line2.
            float r = Vector3.Dot(lineDirection, lineDirection);
            float n = Vector3.Dot(lineDirection, v);
            // Only interior positions along the segment pass. With line1 (0,0,0), line2 (2,0,0)
            // and point (1,5,0), r is 4 and n is 2, so the result is true; distance from the line
            // is not measured.
            if (n < threshold || n > (r - threshold))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Bilinear blend of data[0], data[1] along x on the first row and data[2], data[3] on the
        /// second, then along y. With interpolation (0.5,0.5) and data {0,2,4,6}, A is 1, B is 5
        /// and the result is 3.
        /// </summary>
        public static float LinearSamplar(Vector2 interpolation, float[] data)
        {
            var A = data[0] * (1 - interpolation.x) + data[1] * (interpolation.x);
            var B = data[2] * (1 - interpolation.x) + data[3] * (interpolation.x);
            return A * (1 - interpolation.y) + B * interpolation.y;
        }
        /// <summary>
        /// 取样 格式RG
        /// </summary>
        public static float SamplarRG(Texture2D tex, int x, int y)
        {
            // Color32 holds bytes, so the result here spans 0 to about 255, with g as the high
            // part and r scaled by 1/256 as the low part.
            Color32 data = tex.GetPixel(x, y);
            return data.g * 0.9961f + data.r * 0.00390625f;
        }
        public static float LinearSamplarRG(Texture2D tex, float x, float y)
        {
            // Keeps sampling at least 0.01 in from each border.
            x = Mathf.Clamp(x, 0.01f, 0.99f);
            y = Mathf.Clamp(y, 0.01f, 0.99f);

            // R16 has one channel, so red alone is returned.
            if (tex.format == TextureFormat.R16)
            {
                var data = tex.GetPixelBilinear(x, y);
                return data.r;
            }
            else
            {
                var data = tex.GetPixelBilinear(x, y);
                // g carries the high part and r the low part scaled by 1/256. With g and r both
                // 0.5, the result is 0.498046875 + 0.001953125 = 0.5.
                return data.g * 0.99609375f + data.r * 0.00390625f;
            }
        }
        /// <summary>
        /// 双线性取样 格式RG
        /// </summary>
        public static float LinearSamplarRG(Texture2D tex, int x, int y)
        {
            // Reads a single texel, with each coordinate clamped to 0..1023, and combines the
            // channels as the float overload does.
            Color data = tex.GetPixel(Mathf.Clamp(x, 0, 1023), Mathf.Clamp(y, 0, 1023));
            return data.g * 0.99609375f + data.r * 0.00390625f;
        }

        /// <summary>
        /// 求两条线段交点  参数 :线段A的两个点 点B的两个点
        /// </summary>
        /// <param name="pointA1"></param>
        /// <param name="pointA2"></param>
        /// <param name="pointB1"></param>
        /// <param name="pointB2"></param>
        /// <param name="crossPoint"></param>
        /// <returns></returns>
        public static bool LineIntersect(Vector2 pointA1, Vector2 pointA2, Vector2 pointB1, Vector2 pointB2, out Vector2 crossPoint)
        {
            // Works on the infinite lines through the points, not just the segments, so the
            // returned point may lie outside both. Near-vertical lines and parallel slopes are
            // judged with a 0.001 tolerance.
            float k1, k2;//分别是 A线段和 B线段的斜率
            float m, n;
            float xDiff_1 = pointA2.x - pointA1.x;
            float xDiff_2 = pointB2.x - pointB1.x;
           
            // A near-vertical first line fixes x. If both lines are near-vertical, they are
            // parallel and no point is returned.
            if (Mathf.Abs(xDiff_1) < 0.001f)
            {
                if (Mathf.Abs(xDiff_2) < 0.001f)
                {
                    crossPoint = Vector2.zero;
                    return false;
                }
                m = pointA1.x;//第一条线垂直于横轴， 线与线的交点 x 为第一条线的顶点 顶点坐标 为 x = m
                k2 = (pointB2.y - pointB1.y) / (pointB2.x - pointB1.x);
                n = m * k2 + (pointB1.y - k2 * pointB1.x);
                crossPoint = new Vector2(m, n);
                return true;
            }
            if (Mathf.Abs(xDiff_2) < 0.001f)
            {
                if (Mathf.Abs(xDiff_1) < 0.001f)
                {
                    crossPoint = Vector2.zero;
                    return false;
                }
                m = pointB1.x;//第二条线垂直于横轴， 线与线的交点 x 为第二条线的顶点  顶点坐标为 x = m
                k1 = (pointA2.y - pointA1.y) / (pointA2.x - pointA1.x);
                n = m * k1 + (pointA1.y - k1 * pointA1.x);
                crossPoint = new Vector2(m, n);
                return true;
            }
            // Example: A (0,0)-(2,2) and B (0,2)-(2,0) give k1 = 1 and k2 = -1, then m = 2 / 2 = 1
            // and n = 1, so crossPoint is (1,1).
            k1 = (pointA2.y - pointA1.y) / (pointA2.x - pointA1.x);
            k2 = (pointB2.y - pointB1.y) / (pointB2.x - pointB1.x);
            if (Mathf.Abs(k1 - k2) < 0.001f)//平行情况
            {
                crossPoint = Vector2.zero;
                return false;
            }
            m = (pointB1.y - pointB1.x * k2 - (pointA1.y - pointA1.x * k1)) / (k1 - k2);
            n = m * k2 + (pointB1.y - k2 * pointB1.x);
            crossPoint = new Vector2(m, n);
            return true;
        }
        /// <summary>
        /// 判断两个三角形是否相交，传入的两个平面各3个顶点
        /// </summary>
        /// <param name="tri1"></param>
        /// <param name="tri2"></param>
        /// <returns></returns>
        public static bool CheckTriangleNear(Vector3[] tri1, Vector3[] tri2)
        {
            // Returns true as soon as any vertex of tri1 lies within 0.0001 of any vertex of tri2;
            // the triangles are not compared in any other way.
            foreach (var item in tri1)
            {
                foreach (var item2 in tri2)
                {
                    if (Vector3.Distance(item, item2) < 0.0001f)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 计算线段 和 AABB 盒碰撞
        /// </summary>
        /// <param name="vec1"></param>
        /// <param name="vec2"></param>
        /// <param name="minPoint"></param>
        /// <param name="maxPoint"></param>
        /// <returns></returns>
        public static bool CheckSegmentCollideAABB(Vector3 vec1, Vector3 vec2, Vector3 minPoint, Vector3 maxPoint)
        {
            // [min, max] is the part of the segment, as a fraction from vec1 to vec2, that is
            // still inside the box; each axis can only narrow it.
            float min = 0;
            float max = 1;

            for (int i = 0; i < 3; ++i)
            {
                float axisMin, axisMax;
                if (!SutherlandCohenCalculate(vec1, vec2, minPoint, maxPoint, i, out axisMin, out axisMax))
                {
                    return false;
                }
                min = Mathf.Max(min, axisMin);
                max = Mathf.Min(max, axisMax);

                // An empty or single-point range means no overlap, so merely touching the box
                // gives false.
                if (min >= max)
                {
                    return false;
                }
            }
            return true;
        }

        internal static bool SutherlandCohenCalculate(Vector3 v1, Vector3 v2, Vector3 minP, Vector3 maxP, int axis, out float minCross, out float maxCross)
        {
            float axisMin;
            float axisMax;
            // Sorting the endpoint coordinates lets minValue and maxValue clip the segment's span
            // to the box slab on this axis.
            if (v1[axis] < v2[axis])
            {
                axisMin = v1[axis];
                axisMax = v2[axis];
            }
            else
            {
                axisMin = v2[axis];
                axisMax = v1[axis];
            }

            float minValue = Mathf.Max(axisMin, minP[axis]);
            float maxValue = Mathf.Min(axisMax, maxP[axis]);

            // A segment with a constant coordinate strictly inside the slab spans the whole range.
            if (axisMin == axisMax && axisMin > minP[axis] && axisMin < maxP[axis])
            {
                minCross = 0;
                maxCross = 1;
                return true;
            }

            // A segment that does not span this axis is rejected before the division by length.
            if (minValue >= maxValue)
            {
                minCross = 0;
                maxCross = 0;
                return false;
            }

            // Converts the clipped span back to fractions of the segment. With v1 at 0, v2 at 10
            // and a slab from 2 to 5, t0 is 0.2 and t1 is 0.5. Min and max restore the order when
            // the segment runs toward lower values.
            float length = v2[axis] - v1[axis];
            float t0 = (minValue - v1[axis]) / length;
            float t1 = (maxValue - v1[axis]) / length;
            minCross = Mathf.Min(t0, t1);
            maxCross = Mathf.Max(t0, t1);
            return true;
        }

    }
}
