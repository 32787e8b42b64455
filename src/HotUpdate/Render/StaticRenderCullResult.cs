/*
 * Frustum-culls StaticRenderManager's static instances for a main camera plus extra cameras. A
 * Cull overload first stores six frustum planes and one culling mask per camera, main camera
 * first. Then DoJob runs a CullJob over persistent native arrays, or Do runs equivalent checks on
 * the main thread. Each calls the given CullResultAction once per camera with that camera's
 * visible instance indices. Init must run before DoJob, Dispose frees the arrays, and the result
 * list is reused, so a callback should not keep it past its own call.
 */
using System.Collections.Generic;
using HotUpdate.JobSystem;
using Unity.Collections;
using Unity.Jobs;
using UnityEngine;
using AOT;
namespace HotUpdate.Render
{
    public class StaticRenderCullResult
    {
        private readonly Plane[] tempPlanes = new Plane[6];
        /// <summary>
        /// Six consecutive planes per camera, in the same order as allCullMaskingLayers, so camera
        /// k's planes start at k * 6.
        /// </summary>
        private readonly List<Plane> allPlanes = new List<Plane>(32);
        private readonly List<int> allCullMaskingLayers = new List<int>(32);
        private readonly List<Camera> helpCameras = new List<Camera>();
        /// <summary>
        /// Reused for every callback and cleared before each camera's indices are collected.
        /// </summary>
        private readonly List<int> result = new List<int>(512); //这个数值表示在剔除结果中预设的静态物体数量, 可以调整

        private NativeArray<Plane> cameraPlanes;
        private NativeArray<int> cameraLayerMask;
        private NativeArray<short> cullResult;
        private CullJob job;
        private Camera mainCamera;
        private List<Camera> otherCameras;
        private bool hasCreateNativeArray;


        public void Init()
        {
            // 30 planes and 5 masks give room for five cameras in total, the main camera plus four
            // others, when DoJob copies them in.
            cameraPlanes = new NativeArray<Plane>(30, Allocator.Persistent);
            cameraLayerMask = new NativeArray<int>(5, Allocator.Persistent);
            // One short per instance per camera; DoJob grows it when the camera count times the
            // instance count exceeds this.
            cullResult = new NativeArray<short>(3072, Allocator.Persistent);
            hasCreateNativeArray = true;
        }

        public void Dispose()
        {
            // Skips disposal when Init never ran or Dispose already ran.
            if (hasCreateNativeArray)
            {
                cameraPlanes.Dispose();
                cameraLayerMask.Dispose();
                cullResult.Dispose();
            }

            hasCreateNativeArray = false;
        }

        public void Cull(Camera pMainCamera, List<Camera> pOtherCameras)
        {
            GeometryUtility.CalculateFrustumPlanes(pMainCamera, tempPlanes);
            allPlanes.Clear();
            allCullMaskingLayers.Clear();
            allPlanes.AddRange(tempPlanes);
            allCullMaskingLayers.Add(pMainCamera.cullingMask);
            foreach (var otherCamera in pOtherCameras)
            {
                GeometryUtility.CalculateFrustumPlanes(otherCamera, tempPlanes);
                allPlanes.AddRange(tempPlanes);
                // The cascade cameras' own masks keep only the unit layers they draw themselves
                // (CascadedShadow.RefreshCullingMask), so the static casters use the main camera's.
                allCullMaskingLayers.Add(pMainCamera.cullingMask);
            }

            mainCamera = pMainCamera;
            // Keeps a reference to the caller's list, which DoJob and Do read later to pick each
            // callback's camera.
            otherCameras = pOtherCameras;
        }

        /// <summary>
        /// Unlike the list overload, the second camera uses its own culling mask. It is wrapped in
        /// helpCameras so DoJob and Do treat both overloads the same way.
        /// </summary>
        public void Cull(Camera pMainCamera, Camera pOtherCamera)
        {
            GeometryUtility.CalculateFrustumPlanes(pMainCamera, tempPlanes);
            allPlanes.Clear();
            allCullMaskingLayers.Clear();
            allPlanes.AddRange(tempPlanes);
            allCullMaskingLayers.Add(pMainCamera.cullingMask);
            GeometryUtility.CalculateFrustumPlanes(pOtherCamera, tempPlanes);
            allPlanes.AddRange(tempPlanes);
            allCullMaskingLayers.Add(pOtherCamera.cullingMask);
            helpCameras.Clear();
            helpCameras.Add(pOtherCamera);

            mainCamera = pMainCamera;
            otherCameras = helpCameras;
        }

        public void DoJob(CullResultAction cullResultAction, float eyeRangeScale, bool createNativeArray = false,
            bool disposeNativeArray = false)
        {
            var renderManager = Singleton<StaticRenderManager>.Ins;
            var count = renderManager.Count;
            // For example, 3 cameras and 1500 instances need 4500 entries, more than 3072, so the
            // array is reallocated at 4500; it never shrinks.
            if (hasCreateNativeArray && (allCullMaskingLayers.Count * count > cullResult.Length))
            {
                cullResult.Dispose();
                cullResult = new NativeArray<short>(allCullMaskingLayers.Count * count, Allocator.Persistent);
            }

            for (int i = 0, length = allPlanes.Count; i < length; i++)
            {
                cameraPlanes[i] = allPlanes[i];
            }

            for (int i = 0, length = allCullMaskingLayers.Count; i < length; i++)
            {
                cameraLayerMask[i] = allCullMaskingLayers[i];
            }

            job.CameraPlanes = cameraPlanes;
            job.CameraLayerMask = cameraLayerMask;
            job.Result = cullResult;
            job.CameraPosition = mainCamera.transform.position;
            // Split is the slice length: camera k's results sit at k * count through k * count +
            // count - 1, as the reads below show.
            job.Split = count;
            job.EyeRangeScale = eyeRangeScale;

            // One job iteration per slot in cameraLayerMask with batch size 1; Complete blocks
            // until done so Result can be read right away.
            var jobHandle = job.Schedule(cameraLayerMask.Length, 1);
            jobHandle.Complete();

            result.Clear();
            for (var i = 0; i < count; i++)
            {
                var index = job.Result[i];
                // Only entries greater than zero are taken as instance indices.
                if (index > 0)
                {
                    result.Add(index);
                }
            }

            cullResultAction.Invoke(result, mainCamera);
            // Slice i, counting from 1, belongs to otherCameras[i - 1], so the loop runs up to and
            // including otherCameras.Count.
            for (int i = 1, length = otherCameras.Count; i <= length; i++)
            {
                result.Clear();
                for (var j = 0; j < count; j++)
                {
                    var index = job.Result[i * count + j];
                    if (index > 0)
                    {
                        result.Add(index);
                    }
                }

                cullResultAction.Invoke(result, otherCameras[i - 1]);
            }
        }

        /// <summary>
        /// Main-thread version of DoJob that tests every instance against each camera in turn. It
        /// reads allPlanes directly, so it needs no native arrays.
        /// </summary>
        public void Do(CullResultAction cullResultAction, float eyeRangeScale, bool createNativeArray = false,
            bool disposeNativeArray = false)
        {
            var renderManager = Singleton<StaticRenderManager>.Ins;
            var count = renderManager.Count;
            // Distance is measured from the main camera for every camera, including the extra
            // ones.
            var p = mainCamera.transform.position;

            for (int layerIdx = 0, layerLength = allCullMaskingLayers.Count; layerIdx < layerLength; layerIdx++)
            {
                // The start of this camera's six planes in allPlanes.
                var bits = layerIdx * 6;
                var cameraCullingMask = allCullMaskingLayers[layerIdx];
                var entirelyInside = false;
                result.Clear();
                for (var instanceIndex = 0; instanceIndex < renderManager.Count; instanceIndex++)
                {
                    // x is the instance's layer, and y is a bitmask of which camera slots may draw
                    // it. For example, y = 0b101 allows the main camera (slot 0) and the second
                    // extra camera (slot 2).
                    var instanceMask = renderManager.LayerAndCameraMasks[instanceIndex];
                    // xyz is the parent position and w the cull distance. For example, w = 50 with
                    // eyeRangeScale 1.2 keeps the instance only within 60 units of the main
                    // camera.
                    var pp = renderManager.ParentPositionAndCullDistance[instanceIndex];
                    var pv = new Vector3(pp.x - p.x, pp.y - p.y, pp.z - p.z);
                    var pm = pv.magnitude;
                    if ((instanceMask.y & (1 << layerIdx)) != 0 &&
                        (pm <= pp.w * eyeRangeScale) &&
                        ((cameraCullingMask & (1 << instanceMask.x)) != 0) &&
                        TestPlanesAABB(bits, renderManager.WorldSpaceBounds[instanceIndex], out entirelyInside))
                    {
                        result.Add(instanceIndex);
                    }
                }

                cullResultAction.Invoke(result, (layerIdx == 0) ? mainCamera : otherCameras[layerIdx - 1]);
            }
        }

        /// <summary>
        /// Box-versus-frustum test on the six planes from allPlanes[index]. The planes from
        /// CalculateFrustumPlanes face inward, so a positive distance means inside. The box's reach
        /// toward a plane is dot(extents, |normal|). For example, with extents (1,1,1), normal
        /// (0,1,0) and center distance -1.5, the sum is -0.5, so the box is fully outside and is
        /// rejected. At -0.5 the sum is 0.5, so the box is kept.
        /// </summary>
        public bool TestPlanesAABB(int index, Bounds bounds, out bool entirelyInside)
        {
            var insideCount = 0;
            var center = bounds.center;
            var extents = bounds.extents;
            for (var i = 0; i < 6; ++i)
            {
                var plane = allPlanes[index + i];
                var absLhs = plane.normal;
                absLhs.x = Mathf.Abs(absLhs.x);
                absLhs.y = Mathf.Abs(absLhs.y);
                absLhs.z = Mathf.Abs(absLhs.z);
                var distanceToPoint = plane.GetDistanceToPoint(center);
                var projectedExtent = Vector3.Dot(extents, absLhs);
                if (distanceToPoint + projectedExtent < 0f)
                {
                    entirelyInside = false;
                    return false;
                }

                // Counts planes the box lies fully in front of; all six means the box is wholly
                // inside the frustum.
                if (distanceToPoint > projectedExtent)
                {
                    ++insideCount;
                }
            }

            entirelyInside = insideCount == 6;

            return true;
        }
    }
}
