/*
 * Turns serialized transforms into instance matrices for component.Fixture and groups them into
 * InstanceItemJob objects. Each job takes at most 1023 matrices and shares the component's high,
 * middle and low LOD meshes, materials, LOD distances and cull length. Init must create the job
 * list before CreateJob fills it, and CreateJob hides the original renderers once the jobs exist.
 * Update copies the map's planes into every job and calls CreateJob on each when the map flags a
 * cell change or on the first update, then calls Update on each job every frame. OnDisable
 * disposes job data but keeps the jobs, so the next Update rebuilds them.
 */
using AOT;
using System.Collections.Generic;
using LitJson;
using UnityEngine;


namespace HotUpdate
{
    /// <summary>
    /// 管线实例化
    /// </summary>
    public class InstanceItemBehaviour : IUEventNormal
    {
        /// <summary>
        /// Created in Init. AddJob adds to it and Update skips work while it is null, so Init has
        /// to run before CreateJob.
        /// </summary>
        private List<InstanceItemJob> jobs;
        private Transform cameraTransform;

        private Camera currentCamera;
        private Map currentMap;

        /// <summary>
        /// Largest number of matrices given to one InstanceItemJob.
        /// </summary>
        private const int MAX_SIZE = 1023;
        private readonly MapItemInfoComponent component;

        public InstanceItemBehaviour(MapItemInfoComponent component, UnityObjectEventWrap wrap)
        {
            this.component = component;
            wrap.Register(this);
        }


        /// <summary>
        /// Resets firstToUpdate so the next Update rebuilds every job's data with the current
        /// planes.
        /// </summary>
        public void CreateJob(byte[] bytes, Camera pCamera, Map pMap)
        {
            currentCamera = pCamera;
            currentMap = pMap;
            firstToUpdate = true;
            cameraTransform = currentCamera.transform;
            

            int index = 0;
            TransformDefine[] transforms = SerializeMap.DeSerializeTransformDefine(bytes, index, 0);
            int count = transforms.Length;
            int s = 0;
            Matrix4x4[] matrix4X4S = null;
            // A new chunk starts at every multiple of 1023, and the finished one is passed to
            // AddJob. For example, 2500 transforms give chunks of 1023, 1023 and 454. On the first
            // pass the array is still null, and AddJob ignores it.
            for (int i = 0; i < count; i++)
            {
                if (i % MAX_SIZE == 0)
                {
                    AddJob(matrix4X4S); //上一个批次加入
                    matrix4X4S = new Matrix4x4[Mathf.Min(MAX_SIZE, count - i)];
                    s = 0;
                }

                TransformDefine tan = transforms[i];
                Vector3 p = new Vector3(tan.PositionX, tan.PositionY, tan.PositionZ);
                Quaternion q = new Quaternion(tan.RotationX, tan.RotationY, tan.RotationZ, tan.RotationW);
                Vector3 sca = new Vector3(tan.ScaleX, tan.ScaleY, tan.ScaleZ);
                if (matrix4X4S != null)
                    matrix4X4S[s++].SetTRS(p, q, sca);
            }

            // Checks each LOD filter that is present. On a missing mesh it returns before the last
            // chunk is added and before the renderers are hidden, so the original renderers stay
            // visible.
            if (component.HighMeshFilter && !component.HighMeshFilter.sharedMesh)
            {
                LogUtil.LogError($"{component.HighMeshFilter} HighMeshFilter Mesh is null");
                return;
            }

            if (component.MiddleMeshFilter && !component.MiddleMeshFilter.sharedMesh)
            {
                LogUtil.LogError($"{component.MiddleMeshFilter} MiddleMeshFilter Mesh is null");
                return;
            }

            if (component.LowMeshFilter && !component.LowMeshFilter.sharedMesh)
            {
                LogUtil.LogError($"{component.LowMeshFilter} LowMeshFilter Mesh is null");
                return;
            }

            // Adds the last, possibly partial, chunk that the loop did not flush.
            AddJob(matrix4X4S);

            component.HighRenderer.enabled = false;

            if (component.MiddleRenderer)
            {
                component.MiddleRenderer.enabled = false;
            }

            if (component.LowRenderer)
            {
                component.LowRenderer.enabled = false;
            }
        }

        public void Init()
        {
            jobs = new List<InstanceItemJob>();
        }

        public void Reset()
        {
        }

        public void OnEnable()
        {
        }

        public void OnDisable()
        {
            // Job data is released but the jobs stay in the list. firstToUpdate makes the next
            // Update call CreateJob on them again.
            firstToUpdate = true;
            DisposeJobs();
        }

        public void OnDestroy()
        {
            if (jobs != null)
            {
                foreach (var jo in jobs)
                {
                    jo.Dispose();
                }
            }

            jobs = null;
        }

        //首次Update调用
        private bool firstToUpdate = true;

        public void Update()
        {
            if (cameraTransform && jobs != null)
            {
                // Job data is rebuilt only when open cells change or right after CreateJob or
                // OnDisable. Per-frame Update still runs on every job with the map's ShowOnUIModel
                // flag.
                if (currentMap.UpdateOpenCellInfo || firstToUpdate)
                {
                    for (int i = 0, max = jobs.Count; i < max; i++)
                    {
                        jobs[i].planeArray = currentMap.PlaneArray;
                        jobs[i].CreateJob();
                    }
                }

                for (int i = 0, max = jobs.Count; i < max; i++)
                {
                    jobs[i].Update(currentMap.ShowOnUIModel);
                }

                firstToUpdate = false;
            }
        }

        private void AddJob(Matrix4x4[] matrix4X4S)
        {
            if (matrix4X4S == null || matrix4X4S.Length == 0)
                return;

            // Every job shares the component's high LOD mesh and material, LOD distances and
            // layer. The cull length is EyeDistance times eyeRangeScale, not squared.
            InstanceItemJob ii = new InstanceItemJob()
            {
                currentCamera = currentCamera,
                editorSceneViewCamera = currentMap.EditorSceneViewCamera,
                distanceStart = component.LodStart,
                distanceEnd = component.LodEnd,
                cullLength = component.EyeDistance * currentMap.eyeRangeScale,
                matrixArray = matrix4X4S,
                highMesh = component.HighMeshFilter.sharedMesh,
                highMaterial = component.HighRenderer.sharedMaterial,
                castShadow = component.HighRenderer.shadowCastingMode,
                receivedShadow = component.HighRenderer.receiveShadows,
                size = component.Size,
                planeArray = new Plane[6],
                layer = component.Fixture.gameObject.layer
            };
            // Middle and low LOD data are filled only when those renderers exist, and are left
            // unset otherwise.
            if (component.MiddleRenderer)
            {
                ii.middleMesh = component.MiddleMeshFilter.sharedMesh;
                ii.middleMaterial = component.MiddleRenderer.sharedMaterial;
            }

            if (component.LowRenderer)
            {
                ii.lowMesh = component.LowMeshFilter.sharedMesh;
                ii.lowMaterial = component.LowRenderer.sharedMaterial;
            }

            ii.Init();
            jobs.Add(ii);
        }

        private void DisposeJobs()
        {
            if (jobs != null)
            {
                foreach (var jo in jobs)
                {
                    jo.DisposeJob();
                }
            }
        }
    }
}
