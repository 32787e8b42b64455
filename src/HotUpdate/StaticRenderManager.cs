/*
 * Collects per-renderer draw data for static scene objects into parallel lists that share one
 * index, which is stored in each RenderInfo.Index and counted by Count. One AddObject reads live
 * MeshRenderers under a GameObject; the other two take prebaked meshes, materials, bounds and
 * matrices. ClearInfos empties all lists together, which keeps them the same length.
 * TransformBounds turns local bounds into world-space axis-aligned bounds for the prebaked paths.
 */
using System;
using System.Collections.Generic;
using AOT;
using UnityEngine;
using UnityEngine.Rendering;

namespace HotUpdate
{
    public class StaticRenderManager : Singleton<StaticRenderManager>
    {
        /// <summary>
        /// 254 sets bits 1–7 for shadow casters. It does not overlap the main-camera bit 0 (value
        /// 1), so an instanced, shadow-casting entry gets 255.
        /// </summary>
        private const int SHADOW_CAMERA_CULL_MASK = 254;
        private const int MAIN_CAMERA_CULL_MASK = 1;

        #region 热区物体列表

        /// <summary>
        /// Reused by the first AddObject, so no new list is made per call.
        /// </summary>
        private readonly List<MeshRenderer> tempArray = new List<MeshRenderer>(4);
        public readonly List<Matrix4x4> Local2WorldMatrix4X4S = new List<Matrix4x4>(2048);
        public readonly List<Bounds> WorldSpaceBounds = new List<Bounds>(2048);
        public readonly List<Vector4> LightmapScaleOffsets = new List<Vector4>(2048);

        /// <summary>
        /// x, y and z hold the owning object's position, and w holds the cull distance passed to
        /// AddObject.
        /// </summary>
        public readonly List<Vector4>
            ParentPositionAndCullDistance = new List<Vector4>(2048); // GenerateRenderInfo中的NodeTrans

        public readonly List<Vector2Int> LayerAndCameraMasks = new List<Vector2Int>(2048); // 物体的Layer和CAMERA_CULL层

        public readonly List<RenderInfo>
            CurrentAllInfos = new List<RenderInfo>(2048);

        /// <summary>
        /// Equals the length of every list above. Each new RenderInfo takes its Index from Count
        /// before Count increments.
        /// </summary>
        public int Count { get; private set; }

        #endregion

        private static readonly int CUTOFF = Shader.PropertyToID("_Cutoff");

        public void     AddObject(GameObject obj, float cullDistance, bool drawOnCommand)
        {
            Vector3 objPosition = obj.transform.position;
            // Refills tempArray with the MeshRenderers on obj and its children.
            obj.GetComponentsInChildren(tempArray);
            int count = tempArray.Count;

            for (int i = 0; i < count; i++)
            {
                MeshRenderer renderer = tempArray[i];
                Material material = renderer.sharedMaterial;

                // Disabled renderers are skipped, so calling this again on the same object skips
                // the renderers it disabled.
                if (!renderer.enabled || !material)
                    continue;
                Mesh mesh = renderer.GetComponent<MeshFilter>().sharedMesh;
                if (!mesh)
                    continue;

                // _Cutoff is read only for that shader or when _USE_DISSOLVE is on; otherwise
                // cutoff stays 0. MainTexture is stored only for a positive cutoff.
                float cutoff        = 0f;
                if (material.shader.name.Equals("BF_SRP/Scene/Cutoff") || material.IsKeywordEnabled("_USE_DISSOLVE"))
                    cutoff = material.GetFloat(CUTOFF);

                // An entry is instanced only when the caller draws on command and the material has
                // instancing enabled. Its renderer is disabled at the end.
                bool gpuInstance = drawOnCommand && material.enableInstancing;
                
                var info = new RenderInfo
                {
                    Node             = obj,
                    SharedMesh       = mesh,
                    SharedMaterial   = material,
                    Renderer         = renderer,
                    LightmapIndex    = renderer.lightmapIndex,
                    Cutoff           = cutoff,
                    Index            = Count
                };

                if (cutoff > 0)
                {
                    info.MainTexture = material.mainTexture;
                }

                // 是否需要在Camera剔除列表中过滤
                int cameraCullMask = gpuInstance ? MAIN_CAMERA_CULL_MASK : 0;
                // Example: a non-instanced renderer that casts shadows gets 254, an instanced one
                // without shadows gets 1, and one with neither gets 0.
                if (renderer.shadowCastingMode == ShadowCastingMode.On)
                    cameraCullMask |= SHADOW_CAMERA_CULL_MASK;

                // The five data lists and CurrentAllInfos each get exactly one entry per renderer,
                // in the same order.
                Local2WorldMatrix4X4S.Add(renderer.localToWorldMatrix);
                WorldSpaceBounds.Add(renderer.bounds);
                LightmapScaleOffsets.Add(renderer.lightmapScaleOffset);
                ParentPositionAndCullDistance.Add(new Vector4(objPosition.x, objPosition.y, objPosition.z, cullDistance));
                LayerAndCameraMasks.Add(new Vector2Int(renderer.gameObject.layer, cameraCullMask));

                CurrentAllInfos.Add(info);
                Count++;

                if (gpuInstance)
                {
                    // Disabled after recording, so Unity's own rendering stops drawing it.
                    renderer.enabled = false;
                }
            }
        }

        public void AddObject(GameObject obj, Vector3 position, MeshRenderer[] renderers, Material[] materials, 
            Texture[] textures, float[] cutoffs, Mesh[] meshes, Bounds[] bounds, 
            int[] lightmapIndexes, Matrix4x4 localToWorldMatrix, Vector4 lightmapScaleOffset, float cullDistance)
        {
            // Every per-renderer array is indexed in step with renderers and must be at least as
            // long. The matrix, lightmap offset, position and cull distance are shared by every
            // entry.
            int len = renderers.Length;

            for (int i = 0; i < len; i++)
            {
                MeshRenderer renderer = renderers[i];
                Material   material = materials[i];
                Mesh       mesh = meshes[i];
                float      cutoff = cutoffs[i];

                var info = new RenderInfo
                {
                    Node = obj,
                    SharedMesh = mesh,
                    SharedMaterial = material,
                    Renderer = renderer,
                    LightmapIndex = lightmapIndexes[i],
                    MainTexture = textures[i],
                    Cutoff = cutoff,
                    Index = Count
                };

                // 是否需要在Camera剔除列表中过滤
                int cameraCullMask = MAIN_CAMERA_CULL_MASK;
                // This path always sets the main-camera bit and leaves renderers enabled.
                if (renderer.shadowCastingMode == ShadowCastingMode.On)
                    cameraCullMask |= SHADOW_CAMERA_CULL_MASK;

                Local2WorldMatrix4X4S.Add(localToWorldMatrix);
                // Bounds arrive in local space and are moved to world space with the shared
                // matrix.
                WorldSpaceBounds.Add(TransformBounds(localToWorldMatrix, bounds[i]));
                LightmapScaleOffsets.Add(lightmapScaleOffset);
                ParentPositionAndCullDistance.Add(new Vector4(position.x, position.y, position.z, cullDistance));
                LayerAndCameraMasks.Add(new Vector2Int(renderer.gameObject.layer, cameraCullMask));

                CurrentAllInfos.Add(info);
                Count++;
            }
        }

        public void AddObject(GameObject obj,   Vector3 position, MeshRenderer renderer, Material material, 
            Texture texture, float cutoffs, Mesh mesh,
            Bounds bounds, int lightmapIndexes, Matrix4x4 localToWorldMatrix, Vector4 lightmapScaleOffset, float cullDistance)
        {
           
            MeshRenderer   render =  renderer;
            Material       mat =material;
            Mesh           tmesh = mesh;
            float          co = cutoffs;

            // Adds a single entry. Unlike the other overloads, this one marks its RenderInfo as
            // GpuInstance.
            var info = new RenderInfo
            {
                Node = obj,
                SharedMesh = tmesh,
                SharedMaterial = mat,
                Renderer = render,
                LightmapIndex = lightmapIndexes,
                MainTexture = texture,
                Cutoff = co,
                GpuInstance = true, // 强制设置 避免shader存在错误无法识别
                Index = Count
            };

            // 是否需要在Camera剔除列表中过滤
            int cameraCullMask = MAIN_CAMERA_CULL_MASK;
            if (render.shadowCastingMode == ShadowCastingMode.On)
                cameraCullMask |= SHADOW_CAMERA_CULL_MASK;

            Local2WorldMatrix4X4S.Add(localToWorldMatrix);
            WorldSpaceBounds.Add(TransformBounds(localToWorldMatrix, bounds));
            LightmapScaleOffsets.Add(lightmapScaleOffset);
            ParentPositionAndCullDistance.Add(new Vector4(position.x, position.y, position.z, cullDistance));
            LayerAndCameraMasks.Add(new Vector2Int(render.gameObject.layer, cameraCullMask));

            CurrentAllInfos.Add(info);
            Count++;
    
        }

        public void ClearInfos()
        {
            // All lists and Count reset together, so indexes start again from 0.
            CurrentAllInfos.Clear();
            Local2WorldMatrix4X4S.Clear();
            WorldSpaceBounds.Clear();
            LightmapScaleOffsets.Clear();
            ParentPositionAndCullDistance.Clear();
            LayerAndCameraMasks.Clear();
            Count = 0;
        }


        #region 工具类

        /// <summary>
        ///     变换BOUNDING BOX
        /// </summary>
        /// <param name="matrix4X4"></param>
        /// <param name="localBounds"></param>
        /// <returns></returns>
        public static Bounds TransformBounds(Matrix4x4 matrix4X4, Bounds localBounds)
        {
            // Translation applies only to the centre; MultiplyVector ignores it for the half-size
            // axes.
            Vector3 center = matrix4X4.MultiplyPoint(localBounds.center);

            // 变换包围盒.
            Vector3 extents = localBounds.extents;
            var axisX = matrix4X4.MultiplyVector(new Vector3(extents.x, 0, 0));
            var axisY = matrix4X4.MultiplyVector(new Vector3(0, extents.y, 0));
            var axisZ = matrix4X4.MultiplyVector(new Vector3(0, 0, extents.z));

            // Each world extent is the sum of the absolute components of the three transformed
            // half-axes, which gives the axis-aligned box around the transformed box. Example:
            // extents (1,2,0) rotated 90° about Z give axes (0,1,0) and (-2,0,0), so the extents
            // become (2,1,0).
            extents.x = Mathf.Abs(axisX.x) + Mathf.Abs(axisY.x) + Mathf.Abs(axisZ.x);
            extents.y = Mathf.Abs(axisX.y) + Mathf.Abs(axisY.y) + Mathf.Abs(axisZ.y);
            extents.z = Mathf.Abs(axisX.z) + Mathf.Abs(axisY.z) + Mathf.Abs(axisZ.z);

            return new Bounds {center = center, extents = extents};
        }

        #endregion
    }

    /// <summary>
    /// Per-renderer record matching one slot of StaticRenderManager's parallel lists.
    /// </summary>
    public class RenderInfo
    {
        public GameObject Node;
        public MeshRenderer Renderer;
        public Material SharedMaterial;
        public Mesh SharedMesh;
        public Texture MainTexture;

        public int LightmapIndex;
        /// <summary>
        /// The first AddObject leaves this at 0 unless the material uses the cutoff shader or the
        /// dissolve keyword.
        /// </summary>
        public float Cutoff;

        /// <summary>
        ///     使用GPU Instance绘制
        /// </summary>
        /// <remarks>
        ///     using gpu instance rendering
        /// </remarks>
        public bool GpuInstance;

        /// <summary>
        /// Slot in StaticRenderManager's parallel lists, equal to Count at the time the entry was
        /// added.
        /// </summary>
        public int Index;
    }
}
