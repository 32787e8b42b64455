/*
 * Shows one extra scene on top of the current scene and later restores the previous scene. Show
 * records the active scene and starts an async additive load. When the load completes, it turns
 * off the main lights and main camera and makes the new scene active. UnShow unloads that scene,
 * makes the previous scene active again, turns the lights back on, and turns the main camera on
 * once the unload finishes, then releases the asset handle. The showed flag turns a repeated Show
 * or UnShow into a no-op, so one such scene is tracked at a time.
 */
using AOT;
using HotUpdate.Asset;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace HotUpdate.Play
{
    public class IndividualScene : Singleton<IndividualScene>
    {
        /// <summary>
        /// Handle returned by SceneUtil.SceneLoadAsync, later passed to AssetModule.Release. It is
        /// -1 when no handle is held.
        /// </summary>
        private int sceneSer = -1;
        private Scene scene;
        private Scene prevScene;
        private bool showed = false;

        public void Show(string sceneName)
        {
            if (showed)
            {
                return;
            }
            // The flag is set before loading finishes, so a second Show during the load is
            // ignored.
            showed = true;
            prevScene = SceneManager.GetActiveScene();
            sceneSer = SceneUtil.SceneLoadAsync(sceneName, (scene) =>
            {
                this.scene = scene;
                // 关闭 主相机 光源，注意后面添加场景的时候也要 关掉光源
                var lightMgr = Singleton<LightManager>.Ins;
                lightMgr.DirectionalLight.enabled = false;
                if (lightMgr.IndirectLight != null)
                {
                    lightMgr.IndirectLight.enabled = false;
                }
                if (lightMgr.Indirect2Light != null)
                {
                    lightMgr.Indirect2Light.enabled = false;
                }
                // The main camera stays inactive until UnShow turns it back on.
                GameObjectUtil.SetActive(Singleton<CameraManager>.Ins.Camera, false);

                SceneManager.SetActiveScene(scene);
            }, null, LoadSceneMode.Additive, LocalPhysicsMode.None);
        }
        public void UnShow()
        {
            if (!showed)
            {
                return;
            }
            showed = false;

            AsyncOperation operation = null;
            // scene is assigned only in the load callback. Until then it is the default Scene
            // value, which is not valid, so no unload starts and the camera turns back on
            // immediately.
            if (scene.IsValid())
            {
                operation = SceneManager.UnloadSceneAsync(scene);
            }
            // 上个场景
            if (prevScene.IsValid())
            {
                SceneManager.SetActiveScene(prevScene);
            }
            else
            {
                //这里会出现原场景不存在的问题
                LogUtil.LogError("原场景己不存在！");
            }
            // 开启 主相机 光源
            var lightMgr = Singleton<LightManager>.Ins;
            lightMgr.DirectionalLight.enabled = true;
            if (lightMgr.IndirectLight != null)
            {
                lightMgr.IndirectLight.enabled = true;
            }
            if (lightMgr.Indirect2Light != null)
            {
                lightMgr.Indirect2Light.enabled = true;
            }

            if (operation != null)
            {
                // When an unload is running, the main camera is reactivated only after it
                // completes.
                operation.completed += _operation =>
                {
                    GameObjectUtil.SetActive(Singleton<CameraManager>.Ins.Camera, true);
                };
            }
            else
            {
                GameObjectUtil.SetActive(Singleton<CameraManager>.Ins.Camera, true);
            }
            // The asset handle is released as soon as UnShow runs, then reset to -1.
            Singleton<AssetModule>.Ins.Release(sceneSer, true);
            sceneSer = -1;
        }
    }
}
