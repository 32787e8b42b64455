/*
 * Drives static-object rendering for the main camera and, depending on shadow quality, for either
 * one distance-shadow camera or a set of cascaded shadow cameras. Init builds the helpers and
 * attaches two command buffers to the main camera; Update culls each frame and receives one index
 * list per camera through CullCallBack, which caches them by camera; Render then combines each
 * cached list and records draws into that camera's command buffer. Update and Render both pick the
 * shadow path from lastShadowLevel, which RefreshShadowQuality keeps in step with SYShadowQuality,
 * and both do nothing until Init has run.
 */
using HotUpdate.Event;
using AOT;
using HotUpdate;
using UnityEngine;
using UnityEngine.Rendering;
using System.Collections.Generic;

namespace HotUpdate.Render
{
    /// <summary>
    /// 静态渲染渲染流程
    /// </summary>
    public class StaticRendererPass
    {
        /// <summary>
        /// 对CullResult按照是否透明，材质球相同，lightmapindex相同进行合批
        /// </summary>
        private StaticRenderCombine combine;
        /// <summary>
        /// 将combine的结果根据lightmap,材质球属性分块，存入CombineDataBlock。
        /// 通过CommandBuffer进行渲染
        /// </summary>
        private StaticRenderDrawBatch staticRenderDrawBatch;
        /// <summary>
        /// 将CullResult存储的MeshRenderer,按Lightmap进行排序存储在cullResultBlockList
        /// </summary>
        private StaticRenderCullResult cullResult;
        /// <summary>
        /// 级联阴影
        /// </summary>
        private CascadedShadow cascadedShadow;
        /// <summary>
        /// 距离阴影
        /// </summary>
        private DistanceShadow distanceShadow;
        /// <summary>
        /// 初始化完成
        /// </summary>
        private bool initialized = false;
        /// <summary>
        /// 主相机不透明物体渲染CommandBuffe
        /// </summary>
        private CommandBuffer opaqueCb;
        /// <summary>
        /// 主相机AlphaTest物体渲染CommandBuffe
        /// </summary>
        private CommandBuffer alphaTestCb;
        /// <summary>
        /// 主相机
        /// </summary>
        private Camera mainCamera;
        /// <summary>
        /// 缓存相机StaticRenderCullResult筛选出来的渲染物体
        /// </summary>
        private readonly Dictionary<Camera, List<int>> cameraCullResultDic = new Dictionary<Camera, List<int>>();
        /// <summary>
        /// 当前job处理的索引(JobFrameCount 0  1  2)
        /// </summary>
        private int jobFrameIndex = 3;
        /// <summary>
        /// 上次阴影精度级别
        /// </summary>
        private int lastShadowLevel;
        /// <summary>
        /// 空的相机列表
        /// </summary>
        private readonly List<Camera> empty = new List<Camera>(0);
        /// <summary>
        /// 眼睛看到的范围缩放值(大于1，看的更远)
        /// </summary>
        public float eyeRangeScale = 1;
        /// <summary>
        /// CullResult回调函数
        /// </summary>
        private CullResultAction cullResultAction;
        /// <summary>
        /// Instance
        /// </summary>
        public static StaticRendererPass Instance;

        /// <summary>
        /// Also sets Instance to this object, so the latest Init call is the one Instance refers
        /// to.
        /// </summary>
        public void Init(Camera pMainCamera, Light pLight)
        {
            this.mainCamera = pMainCamera;
            this.opaqueCb = new CommandBuffer() { name = "DynamicGpuInstance" };
            this.alphaTestCb = new CommandBuffer() { name = "DynamicGpuInstance" };
            this.cullResult = new StaticRenderCullResult();
            this.staticRenderDrawBatch = new StaticRenderDrawBatch();
            this.combine = new StaticRenderCombine();
            this.cascadedShadow = new CascadedShadow();
            this.distanceShadow = new DistanceShadow();
            // Both buffers run at AfterGBuffer; Unity runs buffers on one event in the order they
            // were added, so alphaTestCb's commands come before opaqueCb's here.
            mainCamera.AddCommandBuffer(CameraEvent.AfterGBuffer, alphaTestCb);
            mainCamera.AddCommandBuffer(CameraEvent.AfterGBuffer, opaqueCb);
            this.cullResult.Init();
            this.cascadedShadow.Init(pMainCamera, pLight);
            this.distanceShadow.Init(pMainCamera, pLight);
            // Only HIGH turns on distance shadows and only VERY_HIGH turns on cascaded shadows;
            // any other level leaves both off and Update culls for the main camera alone.
            lastShadowLevel = SYShadowQuality.Level;
            if (lastShadowLevel == SYShadowQuality.HIGH) distanceShadow.Enable();
            else if (lastShadowLevel == SYShadowQuality.VERY_HIGH) cascadedShadow.Enable();
            // From here on, quality changes reach RefreshShadowQuality, which swaps the active
            // shadow mode.
            SYShadowQuality.Register(RefreshShadowQuality);
            this.initialized = true;
            Instance = this;
            jobFrameIndex = 3;
            // The delegate is created once here, so each frame's Do or DoJob call gets the same
            // instance instead of a new conversion of the method group.
            cullResultAction = CullCallBack;
            // Dispose runs on the OnDestroy event and tears down what Init created.
            AOT.Singleton<EventModule>.Ins.WatchEvent(EventUnityType.OnDestroy, Dispose);
        }

        public void RefreshLightmap(LightmapData[] pLightmaps)
        {
            // Only stores the array reference; StaticRenderDrawBatch reads it when drawing.
            staticRenderDrawBatch.lightmaps = pLightmaps;
        }
        /// <summary>
        /// 阴影等级变化了，回调函数
        /// </summary>
        private void RefreshShadowQuality()
        {
            if (SYShadowQuality.Level != lastShadowLevel)
            {
                // The old mode is disabled before lastShadowLevel changes, so the mode switched
                // off is the one that was on; moving between two levels that use neither mode
                // changes nothing.
                if (lastShadowLevel == SYShadowQuality.HIGH) distanceShadow.Disable();
                else if (lastShadowLevel == SYShadowQuality.VERY_HIGH) cascadedShadow.Disable();
                lastShadowLevel = SYShadowQuality.Level;
                if (lastShadowLevel == SYShadowQuality.HIGH) { distanceShadow.Enable(); }
                else if (lastShadowLevel == SYShadowQuality.VERY_HIGH) { cascadedShadow.Enable(); }
            }
        }
        /// <summary>
        /// 剔除
        /// </summary>
        public void Update()
        {
            if (!initialized) { return; }
            // Each branch refreshes the active shadow helper's culling mask and slice data before
            // culling, so the shadow cameras are current when cullResult tests against them; HIGH
            // and the no-shadow case use Do, VERY_HIGH uses DoJob.
            if (lastShadowLevel == SYShadowQuality.HIGH)
            {
                distanceShadow.RefreshCullingMask();
                distanceShadow.RefreshShadowSliceData();
                cullResult.Cull(mainCamera, distanceShadow.ShadowmapCamera);
                cullResult.Do(cullResultAction, eyeRangeScale);
            }
            else if (lastShadowLevel == SYShadowQuality.VERY_HIGH)
            {
                cascadedShadow.RefreshCullingMask();
                cascadedShadow.RefreshShadowSliceData();
                cullResult.Cull(mainCamera, cascadedShadow.ShadowCameraObject);
                cullResult.DoJob(cullResultAction, eyeRangeScale);
            }
            else
            {
                // With the empty camera list only the main camera gets a result.
                cullResult.Cull(mainCamera, empty);
                cullResult.Do(cullResultAction, eyeRangeScale);
            }
            // Cycles 3, 2, 1, 0 and back to 3; Init and ResetCommandBuffer also restart it at 3.
            jobFrameIndex--;
            if (jobFrameIndex < 0)
            {
                jobFrameIndex = 3;
            }
        }

        /// <summary>
        /// StaticRenderCullResult剔除返回结果构造
        /// </summary>
        /// <param name="result">不同相机结果不一样</param>
        /// <param name="cam"></param>
        private void CullCallBack(List<int> result, Camera cam)
        {
            //key:相机和阴影Camera， value：剔除的物体
            if (cameraCullResultDic.TryGetValue(cam, out List<int> list))
            {
                // From the second result on, the cached list for that camera is reused; the
                // indices are copied so the cache does not share the caller's list.
                list.Clear();
                list.AddRange(result);
            }
            else
            {
                cameraCullResultDic.Add(cam, new List<int>(result));
            }
        }
        public void Render()
        {
            if (!initialized) { return; }
            // Shadow lists are read with the indexer, which throws if Update has not yet produced
            // a result for that shadow camera, so Render must follow Update.
            if (lastShadowLevel == SYShadowQuality.HIGH)
            {
                CommandBuffer shadowCB = distanceShadow.CommandBuffer;
                List<int> cullResultList = cameraCullResultDic[distanceShadow.ShadowmapCamera];
                // Each Combine result is drawn right away, before the next Combine call reuses the
                // same combine instance and its lists.
                combine.Combine(cullResultList, true, true);
                // Clearing before recording stops the buffer from piling up every frame's draws.
                shadowCB.Clear();
                staticRenderDrawBatch.DrawShadowmap(combine.CombineBeforeOpaqueList, combine.CombineAfterOpaqueList, shadowCB, distanceShadow.ShadowBias);
            }
            else if (lastShadowLevel == SYShadowQuality.VERY_HIGH)
            {
                int count = cascadedShadow.ShadowCameraObject.Count;
                // ShadowCameraObject, ShadowCameraCommandBuffers and ShadowSliceData are read at
                // the same index, so they must match in length and order.
                for (int i = 0; i < count; i++)
                {
                    Camera shadowCamera = cascadedShadow.ShadowCameraObject[i];
                    CommandBuffer shadowCameraCommandBuffers = cascadedShadow.ShadowCameraCommandBuffers[i];
                    ShadowSliceData data = cascadedShadow.ShadowSliceData[i];
                    var cullResultList = cameraCullResultDic[shadowCamera];
                    combine.Combine(cullResultList, true, false);
                    cascadedShadow.GetShadowBias(shadowCamera, out Vector4 shadowBias);
                    shadowCameraCommandBuffers.Clear();
                    staticRenderDrawBatch.DrawShadow(combine.CombineBeforeOpaqueList, combine.CombineAfterOpaqueList, shadowCameraCommandBuffers, data, shadowBias, cascadedShadow.Shadowmap);
                }
            }

            // TryGetValue here: if the main camera has no result yet, nothing is recorded and both
            // buffers keep their earlier commands.
            if (cameraCullResultDic.TryGetValue(mainCamera, out List<int> mainCameraCullResultList))
            {
                combine.Combine(mainCameraCullResultList, false, true);
                opaqueCb.Clear();
                // The before-opaque group goes to opaqueCb and the after-opaque group to
                // alphaTestCb.
                staticRenderDrawBatch.Draw(combine.CombineBeforeOpaqueList, opaqueCb);
                alphaTestCb.Clear();
                staticRenderDrawBatch.Draw(combine.CombineAfterOpaqueList, alphaTestCb);
            }
        }
        public void ClearCommandBuffer()
        {
            // Buffers are detached but not released, so ResetCommandBuffer can attach the same
            // ones again; Unity's object check is false for a destroyed camera.
            if (mainCamera)
            {
                mainCamera.RemoveCommandBuffer(CameraEvent.AfterGBuffer, opaqueCb);
                mainCamera.RemoveCommandBuffer(CameraEvent.AfterGBuffer, alphaTestCb);
            }
            cascadedShadow.ClearCommandBuffer();
            distanceShadow.ClearCommandBuffer();
        }
        public void ResetCommandBuffer()
        {
            jobFrameIndex = 3;
            if (mainCamera)
            {
                mainCamera.AddCommandBuffer(CameraEvent.AfterGBuffer, opaqueCb);
                mainCamera.AddCommandBuffer(CameraEvent.AfterGBuffer, alphaTestCb);
            }
            cascadedShadow.ResetCommandBuffer();
            distanceShadow.ResetCommandBuffer();
        }
        private void Dispose()
        {
            // Buffers are released after being detached, and initialized is cleared last so later
            // Update and Render calls return at once.
            cullResult.Dispose();
            distanceShadow.Dispose();
            cascadedShadow.Dispose();
            mainCamera.RemoveCommandBuffer(CameraEvent.AfterGBuffer, opaqueCb);
            mainCamera.RemoveCommandBuffer(CameraEvent.AfterGBuffer, alphaTestCb);
            opaqueCb.Release();
            alphaTestCb.Release();
            mainCamera = null;
            initialized = false;
        }
    }
}
