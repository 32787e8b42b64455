/*
 * Samples points along Bezier curves for drawing or moving along UI paths. The private helper
 * evaluates a quadratic curve from its weighted-sum form and feeds GetBeizerList. The
 * GetPathPoints overloads build each point by repeated linear interpolation (de Casteljau), over
 * either three points or five points (start, three centres, end). No state is kept, and every call
 * allocates and returns a new array.
 */
using UnityEngine;

namespace HotUpdate
{
    /// <summary>
    /// 贝塞尔曲线辅助功能
    /// </summary>
    public static class BezierUtil
    {
        /// <summary>
        /// 计算贝塞尔曲线上的某个点
        /// </summary>
        /// <param name="t">【 t表示二次贝塞尔曲线的百分比 0=起点 1=终点】</param>
        /// <param name="p0">进行二次贝塞尔的第一个点</param>
        /// <param name="p1">进行二次贝塞尔的第二个点</param>
        /// <param name="p2">进行二次贝塞尔的第三个点</param>
        /// <returns></returns>
        private static Vector3 CalculateCubicBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2)
        {
            // 计算二次贝塞尔
            float u = 1 - t;
            // With u = 1 - t this is (1-t)^2·p0 + 2(1-t)t·p1 + t^2·p2, so t = 0 gives p0 and t = 1
            // gives p2. At t = 0.5 the weights are 0.25, 0.5 and 0.25, which places the point
            // halfway between p1 and the midpoint of p0 and p2.
            return u * u * p0 + 2 * u * t * p1 + t * t * p2;
        }

        /// <summary>
        /// 书写方便 UI三点 贝塞尔曲线
        /// </summary>
        /// <param name="startPoint">开始点</param>
        /// <param name="controlPoint">中心点</param>
        /// <param name="endPoint">结束点</param>
        /// <param name="segmentNum">绘制次数</param>
        /// <returns></returns>
        public static Vector3[] GetBeizerList(Vector3 startPoint, Vector3 controlPoint, Vector3 endPoint, int segmentNum)
        {
            // Holds exactly segmentNum points. A segmentNum of 0 yields an empty array, and a
            // negative one makes the allocation throw.
            Vector3[] path = new Vector3[segmentNum];
            // The loop starts at 1, so t runs from 1/n to 1: the start point itself is never
            // included, while the end point always is. For segmentNum = 4 the samples are t =
            // 0.25, 0.5, 0.75 and 1.0.
            for (int i = 1; i <= segmentNum; i++)
            {
                Vector3 point = CalculateCubicBezierPoint(i / (float)segmentNum, startPoint, controlPoint, endPoint);
                // Shifts the 1-based step into the 0-based array slot.
                path[i - 1] = point;
            }

            return path;
        }

        /// <summary>
        /// 书写方便 UI三点 贝塞尔曲线
        /// </summary>
        /// <param name="start">开始点</param>
        /// <param name="end">结束点</param>
        /// <param name="threeCenterPosArr">三个中心点</param>
        /// <param name="needPointNumber">需要的点位置</param>
        /// <returns></returns>
        public static Vector3[] GetPathPoints(Transform start, Transform end, Transform[] threeCenterPosArr, int needPointNumber = 20)
        {
            // Copied to float so that i / pointNumber is a floating division; with integer
            // division every t except the last would be 0.
            float pointNumber = needPointNumber;
            // Has needPointNumber + 1 slots because both ends are sampled. With the default 20, t
            // steps 0, 0.05, ..., 1, so index 0 is the start and index 20 is the end.
            Vector3[] posArr = new Vector3[needPointNumber + 1];
            for (int i = 0; i <= needPointNumber; i++)
            {
                // First de Casteljau level: interpolates each of the four edges between the five
                // control points (start, centre 0, centre 1, centre 2, end) at the same t.
                // threeCenterPosArr needs at least three entries or the indexing throws.
                Vector3 AB = Vector3.Lerp(start.position, threeCenterPosArr[0].position, i / pointNumber);
                Vector3 BC = Vector3.Lerp(threeCenterPosArr[0].position, threeCenterPosArr[1].position, i / pointNumber);
                Vector3 CD = Vector3.Lerp(threeCenterPosArr[1].position, threeCenterPosArr[2].position, i / pointNumber);
                Vector3 DE = Vector3.Lerp(threeCenterPosArr[2].position, end.position, i / pointNumber);



                // Second level folds the four edge points into three.
                Vector3 ABBC = Vector3.Lerp(AB, BC, i / pointNumber);
                Vector3 BCCD = Vector3.Lerp(BC, CD, i / pointNumber);
                Vector3 CDDE = Vector3.Lerp(CD, DE, i / pointNumber);



                // The third and fourth levels fold three points into two and then into one. The
                // result is the quartic curve point, equal to the five control points weighted by
                // (1-t)^4, 4(1-t)^3·t, 6(1-t)^2·t^2, 4(1-t)·t^3 and t^4.
                Vector3 ABBCBCCD = Vector3.Lerp(ABBC, BCCD, i / pointNumber);
                Vector3 BCCDCDDE = Vector3.Lerp(BCCD, CDDE, i / pointNumber);
                Vector3 End = Vector3.Lerp(ABBCBCCD, BCCDCDDE, i / pointNumber);

                posArr[i] = End;
            }
            return posArr;

        }

        /// <summary>
        /// 书写方便 UI三点 贝塞尔曲线
        /// </summary>
        /// <param name="startPos">开始点</param>
        /// <param name="endPos">结束点</param>
        /// <param name="threeCenterPosArr">三个中心点</param>
        /// <param name="needPointNumber">需要的点位置</param>
        /// <returns></returns>
        public static Vector3[] GetPathPoints(Vector3 startPos, Vector3 endPos, Vector3[] threeCenterPosArr, int needPointNumber = 20)
        {
            // Same five-point construction as the Transform overload, but it takes the positions
            // directly.
            float pointNumber = needPointNumber;
            Vector3[] posArr = new Vector3[needPointNumber + 1];
            // The bound compares the int counter against the float copy; for whole counts this
            // gives the same needPointNumber + 1 iterations as the other overloads.
            for (int i = 0; i <= pointNumber; i++)
            {
                Vector3 AB = Vector3.Lerp(startPos, threeCenterPosArr[0], i / pointNumber);
                Vector3 BC = Vector3.Lerp(threeCenterPosArr[0], threeCenterPosArr[1], i / pointNumber);
                Vector3 CD = Vector3.Lerp(threeCenterPosArr[1], threeCenterPosArr[2], i / pointNumber);
                Vector3 DE = Vector3.Lerp(threeCenterPosArr[2], endPos, i / pointNumber);



                Vector3 ABBC = Vector3.Lerp(AB, BC, i / pointNumber);
                Vector3 BCCD = Vector3.Lerp(BC, CD, i / pointNumber);
                Vector3 CDDE = Vector3.Lerp(CD, DE, i / pointNumber);



                Vector3 ABBCBCCD = Vector3.Lerp(ABBC, BCCD, i / pointNumber);
                Vector3 BCCDCDDE = Vector3.Lerp(BCCD, CDDE, i / pointNumber);
                Vector3 End = Vector3.Lerp(ABBCBCCD, BCCDCDDE, i / pointNumber);

                posArr[i] = End;
            }
            return posArr;

        }

        /// <summary>
        /// 书写方便 UI三点 贝塞尔曲线
        /// </summary>
        /// <param name="startPos">开始点</param>
        /// <param name="endPos">结束点</param>
        /// <param name="centerPos">中心点</param>
        /// <param name="needPointNumber">需要的点位置</param>
        /// <returns></returns>
        public static Vector3[] GetPathPoints(Vector3 startPos, Vector3 endPos, Vector3 centerPos, int needPointNumber = 20)
        {
            float pointNumber = needPointNumber;
            Vector3[] posArr = new Vector3[needPointNumber + 1];
            for (int i = 0; i <= needPointNumber; i++)
            {
                // Two interpolation levels give the same quadratic curve as
                // CalculateCubicBezierPoint. Unlike GetBeizerList, this includes t = 0, so it
                // returns needPointNumber + 1 points beginning with startPos and ending with
                // endPos.
                Vector3 AB = Vector3.Lerp(startPos, centerPos, i / pointNumber);
                Vector3 BC = Vector3.Lerp(centerPos, endPos, i / pointNumber);
                Vector3 End = Vector3.Lerp(AB, BC, i / pointNumber);
                posArr[i] = End;
            }
            return posArr;
        }
    }
}
