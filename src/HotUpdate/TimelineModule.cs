/*
 * Plays cutscene timelines one at a time, either as a prefab instantiated at the origin or as a
 * scene loaded additively. Play marks the module as playing and loads the asset under TimeLine/,
 * optionally waiting for the Load_Complete event. OnAssetLoaded and OnLoadComplete both check
 * isReady, so DoPlayPrefab or DoPlayScene runs only when the asset is loaded and any required wait
 * has ended. Those methods open the PC or mobile skip view and hook the director's stopped event.
 * Stop resets all of this state, restores the main scene's lights, releases the asset and raises
 * Timeline_Stop. PreLoad starts loads early, keyed by asset name, and Play releases a matching
 * preload handle after issuing its own load.
 */
using AOT;
using HotUpdate.Asset;
using HotUpdate.Event;
using HotUpdate.Play;
using HotUpdate.UI;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace HotUpdate
{
    public class TimelineModule : Singleton<TimelineModule>
    {
        /// <summary>
        /// 是否已经播放中
        /// </summary>
        public bool playing
        {
            get;
            private set;
        }

        /// <summary>
        /// File name without folder or extension. It is also used as the scene name and as the name
        /// of the scene's root object.
        /// </summary>
        public string curTimeLineName { get; private set; } = string.Empty;
        /// <summary>
        /// Together with mainScene, lets InitMainScene reuse the recorded scene while it stays
        /// loaded.
        /// </summary>
        private bool initedMain = false;

        private Scene mainScene;
        private Scene timelineScene;
        private PlayableDirector playable;
        private GameObject timelineObject;

        /// <summary>
        /// Handle from LoadAsync. Stop releases it and sets it to -1.
        /// </summary>
        private int loadSer;
        /// <summary>
        /// True when the path contains ".prefab"; anything else is loaded as a scene.
        /// </summary>
        private bool isPrefab;
        /// <summary>
        /// Called only on prefab timelines, with the instance's root transform and reprocessingTag.
        /// </summary>
        private Action<Transform, string> reprocessing;
        private string reprocessingTag;

        public void SetReprocessing(Action<Transform, string> reprocessing)
        {
            this.reprocessing = reprocessing;
        }

        public void Clear()
        {
            //播放中的过场动画先停止
            Stop();
            //清理预加载数据
            foreach (var data in preloadDatas)
            {
                // Each handle still held by a preload is released. Handles already taken by Play
                // were removed from the map there.
                AssetModule.Ins.Release(data.Value, true);
            }
            //移除要加载的过场动画的记录
            preloadDatas.Clear();
        }

        public void Stop()
        {
            // Returning when nothing is playing makes repeated calls, such as from OnStoped after
            // a manual Stop, do nothing.
            if (playing == false)
                return;
            ManagedSingleton<AudioModule>.Ins.PauseMusic();
            if (Device.IsPC)
            {
                UIController.Ins.CloseView<TimeLinePassViewPC>();
            }
            else
            {
                UIController.Ins.CloseView<TimeLinePassView>();
            }
            playing = false;
            curTimeLineName = string.Empty;
            reprocessingTag = string.Empty;
            playable = null;
            // The camera is reset only if a cutscene camera sync was made.
            if (cameraSer != -1)
            {
                CameraManager.Ins.Reset();
            }
            EventModule.Ins.RemoveEvent(CoreEventCode.Camera_StopAuxiliary, OnStopAuxiliary);
            if (timelineObject)
            {
                Object.Destroy(timelineObject);
                timelineObject = null;
            }
            // Only scene timelines have a valid scene. The main scene is made active again, the
            // lights that DoPlayScene turned off are turned back on, and the cutscene scene is
            // unloaded.
            if (timelineScene.IsValid())
            {
                SceneManager.SetActiveScene(mainScene);
                LightManager lightMgr = LightManager.Ins;
                lightMgr.DirectionalLight.enabled = true;
                if (lightMgr.IndirectLight != null)
                {
                    lightMgr.IndirectLight.enabled = true;
                }
                if (lightMgr.Indirect2Light != null)
                {
                    lightMgr.Indirect2Light.enabled = true;
                }
                SceneManager.UnloadSceneAsync(timelineScene);
            }
            if (loadSer != -1)
            {
                AssetModule.Ins.Release(loadSer, true);
                loadSer = -1;
            }
            // If playback was still waiting for Load_Complete, the watch is dropped so a later
            // main load cannot start a stopped cutscene.
            if (isReady == false)//停止加载
            {
                isReady = true;
                EventModule.Ins.RemoveEvent(LoadEvent.Load_Complete, OnLoadComplete);
            }
            EventModule.Ins.TriggerEvent(Events.Timeline_Stop);
        }

        private Dictionary<string, int> preloadDatas = new Dictionary<string, int>();

        /// <summary>
        /// （可选）提前加载
        /// </summary>
        public void PreLoad(string timeLinePath)
        {
            // Empty paths are ignored.
            if (string.IsNullOrEmpty(timeLinePath))
                return;
            string assetName = GetAssetName(timeLinePath);
            // Keys are asset names only, so "a/x.prefab" and "b/x.prefab" share the key "x" and
            // only the first is preloaded.
            if (preloadDatas.ContainsKey(assetName))
                return;
            int ser = AssetModule.Ins.LoadAsync<Object>("TimeLine/" + timeLinePath);
            preloadDatas.Add(assetName, ser);
        }

        /// <summary>
        /// Play runs after late seconds, so the already-playing and empty-path checks happen when
        /// the timer fires, not at this call.
        /// </summary>
        public void LatePlay(float late, string timeLinePath, bool waitLoadingComplete, string reprocessingTag = null)
        {
            Timer.Once(late, () =>
            {
                Play(timeLinePath, waitLoadingComplete, reprocessingTag);
            });
        }
        /// <summary>
        /// 播放
        /// </summary>
        /// <param name="timeLinePath">路径包括后缀，例如："ST-10001030.entity",不会从加载中心找prefab。</param>
        /// <param name="waitLoadingComplete">等待主场景加载、初始化完毕再播放timeline吗</param>
        /// <param name="reprocessingTag">（可选）reprocessing的额外参数</param>
        public void Play(string timeLinePath, bool waitLoadingComplete, string reprocessingTag = null)
        {
            // Only one cutscene can play. A second request logs an error and is dropped.
            if (playing) //播放动画时候做突现测试
            {
                LogUtil.LogError("正在播过场动画，又要播另一个，检查触发的时机是否合理");
                return;
            }
            if (string.IsNullOrEmpty(timeLinePath))
                return;
            // playing is set before loading, so another Play is rejected and Stop works while the
            // asset is still loading.
            playing = true;
            this.reprocessingTag = reprocessingTag;
            curTimeLineName = GetAssetName(timeLinePath);
            isPrefab = timeLinePath.Contains(".prefab");
            if (waitLoadingComplete)
            {
                isReady = false;
                EventModule.Ins.WatchEvent(LoadEvent.Load_Complete, OnLoadComplete, 1);
            }
            else
            {
                isReady = true;
            }
            // A null asset ends the attempt through Stop, which also clears playing.
            loadSer = AssetModule.Ins.LoadAsync<Object>("TimeLine/" + timeLinePath, (ser, asset) =>
            {
                if (asset != null)
                {
                    OnAssetLoaded(asset);
                }
                else
                {
                    Stop();
                }
            });

            // The preloaded handle is released only after this LoadAsync call has been issued.
            if (preloadDatas.TryGetValue(curTimeLineName, out int preSer))
            {
                AssetModule.Ins.Release(preSer, true);
                preloadDatas.Remove(curTimeLineName);
            }
        }

        private string GetAssetName(string path)
        {
            // Example: "Cut/ST-10001030.entity" gives i = 3 and j = 15, so Substring(4, 11)
            // returns "ST-10001030". Without a slash, i is -1 and the name starts at 0.
            if (string.IsNullOrEmpty(path)) return null;
            string name = string.Empty;
            int i = path.LastIndexOf("/");
            int j = path.LastIndexOf(".");
            // A path without a dot logs an error and returns an empty name.
            if (j == -1)
            {
                LogUtil.LogError("资源路径需加扩展名:" + path);
                return name;
            }
            name = path.Substring(i + 1, j - i - 1);
            return name;
        }

        /// <summary>
        /// Id of the cutscene camera sync, where -1 means none. OnStopAuxiliary compares against
        /// it.
        /// </summary>
        private int cameraSer = -1;
        /// <summary>
        /// False only while Play is waiting for the main load to finish.
        /// </summary>
        private bool isReady = true;

        /// <summary>
        /// If the asset is not loaded yet, nothing plays here, and OnAssetLoaded starts playback
        /// later because isReady is now true.
        /// </summary>
        private void OnLoadComplete()
        {
            isReady = true;
            if (isPrefab)
            {
                if (timelineObject != null)
                {
                    DoPlayPrefab();
                }
            }
            else if (timelineScene.IsValid())
            {
                DoPlayScene();
            }
        }

        //Asset已经加载进来了
        private void OnAssetLoaded(Object asset)
        {
            if (isPrefab)
            {
                // The prefab is instantiated at the origin. If still waiting, it stays inactive
                // until OnLoadComplete.
                timelineObject = Object.Instantiate(asset, Vector3.zero, Quaternion.identity) as GameObject;
                if (isReady)
                {
                    DoPlayPrefab();
                }
                else
                {
                    timelineObject.SetActive(false);
                }
            }
            else
            {
                // The scene is loaded by asset name, so a scene timeline's file name must match
                // its scene name.
                SceneManager.LoadSceneAsync(curTimeLineName, LoadSceneMode.Additive).completed += (operation) =>
                {
                    timelineScene = SceneManager.GetSceneByName(curTimeLineName);
                    if (timelineScene.IsValid())
                    {
                        if (isReady)
                        {
                            DoPlayScene();
                        }
                        else
                        {
                            // The root object named after the scene is hidden until ready, and
                            // DoPlayScene reactivates it.
                            GameObject.Find(curTimeLineName)?.SetActive(false);
                        }
                    }
                    else
                    {
                        // A scene that did not resolve by name ends playback.
                        Stop();
                    }
                };
            }
        }

        private void DoPlayPrefab()
        {
            ManagedSingleton<AudioModule>.Ins.PauseMusic();
            timelineObject.SetActive(true);
            TimeLineCamera timeLineCam = timelineObject.GetComponent<TimeLineCamera>();
            if (timeLineCam != null)
            {
                // The camera is reset before the cutscene camera is synced. The stop watch is
                // added only if the sync returned an id.
                CameraManager.Ins.Reset();
                cameraSer = CameraManager.Ins.CameraSync(timeLineCam.cam, true);
                if (cameraSer != -1)
                {
                    EventModule.Ins.WatchEvent(CoreEventCode.Camera_StopAuxiliary, OnStopAuxiliary);
                }
            }
            else
            {
                LogUtil.LogError("timeline里未找到相机:" + curTimeLineName);
            }
            playable = timelineObject.GetComponent<PlayableDirector>();
            // A prefab without a director or playable asset logs an error and is torn down through
            // Stop.
            if (playable == null || playable.playableAsset == null)
            {
                LogUtil.LogError("Timeline资源加载失败，未找到Playable组件数据");
                Stop();
                return;
            }
            if (Device.IsPC)
            {
                UIController.Ins.OpenView<TimeLinePassViewPC>(UIRootType.Special, null, playOpenAnim: false);
            }
            else
            {
                UIController.Ins.OpenView<TimeLinePassView>(UIRootType.Special, null, playOpenAnim: false);
            }
            //增加暂时过场动画处理的接口
            //例如人物隐藏，相机位置处理，等等
            reprocessing?.Invoke(timelineObject.transform, reprocessingTag);
            // When the director stops at the end of the cutscene, OnStoped calls Stop.
            playable.stopped += OnStoped;
        }

        private void OnStopAuxiliary(object data)
        {
            // Only the stop of this module's own synced camera ends the cutscene. The id is
            // cleared first, so Stop skips the camera reset.
            if ((int)data == cameraSer)
            {
                cameraSer = -1;
                Stop();
            }
        }

        private void DoPlayScene()
        {
            ManagedSingleton<AudioModule>.Ins.PauseMusic();
            // Records the main scene before the cutscene scene becomes active, again if the recorded one is no longer loaded.
            InitMainScene();
            // The main scene's lights are turned off while the cutscene scene lights the view, and
            // Stop turns them back on.
            LightManager lightMgr = LightManager.Ins;
            lightMgr.DirectionalLight.enabled = false;
            if (lightMgr.IndirectLight != null)
            {
                lightMgr.IndirectLight.enabled = false;
            }
            if (lightMgr.Indirect2Light != null)
            {
                lightMgr.Indirect2Light.enabled = false;
            }
            // The cutscene scene becomes the active scene, which Unity uses for lighting settings
            // and for newly created objects.
            SceneManager.SetActiveScene(timelineScene);
            GameObject.Find(curTimeLineName)?.SetActive(true);
            // Only root objects are searched, and the first PlayableDirector found is used.
            GameObject[] roots = timelineScene.GetRootGameObjects();
            for (int i = 0; i < roots.Length; ++i)
            {
                playable = roots[i].GetComponent<PlayableDirector>();
                if (playable != null)
                {
                    break;
                }
            }
            if (playable == null || playable.playableAsset == null)
            {
                LogUtil.LogError("Timeline场景加载失败，未找到Playable组件数据");
                Stop();
                return;
            }
            if (Device.IsPC)
            {
                UIController.Ins.OpenView<TimeLinePassViewPC>(UIRootType.Special, null, playOpenAnim: false);
            }
            else
            {
                UIController.Ins.OpenView<TimeLinePassView>(UIRootType.Special, null, playOpenAnim: false);
            }
            playable.stopped += OnStoped;
        }

        private void OnStoped(PlayableDirector obj)
        {
            Stop();
        }

        private void InitMainScene()
        {
            // The recorded scene is kept while it is still valid and loaded. Otherwise the current
            // active scene is recorded.
            if (initedMain && mainScene.IsValid() && mainScene.isLoaded)
                return;
            initedMain = true;
            mainScene = SceneManager.GetActiveScene();
        }
    }
}
