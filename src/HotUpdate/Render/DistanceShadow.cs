/*
 * Fits one orthographic helper camera to the light's shadow slice and uses its projection to work
 * out a depth and normal bias. A command buffer named ShadowCaster is attached to the directional
 * light after its shadow-map pass and exposed for others to fill. Init creates both and must come
 * first. Enable and Disable attach and detach the buffer; ClearCommandBuffer and
 * ResetCommandBuffer do the same only while enabled.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace  HotUpdate.Render
{
    public class DistanceShadow
    {
        private static readonly int[] SHADOW_RESOLUTION = { 1024, 2048, 2048, 4096 };
        private Camera mainCamera;
        private Light light;
        private CommandBuffer shadowCameraCommandBuffer;
        private ShadowSliceData shadowSliceData;
        private Camera helpShadowCamera;

        private Vector4 shadowBias;
        public Camera ShadowmapCamera => helpShadowCamera;
        public CommandBuffer CommandBuffer => shadowCameraCommandBuffer;
        private bool enable;

        public Vector4 ShadowBias => shadowBias;
        public void Init(Camera pMainCamera, Light pLight)
        {
            mainCamera = pMainCamera;
            light = pLight;

            shadowCameraCommandBuffer = new CommandBuffer { name = "ShadowCaster" };
            helpShadowCamera = new GameObject("DistanceCamera").AddComponent<Camera>();
            helpShadowCamera.clearFlags = CameraClearFlags.Nothing;
            helpShadowCamera.orthographic = true;
            helpShadowCamera.allowDynamicResolution = false;
            helpShadowCamera.allowMSAA = false;
            helpShadowCamera.allowHDR = false;
            helpShadowCamera.useOcclusionCulling = false;
            // The helper camera is switched off here. Only its transform and projectionMatrix are
            // used later, in RefreshShadowSliceData.
            GameObjectUtil.SetActive(helpShadowCamera, false);
            helpShadowCamera.transform.SetParent(mainCamera.transform.parent.parent);

            helpShadowCamera.orthographic = true;
        }

        public void Enable()
        {
            enable = true;
            light.AddCommandBuffer(LightEvent.AfterShadowMapPass, shadowCameraCommandBuffer, ShadowMapPass.Directional);
        }

        public void Disable()
        {
            enable = false;
            // Removes every command buffer on the light, not only this class's buffer.
            light.RemoveAllCommandBuffers();
        }

        public void ClearCommandBuffer()
        {
            if (!enable) { return; }
            light.RemoveAllCommandBuffers();
        }

        public void ResetCommandBuffer()
        {
            if (!enable) { return; }
            light.AddCommandBuffer(LightEvent.AfterShadowMapPass, shadowCameraCommandBuffer, ShadowMapPass.Directional);
        }

        public void RefreshCullingMask()
        {
            var cullingMask = mainCamera.cullingMask;
            // The complement of CascadedShadow's mask: layers 22 to 28 are removed and every other
            // layer of the main camera is kept.
            cullingMask &= ~((1 << 22) | (1 << 23) | (1 << 24) | (1 << 25) | (1 << 26) | (1 << 27) | (1 << 28));
            helpShadowCamera.cullingMask = cullingMask;
        }

        public void RefreshShadowSliceData()
        {
            ShadowUtil.ComputeShadowSliceData(light, mainCamera, ref shadowSliceData);
            var transform = helpShadowCamera.transform;
            transform.rotation = light.transform.rotation;
            transform.position = shadowSliceData.LightCameraWorldPosition;
            helpShadowCamera.nearClipPlane = shadowSliceData.LightCameraOrthParam.z;
            helpShadowCamera.farClipPlane = shadowSliceData.LightCameraOrthParam.w;
            helpShadowCamera.aspect = shadowSliceData.LightCameraOrthParam.x;
            helpShadowCamera.orthographicSize = shadowSliceData.LightCameraOrthParam.y;
            // projectionMatrix is read after the ortho values above are set. The resolution comes
            // from the quality level, for example VeryHigh gives 4096, and soft shadows are always
            // off here.
            shadowBias = ShadowUtil.GetShadowBias(ShadowParams.distanceDepthBias, ShadowParams.distanceNormalBias, helpShadowCamera.projectionMatrix, SHADOW_RESOLUTION[(int)QualitySettings.shadowResolution], false);
        }

        public void Dispose()
        {
            // Removes only this class's buffer, unlike Disable.
            light.RemoveCommandBuffer(LightEvent.AfterShadowMapPass, shadowCameraCommandBuffer);
            DisposeObject(helpShadowCamera);
        }

        private void DisposeObject(UnityEngine.Object obj)
        {
            Object.Destroy(obj);
        }
    }
}
