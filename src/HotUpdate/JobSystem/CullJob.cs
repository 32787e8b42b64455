/*
 * Filters the static objects held by StaticRenderManager for several cameras in parallel: each job
 * index is one camera, whose frustum planes sit in a contiguous block of CameraPlanes and whose
 * output is a slice of Split entries in Result. An object's slot in that slice holds the object's
 * own index when it passes the camera-mask, distance, layer and frustum tests, and -1 otherwise.
 * TestPlanesAABB does the box-versus-plane work, and a static overload applies it to a managed
 * plane array with a bitmask choosing which planes to test.
 */
using AOT;
using HotUpdate;
using Unity.Collections;
using Unity.Collections.LowLevel.Unsafe;
using Unity.Jobs;
using UnityEngine;

namespace HotUpdate.JobSystem
{
    /// <summary>
    /// 静态物体视锥体剔除Job
    /// </summary>
    public struct CullJob : IJobParallelFor
    {
        [ReadOnly] public NativeArray<Plane> CameraPlanes;
        [ReadOnly] public NativeArray<int> CameraLayerMask;
        /// <summary>
        /// Needed because each job writes a whole slice of Result rather than only its own index;
        /// slices stay apart only while manager.Count is at most Split.
        /// </summary>
        [NativeDisableContainerSafetyRestriction]
        [WriteOnly] public NativeArray<short> Result;
        public Vector3 CameraPosition;
        public int Split;
        public float EyeRangeScale;
        public void Execute(int index)
        {
            // All jobs read the same manager arrays, indexed by object i, and write only into
            // Result.
            StaticRenderManager manager = Singleton<StaticRenderManager>.Ins;
            //相机视锥体6个裁切平面的起始索引
            var index6 = index * StaticRenderConstValue.FrustumPlanesCount;
            int cameraSetlayer = CameraLayerMask[index];
            var useEarlierTest = false;
            // Camera 2 with Split 1000 writes Result[2000] up to Result[2000 + Count - 1].
            var resultStart = index * Split;
            for (int i = 0, count = manager.Count; i < count; i++)
            {
                var layerAndCameraMask = manager.LayerAndCameraMasks[i];
                var parentPositionAndCullDistance = manager.ParentPositionAndCullDistance[i];

                var diff = new Vector3(parentPositionAndCullDistance.x - CameraPosition.x, parentPositionAndCullDistance.y - CameraPosition.y, parentPositionAndCullDistance.z - CameraPosition.z);
                // Written first so every object's slot gets a value whether or not it passes the
                // tests below.
                Result[i + resultStart] = (short)-1;
                //相机和阴影经过这个过滤，实际每个物体可以被剔除2次以上
                if ((layerAndCameraMask.y & (1 << index)) == 0 ||
                    diff.magnitude > parentPositionAndCullDistance.w * EyeRangeScale ||
                    (cameraSetlayer & (1 << layerAndCameraMask.x)) == 0 ||
                    !TestPlanesAABB(index6, manager.WorldSpaceBounds[i], out useEarlierTest))
                {
                    continue;
                }
                Result[i + resultStart] = (short)i;
            }
        }
        /// <summary>
        /// r1 is the box extent projected onto the plane normal with absolute components, so p0 +
        /// r1 &lt; 0 means even the nearest corner is behind the plane. Example: extents (1,2,3),
        /// normal (0,-1,0) and center distance -3 give r1 = 2 and a sum of -1, so the box is
        /// rejected. p0 &gt; r1 means the whole box is in front of that plane, and entirelyInside
        /// is true only when that holds for all planes.
        /// </summary>
        public bool TestPlanesAABB(int index, Bounds bounds, out bool entirelyInside)
        {
            var planeC = 0;
            var bcenter = bounds.center;
            var bextents = bounds.extents;

            for (var i = 0; i < StaticRenderConstValue.FrustumPlanesCount; i++)
            {
                Plane plane = CameraPlanes[index + i];
                var normal = plane.normal;
                normal.x = Mathf.Abs(normal.x);
                normal.y = Mathf.Abs(normal.y);
                normal.z = Mathf.Abs(normal.z);
                var p0 = plane.GetDistanceToPoint(bcenter);
                var r1 = Vector3.Dot(bextents, normal);
                //p0 + r1 小于0，完全不相交在包围盒之外  大于0，可能相交或者完全包含
                if (p0 + r1 < 0.0f)
                {
                    entirelyInside = false;
                    return false;
                }

                //在内部
                if (p0 > r1)
                {
                    planeC++;
                }
            }

            //平面全部包含
            entirelyInside = planeC == StaticRenderConstValue.FrustumPlanesCount;
            return true;
        }
        /// <summary>
        /// Same test over a managed array, but only planes whose bit is set in planeMask are
        /// checked: bit k selects planes[k], since planeIndexFlag advances once for each doubling
        /// of i, so mask 0b101 tests planes[0] and planes[2]. entirelyInside compares against
        /// planes.Length, so it can be true only when every plane in the array was tested. Set bits
        /// must not reach past the end of the array.
        /// </summary>
        public static bool TestPlanesAABB(Plane[] planes, int planeMask, Bounds bounds, out bool entirelyInside)
        {
            //renderers可能物体在Camera.planes外面
            var planeIndexFlag = 0;
            var planeC = 0;
            var bcenter = bounds.center;
            var bextents = bounds.extents;

            // i runs 1, 2, 4, ... and stops once it exceeds planeMask, so planes above the highest
            // set bit are never visited; a mask of 0 tests nothing and returns true.
            for (var i = 1; i <= planeMask; i += i)
            {
                //ture表明必须判断这个平面是否和物体包围盒相交
                if ((planeMask & i) != 0)
                {
                    Plane plane = planes[planeIndexFlag];
                    var normal = plane.normal;
                    normal.x = Mathf.Abs(normal.x);
                    normal.y = Mathf.Abs(normal.y);
                    normal.z = Mathf.Abs(normal.z);
                    var p0 = plane.GetDistanceToPoint(bcenter);
                    var r1 = Vector3.Dot(bextents, normal);
                    //p0 + r1 小于0，完全不相交在包围盒之外  大于0，可能相交或者完全包含
                    if (p0 + r1 < 0.0f)
                    {
                        entirelyInside = false;
                        return false;
                    }

                    //在内部
                    if (p0 > r1)
                    {
                        planeC++;
                    }
                }
                planeIndexFlag++;
            }
            //平面全部包含
            entirelyInside = planeC == planes.Length;
            return true;
        }
    }
}
