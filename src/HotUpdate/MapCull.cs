using System.Collections.Generic;
using Unity.Collections;
using Unity.Jobs;
using UnityEngine;
using HotUpdate.JobSystem;

namespace HotUpdate
{
    /// <summary>
    /// Culls map grid cells against the camera frustum, either on the main thread or as a parallel
    /// job, and decides item visibility by distance. Init must run before any other method.
    /// </summary>
    public class MapCull
    {
        MapInfo mapInfo = null;

        private float radius;
        private float maxDistance;

        private float cellSize;
        private float halfSize;
        private float xMin;//setting albation x min
        private float zMin;//setting alabation z min

        private int xCount;
        private int zCount;

        private int cellCount;//All albation cells (equal to mapInfo cell count)

        public void Init(MapInfo info)//init albation info
        {
            mapInfo = info;
            cellSize = mapInfo.cellSize;
            xCount = mapInfo.xCellCount;
            zCount = mapInfo.zCellCount;
            // Sqrt of cellSize squared is just |cellSize|, so halfSize is minus half a cell. For
            // example, cellSize 4 gives -2, so a cell centre up to 2 units outside a plane still
            // counts as visible.
            halfSize = Mathf.Sqrt(cellSize * cellSize) * -0.5f;
            cellCount = mapInfo.CellCount;
            xMin = mapInfo.originPos.x;
            // The grid's z origin is stored in the y field of the 2D originPos.
            zMin = mapInfo.originPos.y;
        }

        /// <summary>
        /// update camera's info
        /// </summary>
        /// <param name="far">camera's far plane</param>
        /// <param name="near">camera's near plane</param>
        /// <param name="fov">camera's fov</param>
        /// <param name="whRatio">camera's w/h</param>
        public void UpdateCameraSetting(float far, float near, float fov, float whRatio)
        {
            // This is the depth span of the frustum. Height and width are half-extent style sizes
            // derived from the half FOV across that span.
            float nearAndfar = far - near;
            float height = nearAndfar * Mathf.Tan(fov * 0.5f * Mathf.Deg2Rad);
            float width = height * whRatio;

            #region radius
            Vector3 nearCenter = new Vector3(0, 0, near + nearAndfar * 0.5f);
            Vector3 farCorner = new Vector3(width, height, nearAndfar);
            #endregion

            float cellSize = mapInfo.cellSize;

            // This is the radius of a sphere around the mid-depth centre that reaches the far
            // corner. It is used to pre-filter cells before the plane tests.
            radius = Vector3.Distance(farCorner, nearCenter);

            // This is stored squared so it can be compared with squared distances without a sqrt.
            // The 1.7 cell margin lets cells whose centre lies just outside the sphere still pass.
            // For example, cellSize 2 and radius 50 give (3.4+50)^2 ≈ 2851.6.
            maxDistance = (1.7f * cellSize + radius) * (1.7f * cellSize + radius);
        }

        /// <summary>
        /// update cell cull with Cpu
        /// </summary>
        /// <param name="transform"> camera's transform</param>
        /// <param name="cells">visible blocking grid name set</param>
        public void UpdateCellCull(Transform transform, HashSet<int> cells, Plane[] planes, float y)
        {
            Vector3 forward = transform.forward.normalized;
            // The sphere centre is pushed forward by radius from the camera, so the cull disc sits
            // ahead of the view, not on the camera.
            Vector3 cameraPositon = transform.position + forward * radius;

            float x, z;
            for (int i = 0; i < xCount; i++)
            {
                x = (i + 0.5f) * cellSize + xMin;
                for (int j = 0; j < zCount; j++)
                {
                    z = (j + 0.5f) * cellSize + zMin;

                    // This is a cheap squared XZ distance test, done before the six plane tests.
                    if ((x - cameraPositon.x) * (x - cameraPositon.x) + (z - cameraPositon.z) * (z - cameraPositon.z) < maxDistance)
                    {
                        // The key is row-major with x fastest, j*xCount+i, and matches the index
                        // the job writes.
                        int key = j * xCount + i;
                        if (key < cellCount)
                        {
                            Vector3 pos = new Vector3();
                            pos.Set(x, y, z);
                            // planes must hold six frustum planes. A cell is dropped if its centre
                            // is more than half a cell behind any one plane.
                            if (!(planes[0].GetDistanceToPoint(pos) < halfSize || planes[1].GetDistanceToPoint(pos) < halfSize || planes[2].GetDistanceToPoint(pos) < halfSize || planes[3].GetDistanceToPoint(pos) < halfSize || planes[4].GetDistanceToPoint(pos) < halfSize || planes[5].GetDistanceToPoint(pos) < halfSize))
                            {
                                cells.Add(key);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// update cell cull with Job system
        /// </summary>
        /// <param name="transform"> camera's transform</param>
        /// <param name="cells">visible blocking grid name set</param>
        public void UpdateCellCullJob(Transform transform, HashSet<int> cells, Plane[] planes, float y)
        {
            Vector3 forward = transform.forward.normalized;
            Vector3 cameraPositon = transform.position + forward * radius;

            var cellCullJob = new CellCullJob()
            {
                CameraPosition = cameraPositon,
                Size = cellSize,
                HalfSize = halfSize,
                MaxDistance = maxDistance,

                XCount = xCount,
                XMin = xMin,
                ZMin = zMin,

                Y = y,

                PlaneA = planes[0],
                PlaneB = planes[1],
                PlaneC = planes[2],
                PlaneD = planes[3],
                PlaneE = planes[4],
                PlaneF = planes[5]
            };

            // UninitializedMemory is only valid because the job writes every index in
            // 0..cellCount.
            NativeArray<byte> result = new NativeArray<byte>(cellCount, Allocator.TempJob, NativeArrayOptions.UninitializedMemory);
            cellCullJob.Result = result;

            // The batch size is cellCount/8, at least one. Complete is called right away, so this
            // blocks the main thread until every cell is tested.
            JobHandle jobHandle = cellCullJob.Schedule(cellCount, Mathf.Max(1, cellCount / 8));

            jobHandle.Complete();

            //update camera cull cell name
            for (int i = 0; i < cellCount; i++)
            {
                if (result[i] == 1 && i <= mapInfo.CellCount)
                    cells.Add(i);
            }

            // The TempJob allocation must be disposed in the same frame, or Unity reports a leak.
            result.Dispose();
        }

        /// <summary>
        /// update item's range of visibility(tiny things
        /// </summary>
        /// <param name="openCells">opened cell list to check</param>
        /// <param name="showItems">need to show item set</param>
        /// <param name="hideItems">need to hide item set</param>
        /// <param name="cameraPosition">mian camera position</param>
        public void UpdateItemRangeOfVisibility(List<MapCellInfo> openCells, HashSet<int> showItems, HashSet<int> hideItems, Vector3 cameraPosition)
        {
            foreach (MapCellInfo cellInfo in openCells)
            {
                foreach (int itemIndex in cellInfo.itemsNum)
                {
                    // An item shared by several open cells is tested only once per call. Callers
                    // must clear both sets between frames, or old decisions stick.
                    if (showItems.Contains(itemIndex) || hideItems.Contains(itemIndex)) continue;
                    MapItemInfo itemInfo = mapInfo.items[itemIndex];
                    // The test uses rangeOfVisibility*8 as a linear distance, so the default 1000
                    // gives 8000 units.
                    if ((itemInfo.pos.ToVector3() - cameraPosition).magnitude > itemInfo.rangeOfVisibility * 8)
                        hideItems.Add(itemIndex);
                    else
                        showItems.Add(itemIndex);
                }
            }
        }

        /// <summary>
        /// update item's range of visibility(tiny things
        /// </summary>
        /// <param name="openCells">opened cell list to check</param>
        /// <param name="cameraPosition">mian camera position</param>
        /// <param name="callback">callback by RangeOfVisibilityEvent</param>
        public void UpdateItemRangeOfVisibility(List<MapCellInfo> openCells, Vector3 cameraPosition, float SqrEyeRangeScale, RangeOfVisibilityAction callback)
        {
            MapCellInfo cellInfo;
            List<int> itemNumList;
            MapItemInfo itemInfo;
            MapItemInfo[] items = mapInfo.items;
            for (int n = 0, loopLength = openCells.Count; n < loopLength; n++)
            {
                cellInfo = openCells[n];
                itemNumList = cellInfo.itemsNum;
                for (int i = 0, il = itemNumList.Count; i < il; i++)
                {
                    itemInfo = items[itemNumList[i]];
                    callback(cellInfo, itemInfo, (itemInfo.pos.ToVector3() - cameraPosition).sqrMagnitude > (itemInfo.rangeOfVisibility * itemInfo.rangeOfVisibility * 100f * SqrEyeRangeScale));
                }
            }
        }

    }
}
