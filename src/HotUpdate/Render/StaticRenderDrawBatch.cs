/*
 * Records instanced draws for StaticRenderBatch lists into a CommandBuffer. Draw handles the lit
 * pass: it enables a keyword set for lightmapped instancing, binds lightmap textures by each
 * batch's lightmap index, and passes per-instance lightmap scale-offsets through a property block.
 * DrawShadowmap and DrawShadow draw the before-opaque batches without cutoff, and the after-opaque
 * batches with _ENABLE_CUTOFF plus each batch's texture and cutoff, all with one shared
 * shadow-only material. DrawShadow also sets the viewport, matrices, scissor and clear for one
 * shadow slice. Matrices come from StaticRenderManager by each batch's instance indices and are
 * copied into one reused array.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using AOT;

namespace HotUpdate.Render
{
    public class StaticRenderDrawBatch
    {
        private static readonly int UNITY_LIGHTMAP_ID = Shader.PropertyToID("instance_unity_Lightmap");
        private static readonly int UNITY_LIGHTMAP_IND_ID = Shader.PropertyToID("instance_unity_LightmapInd");
        private static readonly int UNITY_SHADOW_MASK_ID = Shader.PropertyToID("instance_unity_ShadowMask");
        private static readonly int UNITY_LIGHTMAP_SCALE_OFFSET = Shader.PropertyToID("instance_unity_LightmapSTArray");
        private static readonly int UNITY_SHADOWMAP_TEXTURE = Shader.PropertyToID("instance_unity_ShadowmapTexture");
        private static readonly int CUTOFF_ID = Shader.PropertyToID("_Cutoff");
        private static readonly int MAIN_TEX = Shader.PropertyToID("_MainTex");
        /// <summary>
        /// 1023 entries, the same cap StaticRenderBatch enforces, so one batch always fits; the
        /// array is refilled for every batch.
        /// </summary>
        private readonly Matrix4x4[] local2WorldMatrix4X4S = new Matrix4x4[1023];
        private readonly List<Vector4> lightmapScaleAndOffset = new List<Vector4>();

        private readonly MaterialPropertyBlock helpMpb = new MaterialPropertyBlock();
        /// <summary>
        /// DrawMeshInstanced needs instancing enabled on the material. This one material draws
        /// every shadow batch, whatever the instances' own materials.
        /// </summary>
        private readonly Material shadowDefaultMaterial =
            new Material(GlobalShaderAsset.GetShader(HideShaderType.OnlyShadow)) { enableInstancing = true };

        /// <summary>
        /// Must be set before Draw; while it is null, Draw records nothing.
        /// </summary>
        public LightmapData[] lightmaps;

        public void Draw(List<StaticRenderBatch> list, CommandBuffer cb)
        {
            if (lightmaps == null)
            {
                return;
            }

            var renderManager = Singleton<StaticRenderManager>.Ins;
            var l2wList = renderManager.Local2WorldMatrix4X4S;
            var los = renderManager.LightmapScaleOffsets;
            // Disabled again at the end of Draw; the other keywords enabled here are left on in
            // the buffer.
            cb.EnableShaderKeyword("_DYNAMIC_INSTANCE");
            if (QualitySettings.shadows != ShadowQuality.Disable)
            {
                cb.EnableShaderKeyword("SHADOWS_SCREEN");
            }

            if (RenderSettings.fog)
            {
                cb.EnableShaderKeyword("FOG_LINEAR");
            }

            cb.EnableShaderKeyword("DIRECTIONAL");
            cb.EnableShaderKeyword("LIGHTMAP_ON");
            cb.EnableShaderKeyword("DIRLIGHTMAP_COMBINED");
            // SHADOWS_SHADOWMASK is enabled in both branches; only LIGHTMAP_SHADOW_MIXING depends
            // on the shadowmask mode.
            if (QualitySettings.shadowmaskMode == ShadowmaskMode.Shadowmask)
            {
                cb.EnableShaderKeyword("SHADOWS_SHADOWMASK");
                cb.EnableShaderKeyword("LIGHTMAP_SHADOW_MIXING");
            }
            else
            {
                cb.EnableShaderKeyword("SHADOWS_SHADOWMASK");
            }

            // Starts afresh on each Draw call. The lightmap textures are rebound only when the
            // index changes.
            var lastLightmapIndex = -1;
            foreach (var item in list)
            {
                helpMpb.Clear();
                // A batch with lightmapIndex -1 binds nothing and draws with whatever lightmap
                // textures were bound last.
                if (lastLightmapIndex != item.lightmapIndex && item.lightmapIndex > -1)
                {
                    lastLightmapIndex = item.lightmapIndex;
                    cb.SetGlobalTexture(UNITY_LIGHTMAP_ID, lightmaps[lastLightmapIndex].lightmapColor);
                    cb.SetGlobalTexture(UNITY_LIGHTMAP_IND_ID, lightmaps[lastLightmapIndex].lightmapDir);
                    cb.SetGlobalTexture(UNITY_SHADOW_MASK_ID, lightmaps[lastLightmapIndex].shadowMask);
                }

                var instanceCount = item.instanceIndex.Count;
                lightmapScaleAndOffset.Clear();
                for (var i = 0; i < instanceCount; i++)
                {
                    // Slot i of the matrix array and entry i of the scale-offset list belong to
                    // the same instance.
                    var instanceIndex = item.instanceIndex[i];
                    local2WorldMatrix4X4S[i] = l2wList[instanceIndex];
                    lightmapScaleAndOffset.Add(los[instanceIndex]);
                }

                helpMpb.SetVectorArray(UNITY_LIGHTMAP_SCALE_OFFSET, lightmapScaleAndOffset);
                var count = item.sharedMesh.subMeshCount;
                // One instanced draw per submesh, all with the batch material and shader pass 0.
                for (var i = 0; i < count; i++)
                {
                    cb.DrawMeshInstanced(item.sharedMesh, i, item.sharedMaterial, 0, local2WorldMatrix4X4S,
                        instanceCount, helpMpb);
                }
            }

            cb.DisableShaderKeyword("_DYNAMIC_INSTANCE");
        }

        public void DrawShadowmap(List<StaticRenderBatch> beforeOpaque, List<StaticRenderBatch> afterOpaque,
            CommandBuffer cb, Vector4 bias)
        {
            // The bias applies only while these shadow casters are drawn; it is set back to zero
            // at the end.
            cb.SetGlobalVector(ShaderVariableManager.BF_SHADOW_BIAS_ID.ID, bias);
            var l2wList = Singleton<StaticRenderManager>.Ins.Local2WorldMatrix4X4S;
            // Before-opaque batches have no cutoff, so alpha testing is turned off for them.
            cb.DisableShaderKeyword("_ENABLE_CUTOFF");
            for (int i = 0, count = beforeOpaque.Count; i < count; i++)
            {
                var item = beforeOpaque[i];
                var instanceCount = item.instanceIndex.Count;
                for (var j = 0; j < instanceCount; j++)
                {
                    var instanceIndex = item.instanceIndex[j];
                    local2WorldMatrix4X4S[j] = l2wList[instanceIndex];
                }

                var subMeshCountCount = item.sharedMesh.subMeshCount;
                for (var j = 0; j < subMeshCountCount; j++)
                {
                    cb.DrawMeshInstanced(item.sharedMesh, j, shadowDefaultMaterial, 0, local2WorldMatrix4X4S,
                        instanceCount);
                }
            }

            cb.EnableShaderKeyword("_ENABLE_CUTOFF");
            helpMpb.Clear();
            for (int i = 0, count = afterOpaque.Count; i < count; i++)
            {
                var item = afterOpaque[i];
                var instanceCount = item.instanceIndex.Count;
                for (var j = 0; j < instanceCount; j++)
                {
                    var instanceIndex = item.instanceIndex[j];
                    local2WorldMatrix4X4S[j] = l2wList[instanceIndex];
                }

                // The shared shadow material has no per-batch texture, so the main texture is set
                // globally and the cutoff through the property block before each batch.
                cb.SetGlobalTexture(MAIN_TEX, item.mainTexture);
                helpMpb.SetFloat(CUTOFF_ID, item.cutoff);
                var subMeshCount = item.sharedMesh.subMeshCount;
                for (var j = 0; j < subMeshCount; j++)
                {
                    cb.DrawMeshInstanced(item.sharedMesh, j, shadowDefaultMaterial, 0, local2WorldMatrix4X4S,
                        instanceCount, helpMpb);
                }
            }

            cb.DisableShaderKeyword("_ENABLE_CUTOFF");
            cb.SetGlobalVector(ShaderVariableManager.BF_SHADOW_BIAS_ID.ID, Vector4.zero);
            // After the casters are drawn, the active render target is bound as the shadowmap
            // texture for shaders that read it later.
            cb.SetGlobalTexture(UNITY_SHADOWMAP_TEXTURE, BuiltinRenderTextureType.CurrentActive);
        }

        public void DrawShadow(List<StaticRenderBatch> beforeOpaque, List<StaticRenderBatch> afterOpaque,
            CommandBuffer cb, ShadowSliceData data, Vector4 bias, RenderTexture rt)
        {
            cb.BeginSample("CommandDrawShadow");
            // Limits drawing to this slice's square region of the shadow atlas.
            cb.SetViewport(new Rect(data.OffsetX, data.OffsetY, data.Resolution, data.Resolution));
            cb.SetViewProjectionMatrices(data.ViewMatrix, data.ProjectionMatrix);
            // Insets the scissor by 4 pixels on each side. For example, offset (1024, 0) with
            // resolution 1024 gives a rect starting at (1028, 4), 1016 pixels wide and high.
            cb.EnableScissorRect(new Rect(data.OffsetX + 4, data.OffsetY + 4, data.Resolution - 8, data.Resolution - 8));
            cb.ClearRenderTarget(true, true, Color.clear);
            cb.SetGlobalVector(ShaderVariableManager.BF_SHADOW_BIAS_ID.ID, bias);
            var l2wList = Singleton<StaticRenderManager>.Ins.Local2WorldMatrix4X4S;
            cb.DisableShaderKeyword("_ENABLE_CUTOFF");
            for (int i = 0, count = beforeOpaque.Count; i < count; i++)
            {
                var item = beforeOpaque[i];
                var instanceCount = item.instanceIndex.Count;
                for (var j = 0; j < instanceCount; j++)
                {
                    var instanceIndex = item.instanceIndex[j];
                    local2WorldMatrix4X4S[j] = l2wList[instanceIndex];
                }

                var subMeshCountCount = item.sharedMesh.subMeshCount;
                for (var j = 0; j < subMeshCountCount; j++)
                {
                    cb.DrawMeshInstanced(item.sharedMesh, j, shadowDefaultMaterial, 0, local2WorldMatrix4X4S,
                        instanceCount);
                }
            }

            cb.EnableShaderKeyword("_ENABLE_CUTOFF");
            helpMpb.Clear();
            for (int i = 0, count = afterOpaque.Count; i < count; i++)
            {
                var item = afterOpaque[i];
                var instanceCount = item.instanceIndex.Count;
                for (var j = 0; j < instanceCount; j++)
                {
                    var instanceIndex = item.instanceIndex[j];
                    local2WorldMatrix4X4S[j] = l2wList[instanceIndex];
                }

                cb.SetGlobalTexture(MAIN_TEX, item.mainTexture);
                helpMpb.SetFloat(CUTOFF_ID, item.cutoff);
                var subMeshCount = item.sharedMesh.subMeshCount;
                for (var j = 0; j < subMeshCount; j++)
                {
                    cb.DrawMeshInstanced(item.sharedMesh, j, shadowDefaultMaterial, 0, local2WorldMatrix4X4S,
                        instanceCount, helpMpb);
                }
            }

            cb.DisableShaderKeyword("_ENABLE_CUTOFF");
            cb.SetGlobalVector(ShaderVariableManager.BF_SHADOW_BIAS_ID.ID, Vector4.zero);
            cb.EndSample("CommandDrawShadow");
        }
    }
}
