/*
 * Reads a packed byte blob with per-instance transforms, lightmap scale and offset values, one
 * lightmap index per material, and a table mapping map cells to instance indices, and uses it to
 * draw copies of the child meshes under component.Fixture with GPU instancing. One CreateJob
 * overload gives each instance to StaticRenderManager. The camera-and-map overload prepares
 * per-renderer materials and per-instance matrices for an InstanceGraphics. After that, Update
 * recomputes the visible instance set from open, nearby map cells whenever the map flags a change
 * or on the first update, then draws every frame. InstanceGraphics spreads instances over passes
 * and property blocks of 32, 128 or 256 entries, keeps indirect draw arguments in a ComputeBuffer
 * and issues DrawMeshInstancedIndirect.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using LitJson;
using UnityEngine;
using AOT;
using UnityEngine.Rendering;

namespace HotUpdate
{
    public class GpuInstanceObject : IUEventNormal
    {
        /// <summary>
        /// Shader property IDs that receive the lightmap, directional lightmap and shadow-mask
        /// textures chosen for each material in the camera-and-map CreateJob.
        /// </summary>
        private static readonly int UNITY_LIGHTMAP_ID = Shader.PropertyToID("instance_unity_Lightmap");
        private static readonly int UNITY_LIGHTMAP_IND_ID = Shader.PropertyToID("instance_unity_LightmapInd");
        private static readonly int UNITY_SHADOW_MASK_ID = Shader.PropertyToID("instance_unity_ShadowMask");

        private static readonly int CUTOFF = Shader.PropertyToID("_Cutoff");

        private Camera currentCamera;
        private Map currentMap;
        /// <summary>
        /// Eye distance times the map's eyeRangeScale, squared. UpdateOpenCell compares each cell's
        /// GetCellDistance result against this value.
        /// </summary>
        private float sqrCellCullDistance;

        /// <summary>
        /// Cells accepted in the current UpdateOpenCell pass, in table order. The list is cleared
        /// and reused so it does not allocate each time.
        /// </summary>
        private readonly List<int> currentOpenCell = new List<int>(64);

        /// <summary>
        /// Copy of the previous accepted cell list. UpdateOpenCell compares against it so the index
        /// upload can be skipped when nothing changed.
        /// </summary>
        private readonly List<int> lastOpenCell = new List<int>(64);

        /// <summary>
        /// Stays null until the camera-and-map CreateJob runs, so UpdateOpenCell also uses it as a
        /// readiness check. Being a set, it merges an instance listed under several open cells into
        /// one entry.
        /// </summary>
        private HashSet<int> curInstanceHashSet;

        /// <summary>
        /// Its Cell array and Indexes array are parallel: Indexes[i] lists the instance indices
        /// that belong to Cell[i].
        /// </summary>
        private CellIncludeIndex cellIncludeIndex;

        //首次Update调用
        private bool firstToUpdate = true;
        /// <summary>
        /// Null until the camera-and-map CreateJob gets past its checks; while it is null, Update
        /// does nothing.
        /// </summary>
        private InstanceGraphics instanceApi;
        private readonly MapItemInfoComponent component;

        /// <summary>
        /// Registering with the wrap routes the lifecycle calls below (Update, OnDisable, OnDestroy
        /// and so on) to this object.
        /// </summary>
        public GpuInstanceObject(MapItemInfoComponent component, UnityObjectEventWrap wrap)
        {
            this.component = component;
            wrap.Register(this);
        }

        public void Init()
        {
        }

        public void Reset()
        {
        }

        public void OnEnable()
        {
        }

        /// <summary>
        /// Forces the next Update to rebuild the visible cell set, because map state may change
        /// while the object is disabled.
        /// </summary>
        public void OnDisable()
        {
            firstToUpdate = true;
        }

        /// <summary>
        /// Hands every instance to StaticRenderManager instead of drawing it here. Each blob
        /// section is a 4-byte count followed by that many bytes, and the count is also used to
        /// advance the read offset.
        /// </summary>
        public void CreateJob(byte[] bytes)
        {
            int index = 0;
            var count = BitConverter.ToInt32(bytes, index);
            index += 4;
            TransformDefine[] transforms = SerializeMap.DeSerializeTransformDefine(bytes, index, count);
            index += count;
            count = BitConverter.ToInt32(bytes, index);
            index += 4;
            LightMapParamDefine[] lightMapParams = SerializeMap.DeSerializeLightMapParamDefine(bytes, index, count);
            index += count;
            count = BitConverter.ToInt32(bytes, index);
            index += 4;
            LightMapInxDefine[] lightMapInx = SerializeMap.DeSerializeLightMapInxDefine(bytes, index, count);
            index += count;
            count = BitConverter.ToInt32(bytes, index);
            index += 4;
            var cellBuf = new ByteBuf(bytes, index, -1);
            cellIncludeIndex = CellIncludeIndex.Read(cellBuf);
            var materialCount = lightMapInx.Length;
            var instanceCombineGo = component.Fixture.gameObject;
            var meshRenderers = instanceCombineGo.GetComponentsInChildren<MeshRenderer>();
            // If the number of child renderers differs from the number of lightmap indices,
            // nothing is added and the renderers stay visible.
            if (meshRenderers.Length != materialCount) return;
            instanceCombineGo.name += "multiInstance";
            // Instances are stored material-major in equal runs. For example, 300 transforms and 3
            // materials give 100 per material, and material 1 uses entries 100 to 199. Integer
            // division drops any remainder.
            var singleSize = transforms.Length / lightMapInx.Length;
            for (var i = 0; i < materialCount; i++)
            {
                MeshRenderer renderer = meshRenderers[i];
                MeshFilter filter = renderer.GetComponent<MeshFilter>();
                Material material = renderer.sharedMaterial;
                Mesh mesh = filter.sharedMesh;
                Bounds bounds = mesh.bounds;
                var indexLight = lightMapInx[i].LightMapIndex;
                float cutOff = 0;
                Texture tex = null;
                // The cutoff value is read only for this one shader. The main texture is passed
                // along only when that cutoff is positive, so other materials get 0 and a null
                // texture.
                if (material.shader.name.Equals("BF_SRP/Scene/Cutoff"))
                {
                    cutOff = material.GetFloat(CUTOFF);
                }

                if (cutOff > 0)
                {
                    tex = material.mainTexture;
                }

                // A material without instancing is skipped. Because continue also skips the line
                // below, that renderer stays enabled and keeps drawing normally.
                if (!material.enableInstancing)
                {
                    LogUtil.LogError($"动态合并批次的材质GPUInstance 必须为True：{material}");
                    continue;
                }

                var curIndex = singleSize * i;
                for (var j = 0; j < singleSize; j++)
                {
                    LightMapParamDefine pa = lightMapParams[j + curIndex];
                    TransformDefine tra = transforms[j + curIndex];
                    Vector3 p = new Vector3(tra.PositionX, tra.PositionY, tra.PositionZ);
                    Quaternion q = new Quaternion(tra.RotationX, tra.RotationY, tra.RotationZ, tra.RotationW);
                    Vector3 s = new Vector3(tra.ScaleX, tra.ScaleY, tra.ScaleZ);
                    Matrix4x4 m = Matrix4x4.TRS(p, q, s);

                    Singleton<StaticRenderManager>.Ins.AddObject(instanceCombineGo, p, renderer, material, tex, cutOff, mesh,
                        bounds, indexLight, m, (Vector4)pa, component.EyeDistance);
                }

                // The original renderer is hidden so the mesh is not drawn both by it and as
                // instances.
                renderer.enabled = false;
            }
        }

        /// <summary>
        /// Builds the InstanceGraphics that Update drives. The blob is parsed the same way as in
        /// the other overload.
        /// </summary>
        public void CreateJob(byte[] bytes, Camera pCamera, Map map)
        {
            if (!SystemInfo.supportsInstancing)
            {
                LogUtil.LogError("not supportsInstancing");
                return;
            }

            var instanceCombineGo = component.Fixture.gameObject;

            int index = 0;

            var count = BitConverter.ToInt32(bytes, index);
            index += 4;
            TransformDefine[] transforms = SerializeMap.DeSerializeTransformDefine(bytes, index, count);
            index += count;
            count = BitConverter.ToInt32(bytes, index);
            index += 4;
            LightMapParamDefine[] lightMapParams = SerializeMap.DeSerializeLightMapParamDefine(bytes, index, count);
            index += count;
            count = BitConverter.ToInt32(bytes, index);
            index += 4;
            LightMapInxDefine[] lightMapInx = SerializeMap.DeSerializeLightMapInxDefine(bytes, index, count);

            index += count;
            count = BitConverter.ToInt32(bytes, index);
            index += 4;

            var cellBuf = new ByteBuf(bytes, index, -1);
            cellIncludeIndex = CellIncludeIndex.Read(cellBuf);

            index += count;

            int materialCount = lightMapInx.Length;

            //再把 新的mesh子模型根据材质参数 重新计算offset 设置 mesh renderer参数
            Mesh[] meshArray = new Mesh[materialCount];
            Material[] materialArray = new Material[materialCount];

            MeshRenderer[] meshRenderers = instanceCombineGo.GetComponentsInChildren<MeshRenderer>();

            // This return happens before instanceApi, the camera or the map are set, so Update
            // keeps returning early.
            if (meshRenderers.Length != materialCount)
                return; //如果模型较之前的模型少，肯定是渲错了

            // Makes the next Update compute open cells even if the map has not flagged a change.
            firstToUpdate = true;
            instanceApi = new InstanceGraphics();
            currentCamera = pCamera;
            currentMap = map;
            sqrCellCullDistance = component.EyeDistance * component.EyeDistance *
                                  (currentMap.eyeRangeScale * currentMap.eyeRangeScale);

            var lightMapData = LightmapSettings.lightmaps;
            for (int i = 0; i < materialCount; i++)
            {
                MeshRenderer renderer = meshRenderers[i];
                // Renderer.material hands back a per-renderer copy of the material. The keyword
                // and texture changes below therefore stay off the shared asset, and
                // InstanceGraphics.Dispose destroys these copies.
                Material material = renderer.material;
                // Raises the render queue by one above the original material.
                material.renderQueue += 1;
                materialArray[i] = material;
                meshArray[i] = renderer.GetComponent<MeshFilter>().sharedMesh;

                // Keywords are set here by hand to match current shadow, fog and lightmap
                // settings. The instanced draws are not linked to a renderer, so these variants
                // are not picked from any renderer state.
                if (QualitySettings.shadows != ShadowQuality.Disable)
                {
                    material.EnableKeyword("SHADOWS_SCREEN");
                }

                if (RenderSettings.fog)
                {
                    material.EnableKeyword("FOG_LINEAR");
                }

                material.EnableKeyword("DIRECTIONAL");
                material.EnableKeyword("LIGHTMAP_ON");
                material.EnableKeyword("DIRLIGHTMAP_COMBINED");

                if (QualitySettings.shadowmaskMode == ShadowmaskMode.Shadowmask)
                {
                    material.EnableKeyword("SHADOWS_SHADOWMASK");
                    material.EnableKeyword("LIGHTMAP_SHADOW_MIXING");
                }
                else
                {
                    material.EnableKeyword("SHADOWS_SHADOWMASK");
                }

                // Each material gets the color, directional and shadow-mask textures of its own
                // lightmap through the instance_ properties declared above.
                var indexLight = lightMapInx[i].LightMapIndex;
                // The check keeps the array access in bounds.
                if (indexLight >= 0 && indexLight < lightMapData.Length)
                {
                    var lm = lightMapData[indexLight];
                    material.SetTexture(UNITY_LIGHTMAP_ID, lm.lightmapColor);
                    material.SetTexture(UNITY_LIGHTMAP_IND_ID, lm.lightmapDir);
                    material.SetTexture(UNITY_SHADOW_MASK_ID, lm.shadowMask);
                }

                renderer.enabled = false;
            }

            int total = transforms.Length;

            // Number of instances per mesh. InstanceGraphics uses it as the stride between mesh
            // runs and to choose how passes are split.
            var materialSetCount = transforms.Length / lightMapInx.Length;

            //初始化
            Matrix4x4[] matrix4X4S = new Matrix4x4[total];

            curInstanceHashSet = new HashSet<int>();

            for (int i = 0; i < total; i++)
            {
                LightMapParamDefine pa = lightMapParams[i];
                TransformDefine tra = transforms[i];
                Vector3 p = new Vector3(tra.PositionX, tra.PositionY, tra.PositionZ);
                Quaternion q = new Quaternion(tra.RotationX, tra.RotationY, tra.RotationZ, tra.RotationW);
                Vector3 s = new Vector3(tra.ScaleX, tra.ScaleY, tra.ScaleZ);
                // After SetTRS, the bottom row of the matrix carries no data for an affine
                // transform. It is overwritten with the lightmap scale (x, y) and offset (x, y) so
                // one matrix array carries both per instance.
                matrix4X4S[i].SetTRS(p, q, s);
                matrix4X4S[i].m30 = pa.LightMapScaleX;
                matrix4X4S[i].m31 = pa.LightMapScaleY;
                matrix4X4S[i].m32 = pa.LightMapOffsetX;
                matrix4X4S[i].m33 = pa.LightMapOffsetY;
            }

            // Shadow casting is turned off and a single forced property block is not requested.
            instanceApi.Init(meshArray, materialArray, matrix4X4S, materialSetCount, ShadowCastingMode.Off,
                instanceCombineGo.layer, currentCamera,currentMap.EditorSceneViewCamera,false);
        }

        //计算当前打开格子需要包含的实体数据
        private void UpdateOpenCell()
        {
            // Returns until the camera-and-map CreateJob has created the set.
            if (curInstanceHashSet == null)
                return;

            currentOpenCell.Clear();
            curInstanceHashSet.Clear();

            var cells = cellIncludeIndex.Cell;
            var indexes = cellIncludeIndex.Indexes;
            var size = cellIncludeIndex.Cell.Length;
            {
                for (int i = 0; i < size; i++)
                {
                    // A cell is accepted only if the map reports it open and its distance is no
                    // more than sqrCellCullDistance. All instance indices listed under an accepted
                    // cell join the visible set.
                    if (!currentMap.IsOpenForIndex(cells[i]))
                        continue;

                    if (currentMap.GetCellDistance(cells[i]) > sqrCellCullDistance)
                        continue;

                    currentOpenCell.Add(cells[i]);
                    var indexPoses = indexes[i];

                    for (int j = 0, jMax = indexPoses.Length; j < jMax; j++)
                    {
                        curInstanceHashSet.Add(indexPoses[j]);
                    }
                }
            }

            //看有无发生变化
            if (lastOpenCell.Count == currentOpenCell.Count)
            {
                var lastCount = lastOpenCell.Count;
                int i = 0;
                for (; i < lastCount; i++)
                {
                    if (lastOpenCell[i] != currentOpenCell[i])
                        break;
                }

                if (i == lastCount)
                    return;
            }

            lastOpenCell.Clear();
            for (int i = 0, imax = currentOpenCell.Count; i < imax; i++)
            {
                lastOpenCell.Add(currentOpenCell[i]);
            }

            var count = curInstanceHashSet.Count;
            // The set's size is passed as the per-pass draw count. With multiple == 1, every pass
            // then gets this same instance count.
            instanceApi.UpdateIndexesArray(curInstanceHashSet, count);
        }

        public void Update()
        {
            // Nothing runs until the camera-and-map CreateJob has set the camera, map and
            // instanceApi.
            if (!currentCamera || instanceApi == null || currentMap == null)
                return;

            // Open cells are recomputed only when the map flags a change or on the first update
            // after CreateJob or OnDisable. Draw still runs every frame with the last uploaded
            // indices.
            if (currentMap.UpdateOpenCellInfo || firstToUpdate)
            {
                UpdateOpenCell();
            }

            instanceApi.Draw();

            firstToUpdate = false;
        }


        public void OnDestroy()
        {
            currentCamera = null;
            // Dispose releases the GPU buffers and destroys the material copies made in CreateJob.
            instanceApi?.Dispose();
        }
    }


    //GPU 实例化 策略进行渲染： 可透明 不可节省draw call
    /// <summary>
    /// 1.多个网格的渲染 可以共享一份交叉引用的数据，不需要每帧传入数据，不支持阴影计算,只支持光照贴图
    /// 2.使用光探针
    /// </summary>
    public class InstanceGraphics
    {
        /// <summary>
        /// Shader property IDs for the per-instance matrix array, the visible-index array and the
        /// offset into them.
        /// </summary>
        private static readonly int INSTANCE_LOCAL2_WORLD_ARRAY_ID =
            Shader.PropertyToID("_InstanceLocal2WorldArray");

        private static readonly int INSTANCE_INDEX_ARRAY_ID =
            Shader.PropertyToID("_InstanceIndexArray");

        private static readonly int INSTANCE_OFFSET_ID = Shader.PropertyToID("_InstanceOffset");

        /// <summary>
        /// Static, so the shader lookup is done once and shared by every InstanceGraphics, along
        /// with the support flag derived from it.
        /// </summary>
        private static Shader checkShader;
        private static bool supportVertSSBO;

        /// <summary>
        /// Either one block shared by every pass, or one block per pass, depending on how Init
        /// splits instances.
        /// </summary>
        private MaterialPropertyBlock[] mpbs = null;
        const string ENABLE_SUPPORT_SSBO = "_SUPPORT_SSBO";

        //渲染参数
        private static Bounds allInBound = new Bounds(Vector3.zero, new Vector3(10000, 10000, 10000));
        /// <summary>
        /// When set, SetMeshAndMaterial creates one property block, SetArgs fills identity indices,
        /// and the List overload of UpdateIndexesArray returns at once.
        /// </summary>
        public bool ForceOneMpb { get; private set; }
        public int SplitSize { get; private set; }
        /// <summary>
        /// Largest per-block instance count. It matches the largest _INSTANCE_ARRAY_ keyword chosen
        /// in SetMaterialKeywordAndProperty.
        /// </summary>
        const int MAX_SPLIT_SIZE = 256;

        //渲染批次 对于实例渲染的参数 
        private int passCount;
        /// <summary>
        /// Number of passes each source mesh is split into, 1 when unsplit. Pass p belongs to mesh
        /// p / multiple and covers split p % multiple of that mesh's run.
        /// </summary>
        private int multiple;

        private Mesh[] meshes;
        private Material[] materials;

        //实体参数

        //实体最大值
        private int maxMeshInstanceCount;

        //计算buffer
        private uint[] argsArray;
        /// <summary>
        /// Visible instance indices, stored as floats so they can go through
        /// MaterialPropertyBlock.SetFloatArray.
        /// </summary>
        private float[] instanceIndex;
        private Matrix4x4[] tmpLocal2MatrixArray;

        private ComputeBuffer argsBuffer;

        //位移buffer,如果参数很大，但是确定会复用，最好是使用ComputeBuffer
        private ComputeBuffer instanceLocal2WorldBuffer;

        private ShadowCastingMode shadowCastingMode;

        private int layer;

        private Camera camera;

        private Camera editorCamera;

        /// <summary>
        /// pMaterials和pMeshes要成对出现
        /// pMaxMeshInstanceCount最大实例化个数，用来计算每批次使用多少个pass渲染
        /// local2World对每个实例设置位移，缩放，旋转
        /// </summary>
        public void Init(Mesh[] pMeshes, Material[] pMaterials, Matrix4x4[] local2World, int pMaxMeshInstanceCount,
            ShadowCastingMode pShadowCastingMode, int pLayer, Camera pCamera, Camera editorCamera,
            bool pForceOneMpb = false)
        {
            if (!(bool)checkShader)
            {
                checkShader = Shader.Find("BF_SRP/Scene/SSBOSupport");
                if (checkShader && checkShader.isSupported)
                {
                    var p = CultureInfo.InvariantCulture.CompareInfo.IndexOf(SystemInfo.processorType, "ARM",
                        CompareOptions.IgnoreCase);

                    if (p >= 0)
                    {
                        supportVertSSBO = true;
                    }
                    else
                    {
                        LogUtil.LogError($"not supports simulator SSBO");
                    }

                    supportVertSSBO = false;
                }
            }


            int totalInstance = local2World.Length;

            shadowCastingMode = pShadowCastingMode;
            layer = pLayer;
            camera = pCamera;
            this.editorCamera = editorCamera;
            // The first guess at split size uses the total instance count: 32 or fewer gives 32,
            // 128 or fewer gives 128, anything else 256. The unsplit branches below may change it.
            if (totalInstance <= 32)
            {
                SplitSize = 32;
            }
            else if (totalInstance <= 128)
            {
                SplitSize = 128;
            }
            else
            {
                SplitSize = MAX_SPLIT_SIZE;
            }

            maxMeshInstanceCount = pMaxMeshInstanceCount;
            if (supportVertSSBO)
            {
                passCount = pMeshes.Length;
                SetMeshAndMaterial(pMeshes, pMaterials, 1, 1);
            }
            else
            {
                // If all instances fit in one 256 array, one property block holds every matrix and
                // there is one pass per mesh.
                if (totalInstance <= MAX_SPLIT_SIZE)
                {
                    passCount = pMeshes.Length;
                    SetMeshAndMaterial(pMeshes, pMaterials, 1, 1);
                }
                else
                {
                    // If each mesh's run fits in 256 entries, there is one property block per
                    // mesh, and the split size is picked from the per-mesh count.
                    if (pMaxMeshInstanceCount <= MAX_SPLIT_SIZE)
                    {
                        passCount = pMeshes.Length;
                        if (pMaxMeshInstanceCount <= 32)
                        {
                            SplitSize = 32;
                        }
                        else if (pMaxMeshInstanceCount <= 128)
                        {
                            SplitSize = 128;
                        }
                        else
                        {
                            SplitSize = 256;
                        }

                        SetMeshAndMaterial(pMeshes, pMaterials, passCount, 1);
                    }
                    else
                    {
                        ForceOneMpb = pForceOneMpb;
                        var meshCount = pMeshes.Length;
                        // Large runs are split into several passes per mesh. Up to 384 uses 3
                        // passes of 128, up to 512 uses 2 of 256, and beyond that ceil(n/256)
                        // passes of 256. For example, 1000 per mesh gives 4 passes, and 2 meshes
                        // give passCount 8.
                        if (pMaxMeshInstanceCount <= 128 * 3)
                        {
                            SplitSize = 128;
                            passCount = meshCount * 3;
                            SetMeshAndMaterial(pMeshes, pMaterials, passCount, 3);
                        }
                        else if (pMaxMeshInstanceCount <= 256 * 2)
                        {
                            SplitSize = 256;
                            passCount = meshCount * 2;
                            SetMeshAndMaterial(pMeshes, pMaterials, passCount, 2);
                        }
                        else
                        {
                            SplitSize = 256;
                            //dynamic split
                            int dynCount = Mathf.CeilToInt(1.0f * pMaxMeshInstanceCount / MAX_SPLIT_SIZE);//动态批次

                            passCount = meshCount * dynCount;
                            SetMeshAndMaterial(pMeshes, pMaterials, passCount, dynCount);
                        }
                    }
                }
            }


            // The order matters. SetArgs needs meshes and multiple from SetMeshAndMaterial.
            // SetLocal2WorldMatrix needs the property blocks and, with ForceOneMpb, instanceIndex
            // from SetArgs. The SSBO path of SetMaterialKeywordAndProperty needs the buffer made
            // by SetLocal2WorldMatrix.
            SetArgs();
            SetLocal2WorldMatrix(local2World);
            SetMaterialKeywordAndProperty();
        }

        /// <summary>
        /// 动态批次，的drawcall 底层ID
        /// </summary>
        /// <param name="v"></param>
        public void UpdateMaterialInstanceOffset(int v)
        {
            // Writes the same offset to every material, replacing the per-mesh offsets set in
            // SetMaterialKeywordAndProperty.
            for (int i = 0, length = materials.Length; i < length; i++)
            {
                materials[i].SetInt(INSTANCE_OFFSET_ID, v);
            }
        }

        /// <summary>
        /// 更新下标数组
        /// </summary>
        /// <param name="array">实力下标</param>
        /// <param name="pDrawCount"> 每个pass 渲染个数</param>
        public void UpdateIndexesArray(List<int> array, int[] pDrawCount)
        {
            int index = 0;
            //and update instance index
            if (ForceOneMpb)//高大整栋独立instance批次
            {
                return;
            }

            // Slot 4 of each pass holds the running start plus one, so that Draw can tell a set
            // offset from the default 0 and subtract one. For example, draw counts [3, 5] store 1
            // and 4, which become offsets 0 and 3.
            uint lastCount = 0;
            for (int i = 0; i < passCount; i++)
            {
                argsArray[i * 5 + 1] = (uint)pDrawCount[i];
                argsArray[i * 5 + 4] = lastCount + 1;
                lastCount += (uint)pDrawCount[i];
            }

            // Indices are packed in list order across all passes, and every property block gets
            // the same full array.
            foreach (var i in array)
            {
                instanceIndex[index++] = i;
            }

            foreach (var mpb in mpbs)
            {
                mpb.SetFloatArray(INSTANCE_INDEX_ARRAY_ID, instanceIndex);
            }

            //local setting
            argsBuffer.SetData(argsArray);
        }

        /// <summary>
        /// Called by UpdateOpenCell with the visible set and its size. It rewrites only the
        /// instance-count slots of the indirect arguments and the shared index array.
        /// </summary>
        public void UpdateIndexesArray(HashSet<int> array, int pDrawCount)
        {
            int index = 0;
            //and update instance index
            if (multiple != 1)
            {
                // Passes are laid out mesh-major by SetMeshAndMaterial, so this fills instance
                // counts for split meshes. Each instance is assigned a pass by its position within
                // its mesh's run divided by SplitSize and stored by its local slot i % SplitSize.
                int batchSize = passCount / multiple;
                for (int i = 0; i < passCount; i++)
                {
                    argsArray[i * 5 + 1] = 0;
                }

                foreach (var i in array)
                {
                    // This is the split number within the instance's mesh run. For example, with
                    // runs of 1000 and SplitSize 256, instance 1700 is local 700 and falls in
                    // split 2. The loop adds one to split 2's pass for every mesh, not only for
                    // its own.
                    uint meshID = (uint)(i % maxMeshInstanceCount / SplitSize);
                    for (int j = 0; j < batchSize; j++)
                    {
                        argsArray[(j * multiple + meshID) * 5 + 1]++; //instanceCount
                    }

                    // The stored value is the slot inside its split's block. For example, 700 %
                    // 256 = 188.
                    instanceIndex[index++] = i % SplitSize;
                }
            }
            else
            {
                // Unsplit layout: every pass draws the whole visible count and reads indices in
                // set enumeration order.
                for (int i = 0; i < passCount; i++)
                {
                    argsArray[i * 5 + 1] = (uint)pDrawCount;
                }

                foreach (var i in array)
                {
                    instanceIndex[index++] = i;
                }
            }

            argsBuffer.SetData(argsArray);

            for (var i = 0; i < mpbs.Length; i++)
            {
                MaterialPropertyBlock mpb = mpbs[i];
                mpb.SetFloatArray(INSTANCE_INDEX_ARRAY_ID, instanceIndex);
            }
        }

        public void Draw()
        {
            // Passes whose instance count is zero are skipped. The argument offset i * 20 selects
            // pass i's five 4-byte values in argsBuffer.
            var mpbLength = mpbs.Length;

            {
                for (int i = 0; i < passCount; i++)
                {
                    Mesh mesh = meshes[i];
                    Material material = materials[i];


                    if (0 != argsArray[i * 5 + 1])
                    {
                        // One block shared by all passes, or the block for this pass.
                        var mpb = (mpbLength == 1) ? mpbs[0] : mpbs[i];
                        var offsetInx = argsArray[i * 5 + 4];
                        if (offsetInx > 0)
                        {
                            mpb.SetFloat(INSTANCE_OFFSET_ID, offsetInx - 1);
                        }

                        Graphics.DrawMeshInstancedIndirect(mesh, 0, material, allInBound, argsBuffer, i * 20, mpb,
                            shadowCastingMode, true, layer, camera);
                    }
                }
            }
        }

        //不能修改local2WorldMatrix
        public void DrawInstance(Matrix4x4[] instanceLocal2WorldArray, int[] drawCount)
        {
            if (tmpLocal2MatrixArray == null)
            {
                tmpLocal2MatrixArray = new Matrix4x4[SplitSize];
            }

            uint beginIndex = 0;
            int lastIndex = 0;
            var mpb = mpbs[0];

            var count = passCount / multiple;
            for (int i = 0; i < count; i++)
            {
                int parseCount = drawCount[i];
                if (parseCount <= 0) continue;
                Mesh mesh = meshes[i * multiple];
                Material material = materials[i * multiple];


                lastIndex += parseCount;
                var loopCount = Mathf.CeilToInt(1.0f * parseCount / SplitSize);
                for (int j = 0; j < loopCount; j++)
                {
                    // beginIndex keeps counting across meshes, and lastIndex marks the end of the
                    // current mesh's range, so each chunk stops at that mesh's last matrix.
                    int loopSplitCount = Mathf.Min(lastIndex - (int)beginIndex, SplitSize);

                    if (loopSplitCount <= 0)
                        break;

                    Array.Copy(instanceLocal2WorldArray, (int)beginIndex, tmpLocal2MatrixArray, 0, loopSplitCount);
                    beginIndex += (uint)loopSplitCount;

                    mpb.SetMatrixArray(INSTANCE_LOCAL2_WORLD_ARRAY_ID, tmpLocal2MatrixArray);
                    int meshID = i * multiple + j;
                    // The chunk size is written into that pass's argument slots before it is
                    // uploaded.
                    argsArray[meshID * 5 + 1] = (uint)loopSplitCount;
                    Graphics.DrawMeshInstancedIndirect(mesh, 0, material, allInBound, argsBuffer, meshID * 20, mpb,
                        shadowCastingMode, true, layer, camera);
                }

                argsBuffer.SetData(argsArray);
            }
        }

        public void Dispose()
        {
            argsBuffer.Release();
            instanceLocal2WorldBuffer?.Release();
            argsArray = null;
            mpbs = null;
            meshes = null;
            instanceIndex = null;
            tmpLocal2MatrixArray = null;
            // These are the material copies created by GpuInstanceObject. With split passes the
            // array holds the same material more than once.
            foreach (var m in materials)
            {
                if ((bool)m)
                    UnityEngine.Object.Destroy(m);
            }
        }


        //设置渲染参数，经常使用Material.SetPass会导致质量下降。MaterialPropertyBlock
        private void SetArgs()
        {
            // Five uints per pass in indirect-argument order: index count, instance count, start
            // index, base vertex and start instance. That is 20 bytes, which matches the stride
            // and the i * 20 offsets used in Draw.
            argsArray = new uint[passCount * 5];
            argsBuffer = new ComputeBuffer(passCount, 20, ComputeBufferType.IndirectArguments);
            for (int i = 0; i < passCount; i++)
            {
                Mesh mesh = meshes[i];
                int index = i * 5;
                argsArray[index] = mesh.GetIndexCount(0);
                // Stays 0 until UpdateIndexesArray fills it, so Draw skips every pass until then.
                argsArray[index + 1] = 0; //instanceCount
                argsArray[index + 2] = mesh.GetIndexStart(0);
                argsArray[index + 3] = mesh.GetBaseVertex(0);
                // A 0 here means Draw does not override _InstanceOffset. Only the List overload of
                // UpdateIndexesArray writes this slot.
                argsArray[index + 4] = 0;
            }

            // Sized as one per-mesh run for each source mesh. With ForceOneMpb, only the first run
            // is filled, with identity indices 0 to max-1.
            instanceIndex = new float[maxMeshInstanceCount * (passCount / multiple)];
            if (ForceOneMpb)
            {
                for (int i = 0; i < maxMeshInstanceCount; i++)
                {
                    instanceIndex[i] = i;
                }
            }
        }

        //设置参数
        private void SetMeshAndMaterial(Mesh[] pMeshes, Material[] pMaterials, int propertyCount, int pMultiple)
        {
            if (ForceOneMpb)
            {
                propertyCount = 1;
            }

            // One MaterialPropertyBlock per requested slot. ForceOneMpb reduces the request to
            // one.
            mpbs = new MaterialPropertyBlock[propertyCount];
            {
                for (int i = 0; i < propertyCount; i++)
                {
                    //生产批次
                    mpbs[i] = new MaterialPropertyBlock();
                }
            }

            multiple = pMultiple;
            // Unsplit passes use the caller's arrays directly. Split passes are expanded
            // mesh-major, so meshes [A, B] with pMultiple 3 become [A, A, A, B, B, B], sharing the
            // same Material object within each mesh.
            if (pMultiple == 1)
            {
                meshes = pMeshes;
                materials = pMaterials;
                return;
            }

            meshes = new Mesh[passCount];
            materials = new Material[passCount];
            int number = pMeshes.Length;
            int index = 0;
            for (int i = 0; i < number; i++)
            {
                for (int j = 0; j < pMultiple; j++)
                {
                    meshes[index] = pMeshes[i];
                    materials[index++] = pMaterials[i];
                }
            }
        }

        //设置全局材质设置，以及参数
        private void SetMaterialKeywordAndProperty()
        {
            // Picks the shader array-size variant that matches SplitSize, matching the length of
            // the matrix arrays set in SetLocal2WorldMatrix.
            var instanceArray = "_INSTANCE_ARRAY_256";
            if (SplitSize <= 32)
            {
                instanceArray = "_INSTANCE_ARRAY_32";
            }
            else if (SplitSize <= 128)
            {
                instanceArray = "_INSTANCE_ARRAY_128";
            }


            for (int i = 0, length = materials.Length; i < length; i++)
            {
                Material material = materials[i];

                // With one shared block, material i starts reading at its mesh's run. For example,
                // 2 meshes of 100 instances get offsets 0 and 100. With per-pass blocks, each
                // block starts at its own data, so the offset is 0.
                if (mpbs.Length == 1)
                {
                    material.SetInt(INSTANCE_OFFSET_ID, maxMeshInstanceCount * i);
                }
                else
                {
                    material.SetInt(INSTANCE_OFFSET_ID, 0);
                }

                if (supportVertSSBO) //PC ssbo short
                {
                    material.EnableKeyword(ENABLE_SUPPORT_SSBO);
                    material.SetBuffer(INSTANCE_LOCAL2_WORLD_ARRAY_ID, instanceLocal2WorldBuffer);
                }
                else
                {
                    material.EnableKeyword(instanceArray);
                }
            }
        }

        private void SetLocal2WorldMatrix(Matrix4x4[] local2World)
        {
            if (supportVertSSBO)
            {
                // The stride is 64 bytes, one 4×4 float matrix. The whole array goes into one
                // buffer that SetMaterialKeywordAndProperty binds to every material.
                instanceLocal2WorldBuffer =
                    new ComputeBuffer(local2World.Length, 4 * 4 * 4, ComputeBufferType.Default);
                instanceLocal2WorldBuffer.SetData(local2World);
                return;
            }

            // With one block, either all matrices go into it, or for ForceOneMpb the identity
            // index array built in SetArgs.
            if (mpbs.Length == 1)
            {
                if (ForceOneMpb)
                {
                    mpbs[0].SetFloatArray(INSTANCE_INDEX_ARRAY_ID, instanceIndex);
                }
                else
                {
                    mpbs[0].SetMatrixArray(INSTANCE_LOCAL2_WORLD_ARRAY_ID, local2World);
                }

                return;
            }


            int totalLen = local2World.Length;
            Matrix4x4[] tempArray = new Matrix4x4[SplitSize];
            for (int i = 0; i < passCount; i++)
            {
                var mp = mpbs[i];
                // Start of pass i's slice: its mesh's run start plus the split offset. For
                // example, with runs of 300, SplitSize 128 and multiple 3, pass 5 starts at 300 +
                // 256 = 556 and takes min(remaining, 128, 300 - 256) = 44 matrices.
                int index = i / multiple * maxMeshInstanceCount + i % multiple * SplitSize;
                // Pass i gets up to SplitSize matrices from its mesh's run, starting at split
                // i % multiple of that run. Passes past the end get a zeroed array, so they never
                // show stale matrices.
                var splitLen = Mathf.Min(totalLen - index, SplitSize,
                    maxMeshInstanceCount - i % multiple * SplitSize);
                if (splitLen > 0)
                {
                    Array.Copy(local2World, index, tempArray, 0, splitLen);
                }
                else
                {
                    Array.Clear(tempArray, 0, SplitSize);
                }

                mp.SetMatrixArray(INSTANCE_LOCAL2_WORLD_ARRAY_ID, tempArray);
                mpbs[i] = mp;
            }
        }
    }
}
