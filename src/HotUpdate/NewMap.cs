/*
 * Drives the life of one loaded map around a single camera: opening, switching, culling and
 * releasing it. OpenMap first runs OpenMapBefore, which either reuses the current or previous
 * MapAsset or swaps the current one aside and starts the loader. When it starts a fresh load,
 * LoadMapInfo begins a callback chain: grid bytes go to MapData, and base data leads to
 * MapBaseDataLoaded, then InitMap, then lightmap and item loading. With culling on, UpdateCull
 * runs every Update: it diffs the visible cells against openedCells, opens and closes cells, and
 * instantiates finished item loads within a small per-frame time budget. Release and the swap
 * helpers clear shader globals, lightmaps and cell bookkeeping so the next map starts from a known
 * state.
 */
using System.Collections.Generic;
using AOT;
using Google.Protobuf;
using HotUpdate.Event;
using HotUpdate.Play;
using LitJson;
using UnityEngine;
using UnityEngine.Rendering;


namespace HotUpdate
{
    /// <summary>
    /// Holds the current MapAsset plus one previous MapAsset kept as a cache, so a map that was
    /// just left can be shown again without reloading.
    /// </summary>
    public class NewMap
    {
        public MapAsset MapAsset { get; private set; }
        public MapAsset PreMapAsset { get; private set; }
        /// <summary>
        /// Camera used for frustum planes, background colour and cull settings; cameraTrans is
        /// cached because ComputeCull reads its position and rotation every frame.
        /// </summary>
        Camera camera;
        Transform cameraTrans;
        /// <summary>
        /// Tile coordinate sent by the server; OpenMap converts it into FocusedWorldPosition.
        /// </summary>
        Point serverInitFocusedCoord;
        MapLoader mapLoader;
        public MapData MapData { get; private set; }
        bool showLoadingView;
        bool isMapMontage;
        /// <summary>
        /// Culling flag of the map that is open now. OpenMap sets it only after OpenMapBefore, so
        /// CurMapToPreMap still sees the previous map's value.
        /// </summary>
        bool openMapCull;
        int itemLoadWrapCount;

        /// <summary>
        /// Horizontal distance bands used by RangeCull: up to 80 an item is kept, up to 120 it is
        /// only hidden, beyond 120 its GameObject is destroyed.
        /// </summary>
        int mapCullRangeIn = 80;
        int mapCullRangeOutRange = 120;
        public bool ShowOnUIModel { get; private set; }
        public int MapId { get; private set; }
        public Vector3 FocusedWorldPosition { get; set; }
        public Vector2 OriginPosServer { get; private set; } = Vector2.zero;
        /// <summary>
        /// Six frustum planes filled by GeometryUtility.CalculateFrustumPlanes and handed to
        /// MapCull.
        /// </summary>
        public Plane[] PlaneArray { get; } = new Plane[6];

        /// <summary>
        /// Cells currently open, in opening order; OpenCell adds to it and CloseCell removes from
        /// it.
        /// </summary>
        List<MapCellInfo> openedCells = new List<MapCellInfo>(256);
        /// <summary>
        /// Scratch list of indices shared by ComputeCull, CloseAllCell and OpenCellOnFrame; each of
        /// them clears it before use, so its contents never carry over between calls.
        /// </summary>
        List<int> needDeleteTmpCells = new List<int>();
        /// <summary>
        /// Cell numbers MapCull reported as visible on the last camera change.
        /// </summary>
        HashSet<int> mapOpenCellList = new HashSet<int>();

        //光照贴图数量
        int preLightMapCount = 0;
        int lightMapCount = 0;

        /// <summary>
        /// Builds the loader with MapLoaderLoaded as its completion callback and hands the same
        /// MapData instance to AStar. It registers ChangeShowModel for camera-enabled changes and
        /// starts with UI-model shadow quality.
        /// </summary>
        public NewMap(Camera camera)
        {
            this.camera = camera;
            cameraTrans = camera.transform;
            serverInitFocusedCoord = new Point();
            mapLoader = new MapLoader()
            {
                LoadedCallback = MapLoaderLoaded,
            };
            MapData = new MapData();
            AStar.Initialize(MapData);
            MapAsset.Initialize();
            Singleton<CameraManager>.Ins.OnCameraEnabledChanged = ChangeShowModel;
            SYShadowQuality.SetToUIModel();
        }

        //初始化读取
        public void OpenMap(int mapId, string assetId, int type, bool openMapCull, int focuseCoordX, int focuseCoordY, bool showLoadingView = true, bool isMapMontage = false)
        {
            // These two flags are stored before OpenMapBefore because it reads them when choosing
            // how to start the loader.
            this.showLoadingView = showLoadingView;
            this.isMapMontage = isMapMontage;
            // Result 0 means a fresh load was started and map data must be read; 1 means the
            // requested asset is already in MapAsset, either because it was current or because it
            // was restored from PreMapAsset.
            int openResult = OpenMapBefore(assetId);
            this.openMapCull = openMapCull;
            MapId = mapId;
            // After OpenMapBefore swaps the current asset aside, MapAsset is often null here, so a
            // new one is created for the incoming asset id.
            if (MapAsset == null)
            {
                MapAsset = new MapAsset();
            }
            MapAsset.MapAssetId = assetId;
            MapAsset.cutoutVertexOffsetConfig = Play.MapType.GetCutoutVertexOffsetConfig(type);
            // Cutout vertex offset is enabled only when the map type has a config for it.
            if (MapAsset.cutoutVertexOffsetConfig == null)
            {
                MapAsset.enableCutoutVertexOffset = false;
            }
            else
            {
                MapAsset.enableCutoutVertexOffset = true;
            }

            serverInitFocusedCoord.x = focuseCoordX;
            serverInitFocusedCoord.y = focuseCoordY;
            FocusedWorldPosition = MapTools.CoordToPosition3D(serverInitFocusedCoord);
            // Puts shadow quality back into scene mode for the opened map.
            ChangeShowModel(true);
            MapTools.SetMapInfo(mapId, assetId);
            switch (openResult)
            {
                case 0:
                    LoadMapInfo();
                    break;
                // Reused asset: if its data is still initialising or the loader has not finished,
                // the loader is restarted; otherwise scene systems are told at once that the data
                // is ready.
                case 1:
                    if (MapAsset.MapDataIniting || !Singleton<LoaderModule>.Ins.LoaderLoaded)
                    {
                        Singleton<LoaderModule>.Ins.LoaderStart(showLoadingView);
                    }
                    else
                    {
                        Singleton<SceneController>.Ins.OnInitedData(MapId);
                        Singleton<SceneModule>.Ins.OnInitedData(MapId);
                        OnInitedObjects();
                    }
                    // A reused asset does not go through InitMap, so culling has to be started
                    // here.
                    if (openMapCull)
                    {
                        InitMapCull();
                    }
                    break;
            }
        }

        public void Release()
        {
            ChangeShowModel(false);
            DoRelease();
        }

        /// <summary>
        /// Resets the shared loader module to this map's loader, then decides whether assets can be
        /// reused. For a montage, any cached previous asset is dropped and the current map is moved
        /// aside, and loading always starts without a loading view.
        /// </summary>
        int OpenMapBefore(string assetId)
        {
            Singleton<LoaderModule>.Ins.ClearLoader();
            Singleton<LoaderModule>.Ins.SetLoader(mapLoader);
            if (isMapMontage)
            {
                PreMapAsset?.Release();
                PreMapAsset = null;
                CurMapToPreMap();
                Singleton<LoaderModule>.Ins.LoaderStart(false, true);
                return 0;
            }
            // Same asset already current: nothing is released or loaded.
            if (MapAsset != null && MapAsset.MapAssetId == assetId)
            {
                return 1;
            }
            else if (PreMapAsset != null && PreMapAsset.MapAssetId == assetId)
            {
                PreMapToCurMap();
                return 1;
            }
            // Different asset: the old cache is released, the current asset becomes the cache, and
            // a load starts.
            if (PreMapAsset != null)
            {
                PreMapAsset.Release();
                PreMapAsset = null;
            }
            if (MapAsset != null)
            {
                CurMapToPreMap();
            }
            Singleton<LoaderModule>.Ins.LoaderStart(showLoadingView);
            return 0;
        }

        void ResetRendererLightMap(bool isCur = true)
        {
        }

        /// <summary>
        /// Clears map data and stops culling updates first. If the current asset never received its
        /// MapInfo, only the cached asset is released. Otherwise lightmaps, map shader globals,
        /// both assets and the MapTools map info are cleared.
        /// </summary>
        void DoRelease(bool immedClear = true)
        {
            OriginPosServer = Vector2.zero;
            MapData.Clear();
            Singleton<EventModule>.Ins.RemoveEvent(EventUnityType.Update, UpdateCull);
            if (MapAsset.MapInfo == null)
            {
                PreMapAsset?.Release(immedClear);
                PreMapAsset = null;
                return;
            }
            LightmapSettings.lightmaps = null;
            ShaderVariableManager.SetGlobalFloat(ShaderVariableManager.BF_HAS_MAP_MATRIX_VP, 0);
            ShaderVariableManager.SetGlobalTexture(ShaderVariableManager.BF_MAP_DEPTH_TEXTURE, null);
            ShaderVariableManager.SetGlobalTexture(ShaderVariableManager.BF_LAND_MIP_TEXTURE, null);
            ReleaseAllGameObjects(immedClear);
            MapTools.SetMapInfo(null);
        }

        //发送camera可用状态
        void ChangeShowModel(bool isScene)
        {
            if (isMapMontage)
            {
                return;
            }
            if (MapAsset == null)
            {
                return;
            }
            if (isScene)
            {
                SYShadowQuality.ResetToLevel();
                ShowOnUIModel = false;
                return;
            }
            SYShadowQuality.SetToUIModel();
            if (MapAsset.MapInfo == null)
            {
                return;
            }
            ShowOnUIModel = true;
        }

        /// <summary>
        /// Callbacks are assigned before each load call so they are in place whenever that load
        /// completes. Grid data and base data are requested separately and can finish
        /// independently.
        /// </summary>
        void LoadMapInfo()
        {
            if (showLoadingView)
            {
                Singleton<LoaderModule>.Ins.SetLoadTips(Singleton<Lang>.Ins.Get("正在读取地图数据"));
            }
            MapAsset.MapGridDataLoaded = MapGridDataLoaded;
            MapAsset.LoadMapGridData();
            MapAsset.MapBaseDataLoaded = MapBaseDataLoaded;
            MapAsset.LoadMapBaseData();
        }

        void MapGridDataLoaded(byte[] bytes)
        {
            MapData.Initialize(bytes);
        }

        /// <summary>
        /// Base data arriving starts the next stage: item path settings are requested with InitMap
        /// as their completion handler. Base data also sets the server origin, the MapTools info
        /// and the lightmap shader globals.
        /// </summary>
        void MapBaseDataLoaded(MapInfo mapInfo)
        {
            MapAsset.MapItemPathSettingLoaded = InitMap;
            MapAsset.LoadMapItemPathSetting();
            OriginPosServer = mapInfo.originPosServer.ToVector2();
            MapTools.SetMapInfo(mapInfo);

            SetLightMapInfo(mapInfo);
        }

        //设置宏决定写死还是计算
        void SetLightMapInfo(MapInfo info)
        {
            if (isMapMontage)
            {
                return;
            }
            if (info.hasMapMatrixVP)
            {
                ShaderVariableManager.SetGlobalFloat(ShaderVariableManager.BF_HAS_MAP_MATRIX_VP, 1);
                // The two shadow matrices are each built from four stored columns, eight columns
                // in all, and uploaded as a two-element array.
                var column0 = new Matrix4x4(info.shadowVpColumn0.ToVector4(), info.shadowVpColumn1.ToVector4(), info.shadowVpColumn2.ToVector4(), info.shadowVpColumn3.ToVector4());
                var column1 = new Matrix4x4(info.shadowVpColumn4.ToVector4(), info.shadowVpColumn5.ToVector4(), info.shadowVpColumn6.ToVector4(), info.shadowVpColumn7.ToVector4());
                var landMatrixVP = new Matrix4x4(info.landDownVpColumn0.ToVector4(), info.landDownVpColumn1.ToVector4(), info.landDownVpColumn2.ToVector4(), info.landDownVpColumn3.ToVector4());
                ShaderVariableManager.SetGlobalMatrixArray(ShaderVariableManager.BF_WORLD_TO_SHADOW_VP, new Matrix4x4[] { column0, column1 });
                ShaderVariableManager.SetGlobalMatrix(ShaderVariableManager.BF_WORLD_TO_LAND_VP, landMatrixVP);
                // Only x and y are set: x is landMapSizeY and y is landMapMinY, while z and w stay
                // 0.
                ShaderVariableManager.SetGlobalVector(ShaderVariableManager.BF_HEIGHT_SCALE_OFFSET, new Vector4(info.landMapSizeY, info.landMapMinY));
            }
            else
            {
                // Without stored matrices the flag is cleared and both matrices fall back to
                // identity, so shaders do not use stale values from an earlier map.
                ShaderVariableManager.SetGlobalFloat(ShaderVariableManager.BF_HAS_MAP_MATRIX_VP, 0);
                ShaderVariableManager.SetGlobalMatrix(ShaderVariableManager.BF_MAP_LIGHT_CAM_VP, Matrix4x4.identity);
                ShaderVariableManager.SetGlobalMatrix(ShaderVariableManager.BF_WORLD_TO_LAND_VP, Matrix4x4.identity);
            }
        }

        /// <summary>
        /// Runs once item path settings are loaded. It applies lights and render settings, creates
        /// layer and camera objects, and requests lightmaps. Then it either creates every item at
        /// once or hands item creation over to culling.
        /// </summary>
        void InitMap()
        {
            if (showLoadingView)
            {
                Singleton<LoaderModule>.Ins.SetLoadTips(Singleton<Lang>.Ins.Get("正在读取地图数据"));
            }
            InitLight();
            InitRenderSettings();
            MapAsset.CreateLayerObjects();
            MapAsset.CreateCameraObjects(camera);
            MapAsset.MapLightmapDataLoaded = OnLoadLightmapDataComplete;
            MapAsset.LoadLightMapData();
            MapAsset.MapItemLoaded = MapItemLoaded;
            // Without culling every item is created immediately, and any UpdateCull handler left
            // from an earlier map is removed.
            if (!openMapCull)
            {
                MapAsset.CreateAllMapItem();
                Singleton<EventModule>.Ins.RemoveEvent(EventUnityType.Update, UpdateCull);
            }
            else
            {
                InitMapCull();
            }
        }

        /// <summary>
        /// With culling the outgoing asset is released outright and the cell bookkeeping is reset,
        /// because cell state belongs to that asset. Without culling its items are only hidden and
        /// it swaps places with PreMapAsset. Callers release PreMapAsset first, so MapAsset ends up
        /// null.
        /// </summary>
        void CurMapToPreMap()
        {
            if (openMapCull)
            {
                MapAsset.Release();
                MapAsset = null;
                needDeleteTmpCells.Clear();
                mapOpenCellList.Clear();
                openedCells.Clear();
                Singleton<EventModule>.Ins.RemoveEvent(EventUnityType.Update, UpdateCull);
            }
            else
            {
                MapAsset.HideMapItems();
                var temp = PreMapAsset;
                PreMapAsset = MapAsset;
                MapAsset = temp;
            }
        }

        /// <summary>
        /// Restores the cached asset without reloading. Grid data, server origin, MapTools info and
        /// shader globals are rebuilt from what the asset still holds, and the asset that was
        /// current becomes the hidden cache.
        /// </summary>
        void PreMapToCurMap()
        {
            var temp = MapAsset;
            MapAsset = PreMapAsset;
            MapAsset.ShowMapItems();
            PreMapAsset = temp;
            PreMapAsset?.HideMapItems();
            MapData.Initialize(MapAsset.MapGridData);
            OriginPosServer = MapAsset.MapInfo.originPosServer.ToVector2();
            MapTools.SetMapInfo(MapAsset.MapInfo);
            SetLightMapInfo(MapAsset.MapInfo);
        }

        /// <summary>
        /// Applies MapInfo lighting to up to four lights from LightManager. Montages keep the
        /// current lighting. A light the map does not use is deactivated with intensity 0.
        /// </summary>
        void InitLight()
        {
            if (isMapMontage)
            {
                return;
            }
            var light = Singleton<LightManager>.Ins.DirectionalLight;
            if (MapAsset.MapInfo.hasLight)
            {
                GameObjectUtil.SetActive(light.gameObject, true);
                light.transform.localRotation = new Quaternion(MapAsset.MapInfo.lightRot.x, MapAsset.MapInfo.lightRot.y, MapAsset.MapInfo.lightRot.z, MapAsset.MapInfo.lightRot.w);
                // The directional light gets 0.38 added to the stored intensity, while SceneLight
                // below receives the stored value unchanged.
                light.intensity = MapAsset.MapInfo.lightIntensity + 0.38f;
                light.color = new Color(MapAsset.MapInfo.lightColor.x, MapAsset.MapInfo.lightColor.y, MapAsset.MapInfo.lightColor.z, MapAsset.MapInfo.lightColor.w);
                light.bakingOutput = (LightBakingOutput)MapAsset.MapInfo.lightBakingOutput;
                light.shadowStrength = MapAsset.MapInfo.shadowStrength;
            }
            else
            {
                light.intensity = 0;
                GameObjectUtil.SetActive(light.gameObject, false);
            }

            light = Singleton<LightManager>.Ins.SceneLight;
            if (light != null)
            {
                if (MapAsset.MapInfo.hasLight)
                {
                    GameObjectUtil.SetActive(light.gameObject, true);
                    light.transform.localRotation = new Quaternion(MapAsset.MapInfo.lightRot.x, MapAsset.MapInfo.lightRot.y, MapAsset.MapInfo.lightRot.z, MapAsset.MapInfo.lightRot.w);
                    light.intensity = MapAsset.MapInfo.lightIntensity;
                    light.color = new Color(MapAsset.MapInfo.lightColor.x, MapAsset.MapInfo.lightColor.y, MapAsset.MapInfo.lightColor.z, MapAsset.MapInfo.lightColor.w);
                    light.bakingOutput = (LightBakingOutput)MapAsset.MapInfo.lightBakingOutput;
                    light.shadowStrength = MapAsset.MapInfo.shadowStrength;
                }
                else
                {
                    light.intensity = 0;
                    GameObjectUtil.SetActive(light.gameObject, false);
                }
            }
            light = Singleton<LightManager>.Ins.IndirectLight;
            if (light != null)
            {
                if (MapAsset.MapInfo.hasIndirectLight)
                {
                    GameObjectUtil.SetActive(light.gameObject, true);
                    light.transform.localRotation = new Quaternion(MapAsset.MapInfo.indirectLightRot.x, MapAsset.MapInfo.indirectLightRot.y, MapAsset.MapInfo.indirectLightRot.z, MapAsset.MapInfo.indirectLightRot.w);
                    light.intensity = MapAsset.MapInfo.indirectLightIntensity;
                    light.color = new Color(MapAsset.MapInfo.indirectLightColor.x, MapAsset.MapInfo.indirectLightColor.y, MapAsset.MapInfo.indirectLightColor.z, MapAsset.MapInfo.indirectLightColor.w);
                    // Bits 21, 22 and 23 are ORed onto the mask stored for the map, so those
                    // layers are always lit by the indirect light. The second indirect light uses
                    // its stored mask as is.
                    light.cullingMask = (int)MapAsset.MapInfo.indirectMask | (1 << 22) | (1 << 23) | (1 << 21);
                }
                else
                {
                    light.intensity = 0;
                    GameObjectUtil.SetActive(light.gameObject, false);
                }
            }
            light = Singleton<LightManager>.Ins.Indirect2Light;
            if (light != null)
            {
                if (MapAsset.MapInfo.hasIndirect2Light)
                {
                    GameObjectUtil.SetActive(light.gameObject, true);
                    light.transform.localRotation = new Quaternion(MapAsset.MapInfo.indirect2LightRot.x, MapAsset.MapInfo.indirect2LightRot.y, MapAsset.MapInfo.indirect2LightRot.z, MapAsset.MapInfo.indirect2LightRot.w);
                    light.intensity = MapAsset.MapInfo.indirect2LightIntensity;
                    light.color = new Color(MapAsset.MapInfo.indirect2LightColor.x, MapAsset.MapInfo.indirect2LightColor.y, MapAsset.MapInfo.indirect2LightColor.z, MapAsset.MapInfo.indirect2LightColor.w);
                    light.cullingMask = (int)MapAsset.MapInfo.indirect2Mask;
                }
                else
                {
                    light.intensity = 0;
                    GameObjectUtil.SetActive(light.gameObject, false);
                }
            }
        }

        /// <summary>
        /// The camera background colour is applied even during a montage; fog and ambient settings
        /// are skipped then.
        /// </summary>
        void InitRenderSettings()
        {
            if (camera != null)
            {
                camera.backgroundColor = MapAsset.MapInfo.cameraBgColor.ToVector4();
            }
            if (isMapMontage)
            {
                return;
            }
            if (MapAsset.MapInfo.hasFog)
            {
                RenderSettings.fog = true;
                RenderSettings.fogColor = MapAsset.MapInfo.fogColor.ToVector4();
                RenderSettings.fogMode = (FogMode)MapAsset.MapInfo.fogMode;
                RenderSettings.fogStartDistance = MapAsset.MapInfo.fogStart;
                RenderSettings.fogEndDistance = MapAsset.MapInfo.fogEnd;
                RenderSettings.fogDensity = MapAsset.MapInfo.fogDensity;
            }
            else
            {
                RenderSettings.fog = false;
            }

            RenderSettings.ambientLight = MapAsset.MapInfo.ambientLight.ToVector4();
            RenderSettings.ambientMode = (AmbientMode)MapAsset.MapInfo.ambientMode;
            // Ground and equator ambient colours are forced to black for every map.
            RenderSettings.ambientGroundColor = Color.black;
            RenderSettings.ambientEquatorColor = Color.black;
        }

        /// <summary>
        /// Builds one LightmapData per colour texture. Direction and shadow-mask textures are used
        /// only when their arrays are exactly as long as the colour array, and null entries are
        /// skipped.
        /// </summary>
        void OnLoadLightmapDataComplete(MapLightmapData data)
        {
            if (data != null)
            {
                int lightmapCount = data.lightmapColor.Length;
                bool hasDir = data.lightmapDir.Length == lightmapCount;
                bool hasShadowMask = data.shadowMask.Length == lightmapCount;
                LightmapData[] lightmaps = new LightmapData[lightmapCount];
                for (int i = 0; i < lightmapCount; i++)
                {
                    LightmapData lightmapData = new LightmapData();
                    if (data.lightmapColor[i])
                    {
                        lightmapData.lightmapColor = data.lightmapColor[i];
                    }
                    if (hasDir)
                    {
                        if (data.lightmapDir[i])
                        {
                            lightmapData.lightmapDir = data.lightmapDir[i];
                        }
                    }
                    if (hasShadowMask)
                    {
                        if (data.shadowMask[i])
                        {
                            lightmapData.shadowMask = data.shadowMask[i];
                        }
                    }
                    lightmaps[i] = lightmapData;
                }
                // In a montage the new lightmaps are appended after those already set, for example
                // 3 existing plus 2 new gives 5, and lightmapsMode is left unchanged.
                if (isMapMontage)
                {
                    var tmp = new System.Collections.Generic.List<LightmapData>(4);
                    tmp.AddRange(LightmapSettings.lightmaps);
                    tmp.AddRange(lightmaps);
                    LightmapSettings.lightmaps = tmp.ToArray();
                }
                else
                {
                    LightmapSettings.lightmaps = lightmaps;
                    LightmapSettings.lightmapsMode = data.lightmapsMode;
                }

                // Logs an error when the lightmap data's version is newer than the map export's
                // version.
                if (MapAsset.MapInfo.version < data.version)
                {
                    LogUtil.LogError($"{MapAsset.MapInfo.mapName}烘焙时间：{data.version} 导出时间：{MapAsset.MapInfo.version}, 场景烘培之后没有重新导出，资源路径：{MapAsset.MapInfo.lightmapDataInfo}");
                }
            }
            else
            {
                LogUtil.LogError("光照贴图数据加载错误！");
            }
        }

        /// <summary>
        /// Item creation finished without culling: loading is ended first, then the scene
        /// controller and scene module are notified.
        /// </summary>
        void MapItemLoaded()
        {
            OnInitedObjects();
            Singleton<SceneController>.Ins.OnInitedData(MapId);
            Singleton<SceneModule>.Ins.OnInitedData(MapId);
        }

        //地图数据准备完成，通知实体创建
        void OnInitedObjects()
        {
            if (showLoadingView)
            {
                Singleton<LoaderModule>.Ins.SetLoadTips(Singleton<Lang>.Ins.Get("正在初始化角色"));
                LogUtil.LogInfo("初始化角色");
            }
            if (Singleton<LoaderModule>.Ins.LoaderLoaded)
            {
                Singleton<LoaderModule>.Ins.LoaderStart(showLoadingView);
            }
            Singleton<LoaderModule>.Ins.LoaderEnd(showLoadingView ? 5 : 0);
        }

        /// <summary>
        /// Completion callback of mapLoader: broadcasts Scene_InitedObjects with the map id.
        /// </summary>
        void MapLoaderLoaded()
        {
            Singleton<EventModule>.Ins.TriggerEvent(CoreEventCode.Scene_InitedObjects, null, MapId, true);
        }

        /// <summary>
        /// Creates MapCull lazily and reuses it for later maps. Setting the last position to
        /// negative infinity makes the first ComputeCull call do a full pass, because no camera
        /// position equals it.
        /// </summary>
        void InitMapCull()
        {
            if (mapCull == null)
            {
                mapCull = new MapCull();
            }
            lastCameraPosition = Vector3.negativeInfinity;
            lastCameraRotation = Quaternion.identity;
            GeometryUtility.CalculateFrustumPlanes(camera, PlaneArray);
            mapCull.Init(MapAsset.MapInfo);
            // The near plane is passed as 0.3 instead of being read from the camera. The 1f factor
            // forces a float aspect ratio: 1920 by 1080 gives about 1.78 rather than integer 1.
            mapCull.UpdateCameraSetting(camera.farClipPlane, 0.3f, camera.fieldOfView, 1f * camera.pixelWidth / camera.pixelHeight);
            Singleton<EventModule>.Ins.WatchEvent(EventUnityType.Update, UpdateCull);
            Singleton<EventModule>.Ins.TriggerEvent(CoreEventCode.Scene_InitedData, null, MapId, false);
        }

        /// <summary>
        /// Runs every frame while registered. Once every pending item load looked at this frame has
        /// completed and mapLoader does not yet report Loaded, it finishes loading through
        /// OnInitedObjects.
        /// </summary>
        void UpdateCull()
        {
            if (!openMapCull)
            {
                return;
            }
            ComputeCull();
            if (OpenCellOnFrame() && !mapLoader.Loaded)
            {
                OnInitedObjects();
            }
        }

        MapCull mapCull;
        Vector3 lastCameraPosition;
        Quaternion lastCameraRotation;

        /// <summary>
        /// Skipped when the camera has neither moved nor turned. Otherwise visible cells are
        /// recomputed, cells that dropped out are closed, visible ones are opened, and per-item
        /// visibility is refreshed through RangeOfVisibilityCallBack.
        /// </summary>
        void ComputeCull()
        {
            if (lastCameraPosition.Equals(cameraTrans.position) && lastCameraRotation.Equals(cameraTrans.rotation))
            {
                return;
            }
            GeometryUtility.CalculateFrustumPlanes(camera, PlaneArray);
            mapOpenCellList.Clear();
            mapCull.UpdateCellCull(cameraTrans, mapOpenCellList, PlaneArray, Singleton<SceneController>.Ins.FocusedPosition.y);
            lastCameraPosition = cameraTrans.position;
            lastCameraRotation = cameraTrans.rotation;
            // Cell numbers to close are collected first because CloseCell removes entries from
            // openedCells, which would break the loop over it.
            needDeleteTmpCells.Clear();
            for (int i = 0, len = openedCells.Count; i < len; i++)
            {
                if (!mapOpenCellList.Contains(openedCells[i].num))
                {
                    needDeleteTmpCells.Add(openedCells[i].num);
                }
            }
            for (int i = 0, len = needDeleteTmpCells.Count; i < len; i++)
            {
                CloseCell(MapAsset.MapInfo.cells[needDeleteTmpCells[i]], false);
            }
            // OpenCell returns early for cells that are already open, so only newly visible cells
            // change state.
            foreach (var num in mapOpenCellList)
            {
                OpenCell(MapAsset.MapInfo.cells[num]);
            }
            mapCull.UpdateItemRangeOfVisibility(openedCells, lastCameraPosition, 4, RangeOfVisibilityCallBack);
            // At high shadow quality the shadow distance follows the camera's distance to the
            // focus point. That distance is clamped to between 1.6 and 10 before the curve is
            // evaluated.
            if (SYShadowQuality.Level == SYShadowQuality.HIGH)
            {
                QualitySettings.shadowDistance = ShadowDistanceLerp(Mathf.Clamp((lastCameraPosition - Singleton<SceneController>.Ins.FocusedPosition).magnitude, 1.6f, 10f));
            }
        }

        // 多项式拟合
        static float ShadowDistanceLerp(float val)
        {
            double a0 = -553.835586019522;
            double a1 = 956.523088361086;
            double a2 = -660.600828538915;
            double a3 = 241.070451487324;
            double a4 = -50.2170504138741;
            double a5 = 5.99424076796529;
            double a6 = -0.381191025473378;
            double a7 = 0.0100017094977284;
            float pow2 = val * val;
            float pow3 = pow2 * val;
            float pow4 = pow3 * val;
            float pow5 = pow4 * val;
            float pow6 = pow5 * val;
            float pow7 = pow6 * val;
            return (float)(a0 + a1 * val + a2 * pow2 + a3 * pow3 + a4 * pow4 + a5 * pow5 + a6 * pow6 + a7 * pow7);
        }

        /// <summary>
        /// Instantiates item loads that have finished, across all open cells, and returns their
        /// wrappers to the pool. After every fifth instantiation it checks elapsed time and stops
        /// once 3 ms have passed, leaving the rest for later frames. It returns false if any
        /// wrapper it examined was still loading.
        /// </summary>
        bool OpenCellOnFrame()
        {
            var loadNum = 0;
            var beginTime = Time.realtimeSinceStartup;
            var loadAll = true;
            MapCellInfo cellInfo;
            List<MapItemLoadWrap> itemLoadWrapList;
            MapItemLoadWrap itemLoadWrap;
            var isOutTime = false;
            for (int i = 0, len = openedCells.Count; i < len; i++)
            {
                cellInfo = openedCells[i];
                itemLoadWrapList = cellInfo.itemLoadWrapList;
                if (itemLoadWrapList != null && itemLoadWrapList.Count > 0)
                {
                    // needDeleteTmpCells holds object numbers here, not cell numbers, and is
                    // handed to RemoveWraps after the inner loop so the list is not changed while
                    // it is being iterated.
                    needDeleteTmpCells.Clear();
                    for (int j = 0, jLen = itemLoadWrapList.Count; j < jLen; j++)
                    {
                        itemLoadWrap = itemLoadWrapList[j];
                        if (itemLoadWrap.IsComplete)
                        {
                            MapAsset.InstanceMapItem(itemLoadWrap);
                            needDeleteTmpCells.Add(itemLoadWrap.objectNum);
                            MapAsset.mapItemLoaderPool.Restore(itemLoadWrap);
                            if (++loadNum % 5 == 0 && Time.realtimeSinceStartup - beginTime >= 0.003f)
                            {
                                isOutTime = true;
                                break;
                            }

                        }
                        else
                        {
                            loadAll = false;
                        }
                    }
                    if (needDeleteTmpCells.Count > 0)
                    {
                        cellInfo.RemoveWraps(needDeleteTmpCells);
                    }
                }
                if (isOutTime)
                {
                    break;
                }
            }
            return loadAll;
        }

        /// <summary>
        /// Marks the cell open and increments useCount on each of its items. An item shared by
        /// several cells is counted once per open cell, so it stays in use until all of them close.
        /// </summary>
        void OpenCell(MapCellInfo cellInfo)
        {
            if (cellInfo.isOpen)
            {
                return;
            }

            cellInfo.isOpen = true;
            openedCells.Add(cellInfo);
            var itemsNum = cellInfo.itemsNum;
            var items = MapAsset.MapInfo.items;
            for (int i = 0, len = itemsNum.Count; i < len; i++)
            {
                items[itemsNum[i]].useCount++;
            }
        }

        /// <summary>
        /// First returns every pending load wrapper of the cell to the pool. With onlyItemLoadWrap
        /// the cell stays open and only those wrappers are dropped.
        /// </summary>
        void CloseCell(MapCellInfo mapCellInfo, bool onlyItemLoadWrap)
        {
            var itemLoadWrapList = mapCellInfo.itemLoadWrapList;
            if (itemLoadWrapList != null && itemLoadWrapList.Count > 0)
            {
                for (int i = 0, len = itemLoadWrapList.Count; i < len; i++)
                {
                    MapAsset.mapItemLoaderPool.Restore(itemLoadWrapList[i]);
                }
                mapCellInfo.ClearWraps();
            }
            if (onlyItemLoadWrap)
            {
                return;
            }

            openedCells.Remove(mapCellInfo);
            mapCellInfo.isOpen = false;
            mapCellInfo.loadedItems = 0;
            var itemsNum = mapCellInfo.itemsNum;
            var items = MapAsset.MapInfo.items;
            // Each item's count is decremented. Its GameObject is hidden only when the count
            // reaches zero: an item in cells 3 and 4 has count 2, closing 3 leaves 1 and it stays
            // visible, closing 4 hides it. The count is clamped so it never goes below 0.
            for (int i = 0, len = itemsNum.Count; i < len; i++)
            {
                var item = items[itemsNum[i]];
                if (item != null)
                {
                    item.useCount--;
                    if (MapAsset.MapItems.TryGetValue(itemsNum[i], out var go))
                    {
                        if (item.useCount <= 0)
                        {
                            item.useCount = 0;
                            GameObjectUtil.SetActive(go, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cell numbers are copied first because CloseCell changes openedCells. openedCells is
        /// cleared at the end because CloseCell does not remove entries when onlyItemLoadWrap is
        /// true.
        /// </summary>
        void CloseAllCell(bool onlyItemLoadWrap)
        {
            needDeleteTmpCells.Clear();
            for (int i = 0, len = openedCells.Count; i < len; i++)
            {
                needDeleteTmpCells.Add(openedCells[i].num);
            }
            var cells = MapAsset.MapInfo.cells;
            for (int i = 0, len = needDeleteTmpCells.Count; i < len; i++)
            {
                CloseCell(cells[needDeleteTmpCells[i]], onlyItemLoadWrap);
            }
            needDeleteTmpCells.Clear();
            openedCells.Clear();
        }

        /// <summary>
        /// Called by MapCull for each item of the open cells. RangeCull returns 0 for kept items:
        /// their GameObject is toggled by the culled flag, or a load is queued if it does not exist
        /// yet and is not culled. It returns 1 to hide an existing GameObject and 2 to destroy it.
        /// </summary>
        void RangeOfVisibilityCallBack(MapCellInfo cell, MapItemInfo item, bool culled)
        {
            item.culled = LayerCull(item, culled);
            int chunckStatus = RangeCull(cell, item);
            GameObject go = null;
            MapAsset.MapItems.TryGetValue(item.objNum, out go);
            switch (chunckStatus)
            {
                case 0:
                    if (go != null)
                    {
                        GameObjectUtil.SetActive(go, !item.culled);
                    }
                    else
                    {
                        if (!item.culled)
                        {
                            MapAsset.CreateMapItemLoader(cell, item.objNum);
                        }
                    }
                    break;
                case 1:
                    if (go != null)
                    {
                        GameObjectUtil.SetActive(go, false);
                    }
                    break;
                case 2:
                    if (go != null)
                    {
                        MapAsset.DoDestoryGameObject(item.objNum, false);
                    }
                    break;
            }
        }
        /// <summary>
        /// Distant-view and terrain items are never frustum culled; all other items keep the flag
        /// MapCull passed in.
        /// </summary>
        bool LayerCull(MapItemInfo itemInfo, bool culled)
        {
            var layerType = itemInfo.parentLayer;
            if (layerType == OriginLayer.DistantView || layerType == OriginLayer.Terrain)
            {
                return false;
            }
            return culled;
        }
        /// <summary>
        /// Distance is measured on the XZ plane only, so height is ignored. An item at x 100 with
        /// the camera at x 10 and equal z is 90 away, which falls in the 80 to 120 band and returns
        /// 1.
        /// </summary>
        int RangeCull(MapCellInfo cellInfo, MapItemInfo itemInfo)
        {
            var layerType = itemInfo.parentLayer;
            if (layerType == OriginLayer.DistantView || layerType == OriginLayer.Terrain)
            {
                return 0;
            }
            var dis = new Vector2(itemInfo.pos.x - lastCameraPosition.x, itemInfo.pos.z - lastCameraPosition.z).magnitude;
            if (dis <= mapCullRangeIn)
            {
                return 0;
            }
            else if (dis <= mapCullRangeOutRange)
            {
                return 1;
            }
            else
            {
                return 2;
            }
        }
        void ReleaseAllGameObjects(bool immedClear = true)
        {
            // The expression reduces to isMapMontage or immedClear: the current asset is released
            // immediately unless this is not a montage and immedClear is false.
            MapAsset?.Release(isMapMontage && !immedClear || immedClear);
            PreMapAsset?.Release(immedClear);
        }
        /// <summary>
        /// Drops the cached previous asset and its resources so only the current map stays in
        /// memory.
        /// </summary>
        public void ReleasePreMapAsset()
        {
            PreMapAsset.Release();
            PreMapAsset = null;
        }
    }
}
