/*
 * Draws a fixed set of instance matrices with up to three mesh levels of detail, sorting the
 * instances into levels on a Unity job. Init builds the graphics wrapper from copied materials.
 * CreateJob caches the instance positions and fills the job with squared distances, six frustum
 * planes and the camera position, then schedules it over every instance. Update polls the handle
 * without blocking; once the job is done, CompleteJob turns the per-instance level codes into one
 * index list ordered high, middle, low, and the draw then uses those counts. DisposeJob or Dispose
 * must run to release the persistent native arrays.
 */
using System.Collections.Generic;
using HotUpdate.JobSystem;
using Unity.Collections;
using Unity.Jobs;
using UnityEngine;
using UnityEngine.Rendering;

namespace HotUpdate
{
    public class InstanceItemJob
    {
        public const int MAX_COUNT = 1023;
        public Mesh highMesh;
        public Material highMaterial;

        public Mesh middleMesh;
        public Material middleMaterial;

        public Mesh lowMesh;
        public Material lowMaterial;

        public Matrix4x4[] matrixArray;

        public float distanceStart;
        public float distanceEnd;
        public float cullLength;
        public float size;
        public ShadowCastingMode castShadow;
        public bool receivedShadow;
        public Plane[] planeArray;
        public int layer;
        public Camera currentCamera;
        public Camera editorSceneViewCamera;

        /// <summary>
        /// Stays null until Init succeeds, and while it is null Update does nothing but count
        /// frames.
        /// </summary>
        private InstanceGraphics instanceApi;
        private List<int> instanceIndex;
        private List<int> highIndexes;
        private List<int> middleIndexes;
        private List<int> lowIndexes;

        /// <summary>
        /// One slot per level built in Init, each holding how many consecutive entries of
        /// instanceIndex belong to that level.
        /// </summary>
        private int[] drawCount;
        private Matrix4x4[] forceDrawMatrixArray;

        private Vector3[] matrixPositionArray;

        private List<Matrix4x4> highMatrix;
        private List<Matrix4x4> middleMatrix;
        private List<Matrix4x4> lowMatrix;

        /// <summary>
        /// While true, CreateJob rebuilds the job parameters from the distance fields. After the
        /// first schedule, later changes to those fields take effect only after DisposeJob.
        /// </summary>
        private bool firstCreateJob = true;
        private InstanceLodJob job;
        private JobHandle jobHandle;
        private bool jobRunning;
        /// <summary>
        /// Counts Update calls since the last schedule, because CreateJob resets it to zero.
        /// </summary>
        private int frameIndex;

        public void Update(bool showOnUIModel)
        {
            frameIndex++;
            if (instanceApi == null)
            {
                return;
            }

            // This polls and never blocks. If the job is unfinished, the previous results are
            // drawn again.
            if (jobRunning && jobHandle.IsCompleted)
            {
                CompleteJob();
            }

            // Results are collected before this return, so the index lists stay current even while
            // drawing is suppressed.
            if (showOnUIModel)
            {
                return;
            }
            if(instanceApi.ForceOneMpb)
            {
                instanceApi.DrawInstance(forceDrawMatrixArray, drawCount);
            }
            else
            {
                instanceApi.Draw();
            }
        }

        public void DisposeJob()
        {
            // The job must finish before the native arrays it uses are disposed.
            if (jobRunning)
            {
                jobHandle.Complete();
            }

            if (job.Created)
            {
                job.VisibleArray.Dispose();
                job.PositionArray.Dispose();
                job.Created = false;
            }

            jobRunning = false;
            // Resetting the job and the flag makes the next CreateJob reread the distances and
            // allocate fresh arrays. The cached positions are kept.
            job = new InstanceLodJob();
            firstCreateJob = true;
        }

        public void Dispose()
        {
            DisposeJob();
            instanceApi?.Dispose();
        }

        public void Init()
        {
            // Without instancing support, instanceApi stays null, so Update never draws or
            // collects results.
            if (!SystemInfo.supportsInstancing)
            {
                return;
            }

            var meshList = new List<Mesh>(4);
            meshList.Add(highMesh);
            var materialList = new List<Material>(4);
            // Each material is copied, so the renderQueue and keyword changes below do not alter
            // the shared material assets.
            materialList.Add(new Material(highMaterial));

            if (middleMesh)
            {
                meshList.Add(middleMesh);
                materialList.Add(new Material(middleMaterial));
            }

            if (lowMesh)
            {
                meshList.Add(lowMesh);
                materialList.Add(new Material(lowMaterial));
            }

            // This is 1 to 3 depending on which optional meshes are set, and it fixes the length
            // of drawCount.
            int lodCount = materialList.Count;
            for (int i = 0; i < lodCount; i++)
            {
                var material = materialList[i];
                material.renderQueue += 1;
                if (QualitySettings.shadows != ShadowQuality.Disable)
                {
                    material.EnableKeyword("SHADOWS_SCREEN");
                }

                if (RenderSettings.fog)
                {
                    material.EnableKeyword("FOG_LINEAR");
                }

                material.EnableKeyword("DIRECTIONAL");
                material.EnableKeyword("LIGHTPROBE_SH");
            }

            instanceIndex = new List<int>(1024);
            highIndexes = new List<int>(512);
            middleIndexes = new List<int>(256);
            lowIndexes = new List<int>(256);

            drawCount = new int[lodCount];
            var count = matrixArray.Length;

            instanceApi = new InstanceGraphics();
            instanceApi.Init(meshList.ToArray(), materialList.ToArray(), matrixArray, count, ShadowCastingMode.Off, layer,
                currentCamera, editorSceneViewCamera, true);
            instanceApi.UpdateMaterialInstanceOffset(0);
            if(instanceApi.ForceOneMpb)
            {
                // Sized to the full instance count, because the compacted index list holds each
                // instance at most once.
                forceDrawMatrixArray = new Matrix4x4[matrixArray.Length];
            }
        }

        public void CreateJob()
        {
            if (matrixPositionArray == null)
            {
                // Each position comes from the matrix translation column. It is computed once and
                // kept across DisposeJob.
                var length = matrixArray.Length;
                matrixPositionArray = new Vector3[length];
                for (int i = 0; i < length; i++)
                {
                    matrixPositionArray[i].x = matrixArray[i].m03;
                    matrixPositionArray[i].y = matrixArray[i].m13;
                    matrixPositionArray[i].z = matrixArray[i].m23;
                }
            }

            if (firstCreateJob)
            {
                // Distances are stored squared. For example, a start of 10 and an end of 50 give
                // 100 and 2500, so SqrDistance is 2400.
                job = new InstanceLodJob()
                {
                    SqrDistanceStart = distanceStart * distanceStart,
                    SqrDistanceEnd = distanceEnd * distanceEnd,
                    CullLength = cullLength * cullLength
                };
                job.SqrDistance = job.SqrDistanceEnd - job.SqrDistanceStart;
                job.Size = size;
            }

            // The native arrays are allocated once and reused across schedules until DisposeJob
            // disposes them.
            if (!job.Created)
            {
                job.PositionArray = new NativeArray<Vector3>(matrixPositionArray, Allocator.Persistent);
                job.VisibleArray =
                    new NativeArray<byte>(matrixArray.Length, Allocator.Persistent, NativeArrayOptions.ClearMemory);
                job.Created = true;
            }

            // A job in flight still uses the arrays, so it is not rescheduled and its planes and
            // camera position stay as they were.
            if (jobRunning)
            {
                return;
            }

            // planeArray must hold at least six planes, and currentCamera must be set.
            job.PlaneA = planeArray[0];
            job.PlaneB = planeArray[1];
            job.PlaneC = planeArray[2];
            job.PlaneD = planeArray[3];
            job.PlaneE = planeArray[4];
            job.PlaneF = planeArray[5];
            job.CameraPosition = currentCamera.transform.position;

            firstCreateJob = false;
            // Batches of length / 8 give each worker about eight chunks; with fewer than eight
            // copies the batch size is one.
            jobHandle = job.Schedule(job.PositionArray.Length, Mathf.Max(1, job.PositionArray.Length / 8));
            jobRunning = true;
            frameIndex = 0;
        }

        private void RunNoJob()
        {
        }

        private void CompleteJob()
        {
            jobHandle.Complete();
            firstCreateJob = false;
            jobRunning = false;
            highIndexes.Clear();
            middleIndexes.Clear();
            lowIndexes.Clear();
            instanceIndex.Clear();

            var array = job.VisibleArray;
            int count = array.Length;
            // Codes 1, 2 and 3 pick the high, middle and low level, and any other value leaves the
            // instance undrawn. A missing middle or low material sends the instance to the nearest
            // finer level that has one.
            for (int i = 0; i < count; i++)
            {
                if (array[i] == 1)
                {
                    highIndexes.Add(i);
                    continue;
                }

                if (array[i] == 2)
                {
                    if (middleMaterial)
                    {
                        middleIndexes.Add(i);
                    }
                    else
                    {
                        highIndexes.Add(i);
                    }

                    continue;
                }

                if (array[i] == 3)
                {
                    if (lowMaterial)
                    {
                        lowIndexes.Add(i);
                    }
                    else if (middleMaterial)
                    {
                        middleIndexes.Add(i);
                    }
                    else
                    {
                        highIndexes.Add(i);
                    }
                }
            }

            // The order matters because the draw reads the list as consecutive runs whose lengths
            // are given by drawCount.
            instanceIndex.AddRange(highIndexes);
            instanceIndex.AddRange(middleIndexes);
            instanceIndex.AddRange(lowIndexes);
            drawCount[0] = highIndexes.Count;
            if (drawCount.Length == 2)
            {
                // With two levels, the second slot takes the larger list. For example, 40 middle
                // and 0 low instances give 40.
                drawCount[1] = Mathf.Max(middleIndexes.Count, lowIndexes.Count);
            }
            else if (drawCount.Length == 3)
            {
                drawCount[1] = middleIndexes.Count;
                drawCount[2] = lowIndexes.Count;
            }

            if(instanceApi.ForceOneMpb)
            {
                int forceOneMpbCount = 0;
                int inspectCount = instanceIndex.Count;
                // Matrices are copied in compacted order to the front of the array. Entries past
                // inspectCount keep values from earlier frames.
                for(int i = 0; i < inspectCount; i++)
                {
                    int forceIndex = instanceIndex[i];
                    forceDrawMatrixArray[forceOneMpbCount] = matrixArray[forceIndex];
                    forceOneMpbCount++;
                }
            }
            else
            {
                instanceApi.UpdateIndexesArray(instanceIndex, drawCount);
            }
        }
    }
}
