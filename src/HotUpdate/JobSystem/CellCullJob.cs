/*
 * Decides for each cell of a flat grid of square chunks whether it should be drawn, writing 1 for
 * visible and 0 for culled into Result at the cell's index. Each parallel index is turned into a
 * column and row, the cell center is placed at height Y, and a horizontal range check runs first
 * so the six plane tests only run for cells within range.
 */
using HotUpdate;
using Unity.Collections;
using Unity.Jobs;
using UnityEngine;

namespace HotUpdate.JobSystem
{
    /// <summary>
    /// 根据视锥体剔除资源联合体chunk
    /// </summary>
    public struct CellCullJob : IJobParallelFor
    {
        /// <summary>
        /// One entry per grid cell; the scheduled length must not exceed it, and XCount must be
        /// non-zero because it divides the index.
        /// </summary>
        public NativeArray<byte> Result;

        public Plane PlaneA;
        public Plane PlaneB;
        public Plane PlaneC;
        public Plane PlaneD;
        public Plane PlaneE;
        public Plane PlaneF;
        public float Size;
        public float HalfSize;
        public float XMin;
        public float ZMin;
        public float Y;
        public int XCount;
        public Vector3 CameraPosition;
        public float MaxDistance;
        public void Execute(int index)
        {
            // Row-major decode: with XCount 5, index 7 gives z = 1 and x = 2, so the center lands
            // at XMin + 2.5 * Size, ZMin + 1.5 * Size.
            var z = index / XCount;
            var x = index - z * XCount;
            float xp = (x + 0.5f) * Size + XMin;
            float zp = (z + 0.5f) * Size + ZMin;
            float diffX = xp - CameraPosition.x;
            float diffZ = zp - CameraPosition.z;
            // Compared against a squared XZ distance, so MaxDistance is a squared range and height
            // is ignored; cells at or beyond it get 0 with no plane tests.
            if (diffX * diffX + diffZ * diffZ < MaxDistance)
            {
                var center = new Vector3(xp, Y, zp);
                var hs = HalfSize;
                // A cell survives only if its center lies at least HalfSize on the positive side
                // of every plane; the first failing plane writes 0 and returns, so later planes
                // are skipped.
                if (PlaneA.GetDistanceToPoint(center) < hs)
                {
                    Result[index] = 0;
                    return;
                }
                if (PlaneB.GetDistanceToPoint(center) < hs)
                {
                    Result[index] = 0;
                    return;
                }
                if (PlaneC.GetDistanceToPoint(center) < hs)
                {
                    Result[index] = 0;
                    return;
                }
                if (PlaneD.GetDistanceToPoint(center) < hs)
                {
                    Result[index] = 0;
                    return;
                }
                if (PlaneE.GetDistanceToPoint(center) < hs)
                {
                    Result[index] = 0;
                    return;
                }
                if (PlaneF.GetDistanceToPoint(center) < hs)
                {
                    Result[index] = 0;
                    return;
                }
                Result[index] = 1;
            }else
                Result[index]= 0;
        }

    }
}
