/*
 * Builds a cascaded directional-light shadow map from ordinary orthographic cameras, one per
 * QualitySettings.shadowCascades. Every camera draws into one temporary atlas texture through a
 * replacement shader. Init must run first, because it stores the main camera, light and caster
 * shader. Enable then calls ComputeShadowResolution, which clears and rebuilds the atlas, the
 * cameras and their command buffers. RefreshShadowSliceData moves each camera to the slice that
 * ShadowUtil computes, stores its matrices and bias, and pushes the shader values.
 * shadowCameraObject, ShadowCameraCommandBuffers and shadowSliceDatas share one index per cascade.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace HotUpdate.Render
{
    public class CascadedShadow 
    {
        /// <summary>
        /// Indexed by (int)QualitySettings.shadowResolution, from Low to VeryHigh as 0 to 3. For
        /// example, High gives index 2, which gives 2048, and that number is handed to
        /// ShadowUtil.GetShadowResolutionAtlas.
        /// </summary>
        private static readonly int[] SHADOW_RESOLUTION = { 1024, 2048, 2048, 4096 };

        private Camera mainCamera;
        private Light light;
        private RenderTexture shadowmap;
        /// <summary>
        /// Filled per cascade camera in RefreshShadowSliceData and read back through GetShadowBias.
        /// A camera that has never been refreshed is missing, so GetShadowBias returns false for
        /// it.
        /// </summary>
        private readonly Dictionary<Camera, Vector4> shadowBias = new Dictionary<Camera, Vector4>(4);
        /// <summary>
        /// ShadowSliceData is a struct, since the array elements are used without being created.
        /// Element reads are therefore copies and have to be stored back. There are four slots;
        /// only the first shadowCascades slots are used.
        /// </summary>
        private readonly ShadowSliceData[] shadowSliceDatas = new ShadowSliceData[4];
        private readonly List<Camera> shadowCameraObject = new List<Camera>(4);
        private readonly float[] cascadedBiasScaleArray = new float[4];
        private Shader castShadowShader;
        public List<CommandBuffer> ShadowCameraCommandBuffers { get; } = new List<CommandBuffer>(4);
        private bool enable;

        public ShadowSliceData[] ShadowSliceData => shadowSliceDatas;
        public List<Camera> ShadowCameraObject => shadowCameraObject;

        public RenderTexture Shadowmap => shadowmap;
        public void Init(Camera pMainCamera, Light pLight)
        {
            mainCamera = pMainCamera;
            light = pLight;

            castShadowShader = GlobalShaderAsset.GetShader(HideShaderType.ReplaceShadow);
        }

        public void Enable()
        {
            enable = true;
            QualitySettings.shadowmaskMode = ShadowmaskMode.DistanceShadowmask;
            QualitySettings.shadowDistance = 0;
            // ComputeShadowResolution starts with Clear, so calling Enable again rebuilds the
            // cameras rather than adding a second set.
            ComputeShadowResolution();
        }

        public void Disable()
        {
            enable = false;
            Clear();
        }

        public void ClearCommandBuffer()
        {
            if (!enable) { return; }
            for (int i = 0, count = shadowCameraObject.Count; i < count; i++)
            {
                var shadowCam = shadowCameraObject[i];
                // A culling mask of 0 keeps the detached camera from drawing any objects until
                // RefreshCullingMask sets it again.
                shadowCam.cullingMask = 0;
                // Index i pairs each camera with the buffer that was created for it in the same
                // loop of ComputeShadowResolution.
                shadowCam.RemoveCommandBuffer(CameraEvent.BeforeForwardOpaque, ShadowCameraCommandBuffers[i]);
            }
        }

        public void ResetCommandBuffer()
        {
            if (!enable) { return; }
            for (int i = 0, count = shadowCameraObject.Count; i < count; i++)
            {
                var shadowCam = shadowCameraObject[i];
                shadowCam.AddCommandBuffer(CameraEvent.BeforeForwardOpaque, ShadowCameraCommandBuffers[i]);
            }
        }

        public bool GetShadowBias(Camera cam, out Vector4 value)
        {
            return shadowBias.TryGetValue(cam, out value);
        }

        public void RefreshPixelRect(Camera cam)
        {
            // Only acts when cam is one of the cascade cameras. It puts back that cascade's square
            // region of the atlas; any other camera is left as it is.
            for (int i = 0, count = shadowCameraObject.Count; i < count; i++)
            {
                if (cam == shadowCameraObject[i])
                {
                    var sliceData = shadowSliceDatas[i];
                    cam.pixelRect = new Rect(sliceData.OffsetX, sliceData.OffsetY, sliceData.Resolution, sliceData.Resolution);
                    return;
                }
            }
        }

        public void RefreshShadowSliceData()
        {
            // Relies on the cameras that Enable built for the cascade count in effect at that
            // time.
            ShadowUtil.ComputeShadowSliceData(light, mainCamera, ShadowParams.cascadedShadowDistance, shadowSliceDatas);
            for (int i = 0; i < QualitySettings.shadowCascades; i++)
            {
                var sliceData = shadowSliceDatas[i];
                var shadowCam = shadowCameraObject[i];
                var transform = shadowCam.transform;
                transform.rotation = light.transform.rotation;
                transform.position = sliceData.LightCameraWorldPosition;
                shadowCam.pixelRect = new Rect(sliceData.OffsetX, sliceData.OffsetY, sliceData.Resolution, sliceData.Resolution);
                // LightCameraOrthParam packs aspect, orthographic size, near and far into x, y, z
                // and w.
                shadowCam.nearClipPlane = sliceData.LightCameraOrthParam.z;
                shadowCam.farClipPlane = sliceData.LightCameraOrthParam.w;
                shadowCam.aspect = sliceData.LightCameraOrthParam.x;
                shadowCam.orthographicSize = sliceData.LightCameraOrthParam.y;

                // The matrices are read after the clip planes and size are set, so they match this
                // frame's slice.
                sliceData.ViewMatrix = shadowCam.worldToCameraMatrix;
                sliceData.ProjectionMatrix = shadowCam.projectionMatrix;
                sliceData.ShadowTransform = ShadowUtil.GetShadowTransform(sliceData.ProjectionMatrix, sliceData.ViewMatrix);
                ShadowUtil.ApplySliceTransform(ref sliceData, shadowmap.width, shadowmap.height);

                // Writes the changed copy back into the array, since sliceData is a struct copy.
                shadowSliceDatas[i] = sliceData;
                // With cascadedPixelBias set, the raw depth and normal bias go in as x and y.
                // Otherwise the bias is worked out from the projection and slice resolution and
                // divided by cascade index + 1. For example, a computed (4, 0.2) gives cascade 0
                // (4, 0.2) and cascade 1 (2, 0.1).
                shadowBias[shadowCam] = ShadowParams.cascadedPixelBias ? new Vector4(ShadowParams.cascadedDepthBias, ShadowParams.cascadedNormalBias) : ShadowUtil.GetShadowBias(ShadowParams.cascadedDepthBias, ShadowParams.cascadedNormalBias, sliceData.ProjectionMatrix, sliceData.Resolution, ShadowParams.cascadedSoftShadow) / (i + 1);
                cascadedBiasScaleArray[i] = ShadowUtil.GetShadowBiasScale(sliceData.ProjectionMatrix, sliceData.Resolution, ShadowParams.cascadedSoftShadow);
            }
            // Passes 1 - shadowStrength; a light with strength 0.8 gives 0.2.
            ShadowUtil.RefreshShaderProperty(shadowSliceDatas, 1 - light.shadowStrength, ShadowParams.cascadedSoftShadow, ShadowParams.cascadedPixelBias, cascadedBiasScaleArray);
        }

        public void RefreshCullingMask()
        {
            var cullingMask = mainCamera.cullingMask;
            // Keeps only layers 22 to 28 of the main camera's mask. For example, a main mask
            // holding layers 0 and 23 leaves the shadow cameras with layer 23 alone.
            // DistanceShadow uses the complement.
            cullingMask &= ((1 << 22) | (1 << 23) | (1 << 24) | (1 << 25) | (1 << 26) | (1 << 27) | (1 << 28));
            foreach (var shadowCam in shadowCameraObject) { shadowCam.cullingMask = cullingMask; }
        }

        public void Dispose()
        {
            Clear();
        }

        private void Clear()
        {
            foreach (var commandBuffer in ShadowCameraCommandBuffers) { commandBuffer.Dispose(); }
            // The Unity bool check skips cameras whose objects are already destroyed. Destroying
            // the GameObject also removes the Camera component on it.
            foreach (var cam in shadowCameraObject) { if (cam) { DisposeObject(cam.gameObject); } }
            shadowCameraObject.Clear();
            ShadowCameraCommandBuffers.Clear();
            if (shadowmap)
            {
                // The atlas goes back to Unity's temporary pool, and the field is nulled so a
                // second Clear skips it.
                RenderTexture.ReleaseTemporary(shadowmap);
                shadowmap = null;
            }
        }

        private void ComputeShadowResolution()
        {
            Clear();
            // The returned vector holds the atlas width and height in x and y, and the per-cascade
            // square size in z.
            var shadowResolutionAtlas = ShadowUtil.GetShadowResolutionAtlas(SHADOW_RESOLUTION[(int)QualitySettings.shadowResolution]);
            shadowmap = ShadowUtil.GetTemporaryShadowTexture(shadowResolutionAtlas.x, shadowResolutionAtlas.y, 16);
            shadowmap.name = "BFShadowMap";
            shadowmap.hideFlags = HideFlags.DontSave;
            // All four slots are reset, not just the active cascades, so slots left over from a
            // larger cascade count do not carry old values.
            for (int i = 0; i < shadowSliceDatas.Length; i++) { shadowSliceDatas[i].Clear(); }
            for (int i = 0, count = QualitySettings.shadowCascades; i < count; i++)
            {
                shadowSliceDatas[i].Resolution = shadowResolutionAtlas.z;
                var go = new GameObject(string.Format("Cascaded_{0}", i));
                go.hideFlags = HideFlags.DontSave;
                // Needs the main camera to have both a parent and a grandparent; the cascade
                // objects sit beside its parent.
                go.transform.SetParent(mainCamera.transform.parent.parent);
                go.transform.rotation = light.transform.rotation;
                go.tag = "CascadedShadow";

                var shadowCamera = go.AddComponent<Camera>();
                shadowCamera.clearFlags = CameraClearFlags.Nothing;
                shadowCamera.orthographic = true;
                shadowCamera.allowDynamicResolution = false;
                shadowCamera.allowMSAA = false;
                shadowCamera.allowHDR = false;
                shadowCamera.useOcclusionCulling = false;
                shadowCamera.cullingMask = mainCamera.cullingMask;
                shadowCamera.targetTexture = shadowmap;
                // Depths of -100, -99 and so on make the cascade cameras render in index order,
                // before cameras with a higher depth.
                shadowCamera.depth = -100 + i;
                // Under Unity's replacement rules, objects whose shaders lack a matching
                // "ReplaceTag" value are not drawn by these cameras.
                shadowCamera.SetReplacementShader(castShadowShader, "ReplaceTag");
                shadowCameraObject.Add(shadowCamera);

                var commandBuffer = new CommandBuffer { name = "ShadowCaster" };
                shadowCamera.AddCommandBuffer(CameraEvent.BeforeForwardOpaque, commandBuffer);
                ShadowCameraCommandBuffers.Add(commandBuffer);
                go.AddComponent<CameraFrustum>();
            }
            // Runs after the atlas exists, because the offsets depend on its final width and
            // height.
            ShadowUtil.RefreshShadowOffset(shadowmap.width, shadowmap.height);
            ShaderVariableManager.SetGlobalTexture(ShaderVariableManager.BF_CASCADED_SHADOW_MAP_TEXTURE, shadowmap);
        }

        private void DisposeObject(UnityEngine.Object obj)
        {
            Object.Destroy(obj);
        }
    }
}
