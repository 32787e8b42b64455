/*
 * Streams a cell-based map into the scene around one camera. OpenMap loads the grid data and the
 * serialized map description, builds a resolver that turns asset ids into load paths, then applies
 * lights, fog, layers, camera props and lightmaps before it starts per-frame culling. On each
 * Update tick where the camera pose or shadow level has changed, the visible cell set is
 * recomputed: cells that left view are closed, new ones are opened, and items within range of
 * visibility get pooled load wraps. Finished loads are instantiated under a small time budget each
 * frame. Release, or opening a different asset id, releases the tracked asset handles and destroys
 * the instances.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using AOT;
using HotUpdate.Asset;
using HotUpdate.Event;
using HotUpdate.Render;
using UnityEngine;
using UnityEngine.Rendering;

namespace HotUpdate
{
    public class Map
    {
        private readonly EventModule eventModule;

        public bool ShowOnUIModel { get; private set; }
        public string MapName { get; private set; }
        public int MapId { get; private set; }
        public MapData MapData { get; private set; }

        /// <summary>
        /// Null until the map description has been read, and again after a release.
        /// </summary>
        public MapObjectInfo[] WallInfos
        {
            get
            {
                return this.mapInfo == null ? null : this.mapInfo.walls;
            }
        }

        /// <summary>
        /// Maps an asset identifier from the map description to a load path. It is null until
        /// LoadMapItemPathSetting has finished, and cleared by DoRelease, so InitMap and everything
        /// after it may only run once it has been set.
        /// </summary>
        public Func<string, string> MapItemGetPath { get; private set; }

        private readonly Camera camera;
        private readonly Transform cameraTrans;

        private MapInfo mapInfo;
        private string mapAssetId;
        private readonly MapLoader loadWrapper;
        private readonly StaticRendererPass staticRendererPass;
        public Vector2 OriginPosServer { get; private set; } = Vector2.zero;
        private int xCellCount;
        private int zCellCount;
        private float xMin;
        private float zMin;
        private float cellSize;
        /// <summary>
        /// Grid coordinate passed to OpenMap; it is turned into FocusedWorldPosition once MapTools
        /// holds the map info.
        /// </summary>
        private Point serverInitialFocusedCoord;

        /// <summary>
        /// Camera pose the cull was last computed for. ComputeCull compares against it with exact
        /// equality, so any movement at all triggers a full recompute.
        /// </summary>
        private Vector3 lastCameraPosition;
        private Quaternion lastCameraRotation;
        private readonly MapCull mapCull;
        /// <summary>
        /// Cell indices that MapCull reports as visible, refilled on every recompute.
        /// </summary>
        private readonly HashSet<int> mapOpenCellList;
        private readonly Dictionary<string, GameObject> layers = new Dictionary<string, GameObject>(16);
        /// <summary>
        /// Instantiated map items keyed by item number (their index in mapInfo.items). Entries stay
        /// here while hidden and are only destroyed in DoRelease. The initial capacity 2 &lt;&lt;
        /// 10 is 2048.
        /// </summary>
        private readonly Dictionary<int, GameObject> gameObjects = new Dictionary<int, GameObject>(2 << 10);
        /// <summary>
        /// Asset handles owned by instantiated items and camera objects; DoRelease releases each
        /// one.
        /// </summary>
        private readonly List<int> gameobjectsSers = new List<int>(64);
        /// <summary>
        /// Cells currently open, in the order they were opened; it mirrors the isOpen flag on each
        /// cell.
        /// </summary>
        private readonly List<MapCellInfo> openedCells = new List<MapCellInfo>(256);
        /// <summary>
        /// Shared scratch list. ComputeCull and CloseAllCell fill it with cell numbers, and
        /// OpenCellOnFrame fills it with item numbers. Each use clears it first, and these uses
        /// never overlap within one call.
        /// </summary>
        private readonly List<int> needDeleteTmpCells = new List<int>();
        private readonly List<GameObject> cameraObjects = new List<GameObject>(16);
        /// <summary>
        /// Pool of per-item load wraps; both its return and its discard callbacks call Reset on the
        /// wrap.
        /// </summary>
        private ObjectPool<MapItemLoadWrap> wrapPool;
        private float cameraFar;

        private bool showLoadingView;
        private Vector3 focusedWorldPosition;
        /// <summary>
        /// Handles for map-level assets (land mip texture, path settings, skybox, lightmap data)
        /// that DoRelease releases; entries equal to -1 are skipped there.
        /// </summary>
        private readonly HashSet<int> assetIdMap = new HashSet<int>();
        public Plane[] PlaneArray { get; } = new Plane[6];
        /// <summary>
        /// Scales the range-of-visibility test, passed in squared. StaticRendererPass receives only
        /// the value this field holds when the constructor runs.
        /// </summary>
        public float eyeRangeScale = 1f;
        /// <summary>
        /// True only during an UpdateCull tick in which ComputeCull actually rebuilt the visible
        /// cell set.
        /// </summary>
        public bool UpdateOpenCellInfo { get; private set; }
        private readonly RangeOfVisibilityAction rangeOfVisibilityAction;
        /// <summary>
        /// Set by the constructor to the last camera of type SceneView found in Camera.allCameras;
        /// it stays null if there is none.
        /// </summary>
        public Camera EditorSceneViewCamera;

        /// <summary>
        /// Its y component is passed to MapCull as a reference height, and its distance to the
        /// camera drives the shadow distance on high quality.
        /// </summary>
        public Vector3 FocusedWorldPosition
        {
            get
            {
                return focusedWorldPosition;
            }
            set
            {
                focusedWorldPosition = value;
            }
        }


        /// <summary>
        /// Wires the map to one camera. It creates the loader, the grid data (shared with AStar),
        /// the cull helper and the wrap pool, and registers ChangeShowModel with the camera
        /// manager. It starts in the UI-model shadow setting until a map is opened.
        /// </summary>
        public Map(Camera camera)
        {
            this.camera = camera;
            this.cameraTrans = camera.transform;
            this.serverInitialFocusedCoord = default;
            this.loadWrapper = new MapLoader();
            this.MapData = new MapData();
            this.mapCull = new MapCull();
            this.mapOpenCellList = new HashSet<int>();

            AStar.Initialize(MapData);

            this.wrapPool =
                new ObjectPool<MapItemLoadWrap>(
                () => { return new MapItemLoadWrap(); },
                0,
                1024 << 1,
                (wrap) => { wrap.Reset(); },
                null,
                (wrap) => { wrap.Reset(); }
            );
            this.eventModule = AOT.Singleton<EventModule>.Ins;
            var cameras = Camera.allCameras;
            for (int i = 0, count = cameras.Length; i < count; i++)
            {
                if (cameras[i].cameraType == CameraType.SceneView)
                {
                    EditorSceneViewCamera = cameras[i];
                }
            }

            // Converting the method group once means every ComputeCull call passes the same
            // delegate instance instead of creating a new one.
            this.rangeOfVisibilityAction = RangeOfVisibilityCallBack;
            staticRendererPass = new StaticRendererPass();
            staticRendererPass.Init(this.camera, AOT.Singleton<LightManager>.Ins.DirectionalLight);
            staticRendererPass.eyeRangeScale = eyeRangeScale;
            AOT.Singleton<CameraManager>.Ins.OnCameraEnabledChanged = ChangeShowModel;
            SYShadowQuality.SetToUIModel();
        }

        /// <summary>
        /// Starts or refreshes a map. Culling is unsubscribed first and is only resumed by
        /// InitCellInfo. If the asset id is unchanged and the map info is still loaded, the load is
        /// skipped and only the focus and cells are rebuilt. Otherwise DoRelease clears mapInfo, so
        /// the full asynchronous load chain runs.
        /// </summary>
        public void OpenMap(int mapid, string assetId, int focuseCoordX, int focuseCoordY, float cameraFar = 1000f, bool showLoadingView = true)
        {
            this.cameraFar = cameraFar;
            this.showLoadingView = showLoadingView;
            this.eventModule.RemoveEvent(EventUnityType.Update, UpdateCull);

            if (showLoadingView)
            {
                AOT.Singleton<LoaderModule>.Ins.SetLoader(this.loadWrapper);
                AOT.Singleton<LoaderModule>.Ins.LoaderStart(true, true);
            }

            // Must run before mapAssetId is assigned below, because DoRelease sets it to null.
            if (assetId != this.mapAssetId)
                DoRelease(true);

            MapId = mapid;
            serverInitialFocusedCoord.x = focuseCoordX;
            serverInitialFocusedCoord.y = focuseCoordY;
            this.mapAssetId = assetId;

            // Needs mapAssetId to be set already; ChangeShowModel returns immediately while it is
            // empty.
            ChangeShowModel(true);

            MapTools.SetMapInfo(mapid, assetId);
            if (this.mapInfo == null)
            {
                this.LoadMapInfo();
            }
            else
            {
                FocusedWorldPosition = MapTools.CoordToPosition3D(serverInitialFocusedCoord);
                InitCellInfo();
            }
        }

        /// <summary>
        /// Switches to the UI-model state first, then tears down without forcing immediate asset
        /// clearing.
        /// </summary>
        public void Release()
        {
            ChangeShowModel(false);

            DoRelease(false);
        }

        /// <summary>
        /// Toggles between rendering the map as a scene and a UI-model mode. Leaving scene mode
        /// clears the static command buffer and stops culling. Returning resets the buffer and, if
        /// the map info is loaded, resubscribes UpdateCull and runs it once so the first frame is
        /// already culled. Without a map asset id it does nothing.
        /// </summary>
        private void ChangeShowModel(bool isScene)
        {
            if (string.IsNullOrEmpty(mapAssetId))
            {
                return;
            }

            if (isScene)
            {
                SYShadowQuality.ResetToLevel();
                if (ShowOnUIModel)
                {
                    ShowOnUIModel = false;
                    this.staticRendererPass.ResetCommandBuffer();
                    if (mapInfo != null)
                    {
                        this.eventModule.WatchEvent(EventUnityType.Update, UpdateCull, -1);
                        UpdateCull();
                    }
                }
            }
            else
            {
                SYShadowQuality.SetToUIModel();
                if (mapInfo != null)
                {
                    ShowOnUIModel = true;
                    this.staticRendererPass.ClearCommandBuffer();
                    this.eventModule.RemoveEvent(EventUnityType.Update, UpdateCull);
                }
            }
        }

        /// <summary>
        /// Resets all per-map state. The shared globals, shader values and map-level handles are
        /// always cleared. The cell, instance, camera-object and layer teardown runs only when map
        /// info exists, because it indexes mapInfo.cells. immedClear is forwarded to every
        /// AssetModule.Release call.
        /// </summary>
        private void DoRelease(bool immedClear)
        {
            this.mapAssetId = null;
            this.xCellCount = 0;
            this.zCellCount = 0;
            this.xMin = 0;
            this.zMin = 0;
            MapName = null;
            OriginPosServer = Vector2.zero;
            MapData.Clear();
            AOT.Singleton<StaticRenderManager>.Ins.ClearInfos();
            
            AssetModule assetModule = AOT.Singleton<AssetModule>.Ins;
            
            LightmapSettings.lightmaps = null;
            RenderSettings.skybox = null;
            MapItemGetPath = null;

            foreach (int ser in assetIdMap)
            {
                if (ser != -1)
                {
                    assetModule.Release(ser, immedClear);
                }
            }
            assetIdMap.Clear();

            ShaderVariableManager.SetGlobalFloat(ShaderVariableManager.BF_HAS_MAP_MATRIX_VP, 0);
            ShaderVariableManager.SetGlobalTexture(ShaderVariableManager.BF_MAP_DEPTH_TEXTURE, null);
            ShaderVariableManager.SetGlobalTexture(ShaderVariableManager.BF_LAND_MIP_TEXTURE, null);

            if (this.mapInfo == null) return;

            // Only returns pending load wraps to the pool; the instances themselves are destroyed
            // below.
            this.CloseAllCell(true);

            for (int i = this.gameobjectsSers.Count - 1; i >= 0; i--)
            {
                assetModule.Release(this.gameobjectsSers[i], immedClear);
            }

            foreach (var obj in gameObjects)
            {
                if (obj.Value != null)
                {
                    GameObject.Destroy(obj.Value);
                }
            }

            for (int i = cameraObjects.Count - 1; i >= 0; i--)
            {
                GameObject.Destroy(cameraObjects[i]);
            }

            foreach (var obj in layers.Values)
            {
                GameObject.Destroy(obj);
            }

            gameObjects.Clear();
            gameobjectsSers.Clear();
            cameraObjects.Clear();

            this.layers.Clear();

            this.mapInfo = null;

            MapTools.SetMapInfo(null);
        }

        /// <summary>
        /// Starts two independent asynchronous loads: the grid bytes for MapData and the map
        /// description. Each handle is released right after its bytes have been consumed. Only the
        /// description callback continues the chain, through SetLightMapInfo and
        /// LoadMapItemPathSetting to InitMap.
        /// </summary>
        private void LoadMapInfo()
        {
            AOT.Singleton<LoaderModule>.Ins.SetLoadTips(AOT.Singleton<Lang>.Ins.Get("正在读取地图数据"));

            AOT.Singleton<AssetModule>.Ins.LoadAsync<TextAsset>($"Scene/Data/{this.mapAssetId}_grids.bytes", (int id, TextAsset asset) =>
            {
                if (asset != null)
                {
                    MapData.Initialize(asset.bytes);
                    AOT.Singleton<AssetModule>.Ins.Release(id, true);
                }
            });

            AOT.Singleton<AssetModule>.Ins.LoadAsync<TextAsset>($"Scene/Data/{this.mapAssetId}.bytes", (int id, TextAsset asset) =>
            {
                if (asset != null)
                {
                    this.mapInfo = new MapInfo();
                    this.mapInfo.Read(new ByteBuf(asset.bytes, 0), 0);
                    AOT.Singleton<AssetModule>.Ins.Release(id, true);
                    // A description without a version stops the chain here, so InitMap and
                    // InitCellInfo never run and culling is never subscribed.
                    if (this.mapInfo.version == 0)
                    {
                        AOT.LogUtil.LogError($"读取MapInfo文件错误, 没有版本号请重新导出：{this.mapAssetId}");
                        return;
                    }
                    this.MapName = this.mapInfo.mapName;
                    this.xCellCount = this.mapInfo.xCellCount;
                    this.zCellCount = this.mapInfo.zCellCount;
                    this.cellSize = this.mapInfo.cellSize;
                    // A non-positive cell size from the file falls back to 35 world units, which
                    // keeps the cell index to position math in GetCellDistance and GetCellPosition
                    // meaningful.
                    if (this.cellSize <= 0) this.cellSize = 35f;
                    this.xMin = this.mapInfo.originPos.x;
                    this.zMin = this.mapInfo.originPos.y;
                    OriginPosServer = this.mapInfo.originPosServer.ToVector2();

                    // Must precede the cell and item use below and the later CoordToPosition3D
                    // call in InitMap, which relies on MapTools holding this info.
                    MapTools.SetMapInfo(this.mapInfo);
                    // 开始读取地图相关数据
                     
                    // 先将cells和mapitems 运行时数据清理干净
                    SetLightMapInfo(this.mapInfo);

                    foreach (MapCellInfo mapCell in mapInfo.cells)
                    {
                        mapCell.isOpen = false;
                    }

                    foreach (MapItemInfo mapItemInfo in mapInfo.items)
                    {
                        mapItemInfo.useCount = 0;
                    }

                    this.LoadMapItemPathSetting();
                }
                else
                {
                    AOT.LogUtil.LogError($"读取mapInfo文件失败：{this.mapAssetId}");
                }
            });
        }

        /// <summary>
        /// Publishes the baked shadow and land projection data to shaders. Matrix4x4 takes four
        /// column vectors, so columns 0–3 form the first shadow cascade, columns 4–7 the second,
        /// and the land-down columns the land view-projection. Maps without this data get the flag
        /// set to 0 and identity matrices.
        /// </summary>
        private void SetLightMapInfo(MapInfo info)
        {
            if (info.hasMapMatrixVP)
            {
                ShaderVariableManager.SetGlobalFloat(ShaderVariableManager.BF_HAS_MAP_MATRIX_VP, 1);
                Matrix4x4 firstCascadeMatrix = new Matrix4x4(info.shadowVpColumn0.ToVector4(), info.shadowVpColumn1.ToVector4(), info.shadowVpColumn2.ToVector4(), info.shadowVpColumn3.ToVector4());
                Matrix4x4 secondCascadeMatrix = new Matrix4x4(info.shadowVpColumn4.ToVector4(), info.shadowVpColumn5.ToVector4(), info.shadowVpColumn6.ToVector4(), info.shadowVpColumn7.ToVector4());
                Matrix4x4 landCameraMatrix = new Matrix4x4(info.landDownVpColumn0.ToVector4(), info.landDownVpColumn1.ToVector4(), info.landDownVpColumn2.ToVector4(), info.landDownVpColumn3.ToVector4());
                ShaderVariableManager.SetGlobalMatrixArray(ShaderVariableManager.BF_WORLD_TO_SHADOW_VP,
                    new[] { firstCascadeMatrix, secondCascadeMatrix });
                ShaderVariableManager.SetGlobalMatrix(ShaderVariableManager.BF_WORLD_TO_LAND_VP, landCameraMatrix);
                // Packs the land height range as (size, min, 0, 0); the two-argument Vector4
                // constructor leaves z and w at zero.
                ShaderVariableManager.SetGlobalVector(ShaderVariableManager.BF_HEIGHT_SCALE_OFFSET, new Vector4(info.landMapSizeY, info.landMapMinY));

                string landMipAssetPath = $"Scene/LandMipColor/{mapAssetId}.png";
                int landMipAssetId = AOT.Singleton<AssetModule>.Ins.LoadAsync<Texture2D>(landMipAssetPath, (id, asset) =>
                {
                    ShaderVariableManager.SetGlobalTexture(ShaderVariableManager.BF_LAND_MIP_TEXTURE, asset);
                });
                // Tracked so that DoRelease releases the land mip texture with the other map-level
                // assets.
                this.assetIdMap.Add(landMipAssetId);
            }
            else
            {
                ShaderVariableManager.SetGlobalFloat(ShaderVariableManager.BF_HAS_MAP_MATRIX_VP, 0);
                ShaderVariableManager.SetGlobalMatrix(ShaderVariableManager.BF_MAP_LIGHT_CAM_VP,
                    Matrix4x4.identity);
                ShaderVariableManager.SetGlobalMatrix(ShaderVariableManager.BF_WORLD_TO_LAND_VP, Matrix4x4.identity);
            }
        }

        /// <summary>
        /// Picks how asset ids become paths. In bundle mode with an AB setting, and in local mode
        /// with a local setting, InitMap waits for that lookup asset to load. If the lookup fails
        /// to load, InitMap is never called. In every other case the id is used as the path and
        /// InitMap runs synchronously.
        /// </summary>
        private void LoadMapItemPathSetting()
        {
            MapItemGetPath = null;
            // When bundle mode is on but pathInfoAbSetting is empty, neither inner branch returns,
            // so control falls through to the pass-through resolver at the end.
            if (AOT.Singleton<AssetModule>.Ins.IsLoadFromBundle)
            {
                if (!string.IsNullOrEmpty(this.mapInfo.pathInfoAbSetting))
                {
                    int asset = AOT.Singleton<AssetModule>.Ins.LoadAsync<MapAbPathInfo>(this.mapInfo.pathInfoAbSetting, (int id, MapAbPathInfo asset) =>
                    {
                        if (asset != null)
                        {
                            MapItemGetPath = (guid) =>
                            {
                                string path = asset.GetPath(guid);
                                if (string.IsNullOrEmpty(path))
                                {
                                    AOT.LogUtil.LogError("资源索引找不到：" + guid + "请检查资源");
                                }

                                return path;
                            };
                            InitMap();
                        }
                        else
                        {
                            AOT.LogUtil.LogError("加载路径配置数据失败：" + this.mapInfo.pathInfoAbSetting);
                        }
                    });
                    this.assetIdMap.Add(asset);
                    return;
                }
            }
            else if (!string.IsNullOrEmpty(this.mapInfo.pathInfoLocalSetting))
            {
                int asset = AOT.Singleton<AssetModule>.Ins.LoadAsync<MapLocalPathInfo>(this.mapInfo.pathInfoLocalSetting, (int id, MapLocalPathInfo asset) =>
                {
                    if (asset != null)
                    {
                        // A setting version of 0 skips this check; only a positive version older
                        // than the map export logs the mismatch.
                        if (asset.version > 0 && asset.version < this.mapInfo.version)
                        {
                            AOT.LogUtil.LogError(
                                $"请检查：{this.mapInfo.pathInfoLocalSetting}是否没有提交最新的，当前导出时间无法匹配");
                        }

                        MapItemGetPath = (guid) =>
                        {
                            string path = asset.GetPath(guid);
                            if (string.IsNullOrEmpty(path))
                            {
                                AOT.LogUtil.LogError("资源索引找不到：" + guid + " OriginPath:" +
                                                     asset.GetOriginPath(guid) + " mapinfo：" +
                                                     this.mapInfo.lightmapDataInfo);
                            }

                            return path;
                        };
                        InitMap();
                    }
                    else
                    {
                        AOT.LogUtil.LogError("加载路径配置数据失败：" + this.mapInfo.pathInfoLocalSetting);
                    }
                });
                this.assetIdMap.Add(asset);
                return;
            }

            MapItemGetPath = (path) => { return path; };
            InitMap();
        }

        /// <summary>
        /// Applies the map settings in order. InitLightMap runs after the layers and camera objects
        /// are queued, because its completion, immediate or asynchronous, leads into InitCellInfo,
        /// which starts culling.
        /// </summary>
        private void InitMap()
        {
            AOT.Singleton<LoaderModule>.Ins.SetLoadTips(AOT.Singleton<Lang>.Ins.Get("正在读取地图数据"));
            //载入场景
            FocusedWorldPosition = MapTools.CoordToPosition3D(serverInitialFocusedCoord);
            InitLight();
            InitRenderSettings();
            InitCameraPostEffect();
            InitLayer();
            InitCameraObjects();
            InitLightMap();
            InitSkyBox();
        }

        private void InitSkyBox()
        {
            if (!string.IsNullOrEmpty(mapInfo.skyboxMaterial))
            {
                int handle = AOT.Singleton<AssetModule>.Ins.LoadAsync<Material>(MapItemGetPath(mapInfo.skyboxMaterial), (int ser, Material material) =>
                {
                    RenderSettings.skybox = material;
                });
                assetIdMap.Add(handle);
            }
        }
        /// <summary>
        /// The lightmap data path is loaded as given and is not passed through MapItemGetPath. When
        /// the path is missing, InitCellInfo still runs so the map becomes usable without baked
        /// lighting.
        /// </summary>
        private void InitLightMap()
        {
            if (!string.IsNullOrEmpty(this.mapInfo.lightmapDataInfo))
            {
                int asset = AOT.Singleton<AssetModule>.Ins.LoadAsync<MapLightmapData>(this.mapInfo.lightmapDataInfo, (int id, MapLightmapData asset) =>
                {
                    this.OnLoadLightmapDataComplete(asset);
                });
                this.assetIdMap.Add(asset);
            }
            else
            {
                AOT.LogUtil.LogError($"{this.mapInfo.mapName}未找到烘培信息，需要重新导出新版本");
                this.InitCellInfo();
            }
        }
        /// <summary>
        /// Builds one LightmapData per color map. Direction and shadow-mask maps are used only when
        /// their arrays have exactly the same length. For example, 3 color maps with 0 direction
        /// maps gives hasDir false, and no direction maps are assigned at all. Null entries are
        /// skipped by Unity's object truth test. InitCellInfo runs whether or not the data loaded.
        /// </summary>
        private void OnLoadLightmapDataComplete(MapLightmapData data)
        {
            if (data != null)
            {
                int count = data.lightmapColor.Length;
                bool hasDir = data.lightmapDir.Length == count;
                bool hasShadow = data.shadowMask.Length == count;

                LightmapData[] lightmapDatas = new LightmapData[count];
                for (int i = 0; i < count; i++)
                {
                    LightmapData lightmapData = new LightmapData();
                    if (data.lightmapColor[i])
                    {
                        lightmapData.lightmapColor = data.lightmapColor[i];
                    }
                    if (hasDir && data.lightmapDir[i])
                    {
                        lightmapData.lightmapDir = data.lightmapDir[i];
                    }
                    if (hasShadow && data.shadowMask[i])
                    {
                        lightmapData.shadowMask = data.shadowMask[i];
                    }
                    lightmapDatas[i] = lightmapData;
                }
                LightmapSettings.lightmaps = lightmapDatas;
                LightmapSettings.lightmapsMode = data.lightmapsMode;
                LightmapSettings.lightProbes = data.lightProbes;
                staticRendererPass.RefreshLightmap(lightmapDatas);
                // versions are compared as numbers; a bake newer than the export means the
                // exported map description is stale.
                if (mapInfo.version < data.version)
                {
                    AOT.LogUtil.LogError(
                        $"{mapInfo.mapName}烘焙时间：{data.version} 导出时间：{mapInfo.version}, 场景烘培之后没有重新导出，资源路径：{mapInfo.lightmapDataInfo}");
                }
            }
            else
            {
                AOT.LogUtil.LogError("光照贴图数据加载错误！");
            }

            this.InitCellInfo();
        }

        /// <summary>
        /// Configures the shared directional light and the two optional indirect lights from the
        /// map description. A light the map does not use keeps its GameObject, but its intensity is
        /// set to 0; only the directional light is also deactivated.
        /// </summary>
        private void InitLight()
        {
            Light light = AOT.Singleton<LightManager>.Ins.DirectionalLight;
            // 恢复为烘培或者混合模式
            if (this.mapInfo.hasLight)
            {
                GameObjectUtil.SetActive(light, true);
                light.transform.localRotation = new UnityEngine.Quaternion(mapInfo.lightRot.x, mapInfo.lightRot.y,
                    mapInfo.lightRot.z, mapInfo.lightRot.w);
                
                light.intensity = mapInfo.lightIntensity;
                light.color = new Color(mapInfo.lightColor.x, mapInfo.lightColor.y, mapInfo.lightColor.z, mapInfo.lightColor.w);
                light.bakingOutput = (LightBakingOutput)mapInfo.lightBakingOutput;
                light.shadowStrength = mapInfo.shadowStrength;
            }
            else
            {
                light.intensity = 0;
                GameObjectUtil.SetActive(light, false);
            }

            light = AOT.Singleton<LightManager>.Ins.IndirectLight;
            if (light != null)
            {
                if (this.mapInfo.hasIndirectLight)
                {
                    light.intensity = mapInfo.indirectLightIntensity;
                    light.color = new Color(mapInfo.indirectLightColor.x, mapInfo.indirectLightColor.y,
                        mapInfo.indirectLightColor.z, mapInfo.indirectLightColor.w);
                    light.transform.localRotation = new UnityEngine.Quaternion(mapInfo.indirectLightRot.x,
                        mapInfo.indirectLightRot.y, mapInfo.indirectLightRot.z, mapInfo.indirectLightRot.w);
                    // The first indirect light always also covers layers 22 and 23 in addition to
                    // the map's own mask; the second uses the map mask as is.
                    light.cullingMask = (int)mapInfo.indirectMask |
                                            1 << 22 |
                                            1 << 23;
                }
                else
                {
                    light.intensity = 0;
                }
            }

            light = AOT.Singleton<LightManager>.Ins.Indirect2Light;
            if (light != null)
            {
                if (this.mapInfo.hasIndirect2Light)
                {
                    light.intensity = this.mapInfo.indirect2LightIntensity;
                    light.color = new Color(mapInfo.indirect2LightColor.x, mapInfo.indirect2LightColor.y, mapInfo.indirect2LightColor.z, mapInfo.indirect2LightColor.w);
                    light.transform.localRotation = new UnityEngine.Quaternion(mapInfo.indirect2LightRot.x, mapInfo.indirect2LightRot.y, mapInfo.indirect2LightRot.z, mapInfo.indirect2LightRot.w); 
                    light.cullingMask = (int)mapInfo.indirect2Mask;
                }
                else
                {
                    light.intensity = 0;
                }
            }
        }

        private void InitCameraPostEffect()
        {
        }

        /// <summary>
        /// Fog settings apply only when the map enables fog; ambient light and mode are always
        /// taken from the map, and the ground and equator colors are forced to black.
        /// </summary>
        private void InitRenderSettings()
        {
            if (this.mapInfo.hasFog)
            {
                RenderSettings.fog = true;
                RenderSettings.fogColor = this.mapInfo.fogColor.ToVector4();
                RenderSettings.fogMode = (FogMode)this.mapInfo.fogMode;
                RenderSettings.fogStartDistance = this.mapInfo.fogStart;
                RenderSettings.fogEndDistance = this.mapInfo.fogEnd;
                RenderSettings.fogDensity = this.mapInfo.fogDensity;
            }
            else
            {
                RenderSettings.fog = false;
            }

            RenderSettings.ambientLight = this.mapInfo.ambientLight.ToVector4();
            RenderSettings.ambientMode = (AmbientMode)this.mapInfo.ambientMode;
            RenderSettings.ambientGroundColor = Color.black;
            RenderSettings.ambientEquatorColor = Color.black;

            if (this.camera != null)
            {
                this.camera.backgroundColor = this.mapInfo.cameraBgColor.ToVector4();
            }
        }

        /// <summary>
        /// Loads each camera-attached prefab asynchronously and parents it beside the camera under
        /// the camera's parent, with a local pose from the map. info is declared inside the loop,
        /// so each callback captures its own entry.
        /// </summary>
        private void InitCameraObjects()
        {
            var cameraObjects = this.mapInfo.cameraObjects;
            if (cameraObjects == null || cameraObjects.Length == 0) return;
            for (int i = 0, count = cameraObjects.Length; i < count; i++)
            {
                MapObjectInfo info = cameraObjects[i];
                int ser = AOT.Singleton<AssetModule>.Ins.LoadAsync<GameObject>(MapItemGetPath(info.prefab), (id, asset) =>
                {
                    if (asset != null)
                    {
                        var go = GameObject.Instantiate(asset);
                        this.cameraObjects.Add(go);
                        Transform trans = go.transform;
                        trans.SetParent(this.cameraTrans.parent);
                        trans.localPosition = info.pos.ToVector3();
                        trans.localEulerAngles = info.rot.ToVector3();
                        trans.localScale = info.scale.ToVector3();
                    }
                });
                // A handle of -1 is not kept; valid handles are released in DoRelease together
                // with the item instances.
                if (ser != -1) gameobjectsSers.Add(ser);
            }
        }

        /// <summary>
        /// Creates one empty GameObject per named layer, then links parents in a second pass.
        /// Because every layer exists before the linking starts, a child may be listed before its
        /// parent. Duplicate names keep the first object. Assigning transform.parent keeps world
        /// pose, so the positions set in the first pass survive.
        /// </summary>
        private void InitLayer()
        {
            if (this.mapInfo.layers == null) return;

            GameObject go;
            // 先创建
            for (int i = 0, count = this.mapInfo.layers.Length; i < count; i++)
            {
                var layer = this.mapInfo.layers[i];
                if (layers.ContainsKey(layer.layerName)) continue;
                
                go = new GameObject(layer.layerName);
                go.transform.position = layer.pos.ToVector3();
                go.transform.eulerAngles = layer.rot.ToVector3();
                go.transform.localScale = layer.scale.ToVector3();
                this.layers.Add(layer.layerName, go);
                // The root layer named after the map is attached under the scene object found by
                // the name "Scene".
                if (layer.layerName == MapName)
                {
                    go.transform.SetParent(GameObject.Find("Scene").transform);
                }
            }

            // 后设置父子关系
            for (int i = 0, count = this.mapInfo.layers.Length; i < count; i++)
            {
                MapLayerInfo layer = this.mapInfo.layers[i];
                string parent = LayerUtils.GetNameByOriginLayer(layer.parentLayer, MapName);
                if (!string.IsNullOrEmpty(parent) && layers.ContainsKey(layer.layerName) && layers.ContainsKey(parent))
                {
                    go = layers[layer.layerName];
                    GameObject parentGo = layers[parent];
                    if (go != null)
                    {
                        go.transform.parent = parentGo != null ? parentGo.transform : null;
                    }
                }
            }
        }

        /// <summary>
        /// Starts culling for a loaded map. Seeding the last camera position with negative infinity
        /// guarantees that the first ComputeCull sees a changed pose and builds the cell set.
        /// Without a loading view, completion is reported immediately; otherwise UpdateCull reports
        /// it once the first loads finish.
        /// </summary>
        private void InitCellInfo()
        {
            AOT.Singleton<LoaderModule>.Ins.SetLoadTips(AOT.Singleton<Lang>.Ins.Get("正在构建地图物件"));
            
            this.lastCameraPosition = Vector3.negativeInfinity;
            this.lastCameraRotation = Quaternion.identity;

            GeometryUtility.CalculateFrustumPlanes(this.camera, this.PlaneArray);
            this.mapCull.Init(this.mapInfo);
            // Multiplying by 1f forces float division: 1920 by 1080 pixels gives an aspect of
            // about 1.78, where integer division would give 1.
            this.mapCull.UpdateCameraSetting(this.cameraFar, 0.3f, this.camera.fieldOfView, 1f * this.camera.pixelWidth / this.camera.pixelHeight);
            this.eventModule.WatchEvent(EventUnityType.Update, this.UpdateCull, -1);

            AOT.Singleton<EventModule>.Ins.TriggerEvent(CoreEventCode.Scene_InitedData, null, this.MapId);

            if (!this.showLoadingView)
            {
                this.OnInitedObjects();
            }
        }

        private void OnInitedObjects()
        {
            // Ends the loader that OpenMap started when the loading view is shown.
            this.loadWrapper.End(5);
            AOT.Singleton<EventModule>.Ins.TriggerEvent(CoreEventCode.Scene_InitedObjects, null, this.MapId, true);
        }
        /// <summary>
        /// Requires loaded map info and an index within mapInfo.cells.
        /// </summary>
        public bool IsOpenForIndex(int cellIndex)
        {
            return mapInfo.cells[cellIndex].isOpen;
        }

        /// <summary>
        /// Returns the squared horizontal distance from the last culled camera position to the
        /// center of the cell; the cell index is row-major in x. Example: with xCellCount 10,
        /// cellSize 35 and origin (0, 0), index 23 gives x 3 and z 2, so the center is (122.5,
        /// 87.5). Requires a loaded map with a non-zero xCellCount.
        /// </summary>
        public float GetCellDistance(int cellIndex)
        {
            int x = cellIndex % xCellCount;
            int z = cellIndex / xCellCount;
            float cellCenterX = (x + 0.5f) * cellSize + xMin;
            float cellCenterZ = (z + 0.5f) * cellSize + zMin;
            return (lastCameraPosition.x - cellCenterX) * (lastCameraPosition.x - cellCenterX) + (lastCameraPosition.z - cellCenterZ) * (lastCameraPosition.z - cellCenterZ);
        }

        /// <summary>
        /// Per-frame driver. It recomputes culling when needed, updates and renders the static
        /// pass, then instantiates finished loads. The first tick on which every examined wrap is
        /// complete while the loader is still running ends the loading view.
        /// </summary>
        private void UpdateCull()
        {
            UpdateOpenCellInfo = false;
            ComputeCull();
            this.staticRendererPass.Update();
            this.staticRendererPass.Render();

            if (this.OpenCellOnFrame())
            {
                if (!this.loadWrapper.Loaded)
                {
                    OnInitedObjects();
                }
            }
        }
        /// <summary>
        /// Recomputes only when the camera moved or rotated, or when the shadow level changed this
        /// frame. Cells that left the frustum set are collected first and closed afterwards,
        /// because CloseCell removes from openedCells. Cells in the new set are opened; OpenCell
        /// ignores those already open. The item range of visibility is then re-evaluated through
        /// RangeOfVisibilityCallBack.
        /// </summary>
        private void ComputeCull()
        {
            var hasUpdateLevel = SYShadowQuality.updateLevelOnFrame;
            if (hasUpdateLevel || !this.lastCameraPosition.Equals(this.cameraTrans.position) || !this.lastCameraRotation.Equals(this.cameraTrans.rotation))
            {
                this.UpdateOpenCellInfo = true;
                GeometryUtility.CalculateFrustumPlanes(this.camera, this.PlaneArray);

                this.mapOpenCellList.Clear();
                this.mapCull.UpdateCellCull(this.cameraTrans, this.mapOpenCellList, this.PlaneArray, this.FocusedWorldPosition.y);

                this.lastCameraPosition = this.cameraTrans.position;
                this.lastCameraRotation = this.cameraTrans.rotation;

                this.needDeleteTmpCells.Clear();
                for (int i = 0, count = this.openedCells.Count; i < count; i++)
                {
                    if (!this.mapOpenCellList.Contains(this.openedCells[i].num))
                        this.needDeleteTmpCells.Add(this.openedCells[i].num);
                }

                for (int i = 0, count = this.needDeleteTmpCells.Count; i < count; i++)
                {
                    CloseCell(this.mapInfo.cells[this.needDeleteTmpCells[i]], false);
                }

                var enumer = this.mapOpenCellList.GetEnumerator();
                while (enumer.MoveNext())
                {
                    this.OpenCell(this.mapInfo.cells[enumer.Current]);
                }


                this.mapCull.UpdateItemRangeOfVisibility(this.openedCells, this.lastCameraPosition, this.eyeRangeScale * this.eyeRangeScale, this.rangeOfVisibilityAction);

                if (SYShadowQuality.Level == SYShadowQuality.HIGH)
                {
                    // The camera-to-focus distance is clamped to the range 1.6 to 10 before the
                    // polynomial in Lerp maps it to a shadow distance.
                    QualitySettings.shadowDistance = Lerp(Mathf.Clamp((this.lastCameraPosition - FocusedWorldPosition).magnitude, 1.6f, 10f));
                }

                SYShadowQuality.updateLevelOnFrame = false;
            }
        }

        /// <summary>
        /// Quadratic ease-out, start + (end - start) * val * (2 - val). For example, start 0, end
        /// 10 and val 0.5 gives 7.5; val 0 gives start and val 1 gives end.
        /// </summary>
        private static float EaseOutQuad(float start, float end, float val)
        {
            end -= start;
            return -end * val * (val - 2) + start;
        }

        /// <summary>
        /// Evaluates a seventh-degree polynomial in val, with the powers built up by repeated
        /// multiplication and the sum taken in double. ComputeCull calls it only with values
        /// between 1.6 and 10.
        /// </summary>
        private static float Lerp(float val)
        {
            double constantValue = -5.538355860195220e+02;
            double constantValue1 = 9.565230883610860e+02;
            double constantValue2 = -6.606008285389150e+02;
            double constantValue3 = 2.410704514873240e+02;
            double constantValue4 = -5.021705041387410e+01;
            double constantValue5 = 5.994240767965290e+00;
            double constantValue6 = -3.811910254733780e-01;
            double constantValue7 = 1.000170949772840e-02;
            float x = val * val;
            float y = x * val;
            float z = y * val;
            float w = z * val;
            float q = w * val;
            float p = q * val;
            return (float)(constantValue + constantValue1 * val + constantValue2 * x +
                           constantValue3 * y + constantValue4 * z + constantValue5 * w +
                           constantValue6 * q + constantValue7 * p);
        }

        /// <summary>
        /// Instantiates completed loads across the open cells. After every fifth instantiation it
        /// checks the real time used; at 3 ms or more it stops, and the rest waits for the next
        /// frame. For example, with 12 ready wraps and the budget exceeded at the 5th, 5 are built
        /// now and the rest later. It returns false if any wrap it examined is still loading.
        /// </summary>
        private bool OpenCellOnFrame()
        {
            var openFrameCount = 0;
            MapCellInfo mapCellInfo;
            var elapseTime = Time.realtimeSinceStartup;
            bool StopCheck = false;
            bool complete = true;
            List<MapItemLoadWrap> wraps;
            MapItemLoadWrap wrap;
            for (int i = 0, count = this.openedCells.Count; i < count; i++)
            {
                mapCellInfo = this.openedCells[i];
                wraps = mapCellInfo.itemLoadWrapList;
                if (wraps != null && wraps.Count > 0)
                {
                    this.needDeleteTmpCells.Clear();
                    for (int j = 0, len = wraps.Count; j < len; j++)
                    {
                        wrap = wraps[j];
                        if (wrap.IsComplete)
                        {
                            this.InstanceItemObject(wrap);
                            // The item number is recorded before Restore, because the pool's
                            // return callback resets the wrap; RemoveWraps then drops these
                            // entries from the cell.
                            this.needDeleteTmpCells.Add(wrap.objectNum);
                            this.wrapPool.Restore(wrap);

                            if ((++openFrameCount) % 5 == 0 && Time.realtimeSinceStartup - elapseTime >= 0.003f)
                            {
                                StopCheck = true;
                                break;
                            }
                        }
                        else
                        {
                            complete = false;
                        }
                    }

                    if (this.needDeleteTmpCells.Count > 0) mapCellInfo.RemoveWraps(this.needDeleteTmpCells);
                }

                if (StopCheck)
                {
                    break;
                }
            }

            return complete;
        }

        /// <summary>
        /// Skips items that are already instantiated or whose load produced nothing. The load
        /// handle moves from the wrap to gameobjectsSers, and the wrap's id is set to -1 so the
        /// handle is tracked in one place only.
        /// </summary>
        private void InstanceItemObject(MapItemLoadWrap wrap)
        {
            if (this.gameObjects.ContainsKey(wrap.objectNum) || wrap.asset == null)
            {
                return;
            }

            MapItemInfo info = this.mapInfo.items[wrap.objectNum];
            var gameObj = GameObject.Instantiate(wrap.asset);
            this.gameObjects[wrap.objectNum] = gameObj;
            this.gameobjectsSers.Add(wrap.assetId);
            wrap.assetId = -1;
            this.InitGameObject(gameObj, info);
        }

        /// <summary>
        /// Called for an item that has become visible. An existing instance is simply reactivated.
        /// If the cell already has a pending wrap for the item, nothing is done, and item numbers
        /// outside mapInfo.items or pointing at null entries are ignored. Otherwise a pooled wrap
        /// starts the prefab load and is attached to the cell.
        /// </summary>
        private void CreateItemLoadWrap(MapCellInfo cellInfo, int objNum)
        {
            if (this.gameObjects.ContainsKey(objNum))
            {
                var gameobject = this.gameObjects[objNum];
                if (!gameobject.activeSelf)
                    gameobject.SetActive(true);
                return;
            }

            if (cellInfo.ContainsWrap(objNum)) return;

            MapItemInfo[] items = this.mapInfo.items;

            if (items.Length <= objNum || items[objNum] == null) return;

            MapItemLoadWrap wrap = this.wrapPool.Take();
            wrap.objectNum = objNum;
            wrap.assetId = AOT.Singleton<AssetModule>.Ins.LoadAsync<GameObject>(MapItemGetPath(items[objNum].prefabName), wrap.AssetLoadComplete);
            cellInfo.Addwrap(wrap);
        }

        /// <summary>
        /// Marks the cell open and counts it once against each of its items. An item listed in
        /// several open cells gets a use count equal to the number of those cells, which CloseCell
        /// relies on before hiding it. Repeated calls for an open cell do nothing.
        /// </summary>
        private void OpenCell(MapCellInfo cellInfo)
        {
            if (cellInfo.isOpen) return;

            cellInfo.isOpen = true;
            this.openedCells.Add(cellInfo);

            var list = cellInfo.itemsNum;
            var items = this.mapInfo.items;

            for (int i = 0, count = list.Count; i < count; i++)
            {
                items[list[i]].useCount++;
            }
        }

        /// <summary>
        /// Records the cull result on the item, where InitGameObject reads it when a later load
        /// completes. An existing instance is toggled only when its active state differs. A missing
        /// instance is requested only when the item is visible, so culled items are never loaded.
        /// </summary>
        private void RangeOfVisibilityCallBack(MapCellInfo cell, MapItemInfo item, bool culled)
        {
            item.culled = culled;

            if (gameObjects.TryGetValue(item.objNum, out var go))
            {
                if (go.activeSelf && culled)
                {
                    go.SetActive(false);
                }
                else if (!go.activeSelf && !culled)
                {
                    go.SetActive(true);
                }
            }
            else
            {
                if (!culled)
                {
                    this.CreateItemLoadWrap(cell, item.objNum);
                }
            }
        }

        /// <summary>
        /// Returns the cell's pending wraps to the pool, dropping loads that have not been
        /// instantiated. With onlyItemLoadWrap true that is all it does. Otherwise it closes the
        /// cell and decrements each item's use count. Example: an item in open cells 4 and 5 has a
        /// count of 2; closing 4 leaves 1 and it stays visible, closing 5 leaves 0 and it is
        /// deactivated, not destroyed.
        /// </summary>
        private void CloseCell(MapCellInfo mapCellInfo, bool onlyItemLoadWrap)
        {
            var wraps = mapCellInfo.itemLoadWrapList;
            if (wraps != null && wraps.Count > 0)
            {
                for (int i = 0, count = wraps.Count; i < count; i++)
                {
                    this.wrapPool.Restore(wraps[i]);
                }
                mapCellInfo.ClearWraps();
            }

            if (onlyItemLoadWrap) return;

            this.openedCells.Remove(mapCellInfo);

            mapCellInfo.isOpen = false;
            mapCellInfo.loadedItems = 0;
            var itemList = mapCellInfo.itemsNum;
            var items = this.mapInfo.items;

            for (int i = 0, count = itemList.Count; i < count; i++)
            {
                MapItemInfo item = items[itemList[i]];
                if (item != null)
                {
                    item.useCount--;
                    if (this.gameObjects.TryGetValue(itemList[i], out GameObject go) && item.useCount <= 0)
                    {
                        // The count is clamped to 0 so that an extra close cannot drive it
                        // negative.
                        item.useCount = 0;
                        if (go && go.activeSelf)
                        {
                            go.SetActive(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the open cell numbers first, because CloseCell may remove entries from
        /// openedCells during the loop; both lists are empty afterwards.
        /// </summary>
        private void CloseAllCell(bool onlyItemLoadWrap)
        {
            this.needDeleteTmpCells.Clear();
            for (int i = 0, count = this.openedCells.Count; i < count; i++)
            {
                this.needDeleteTmpCells.Add(this.openedCells[i].num);
            }

            var mapCells = this.mapInfo.cells;
            for (int i = 0, count = this.needDeleteTmpCells.Count; i < count; i++)
            {
                this.CloseCell(mapCells[this.needDeleteTmpCells[i]], onlyItemLoadWrap);
            }

            this.needDeleteTmpCells.Clear();
            this.openedCells.Clear();
        }

        /// <summary>
        /// Places a fresh instance at the item's world pose and applies its baked lightmap slots.
        /// It sets the layer on the whole hierarchy, then parents the instance under its layer
        /// object, keeping its world pose. It either starts the instancing data load or registers
        /// the instance for static rendering, and hides it if the item became culled or unused
        /// while loading.
        /// </summary>
        private void InitGameObject(GameObject gameobject, MapItemInfo itemInfo)
        {
            var trans = gameobject.transform;
            trans.position = itemInfo.pos.ToVector3();
            trans.eulerAngles = itemInfo.rot.ToVector3();
            trans.localScale = itemInfo.scale.ToVector3();

            // 烘培信息
            var indexes = itemInfo.lightmapIndexes;
            if (indexes != null && indexes.Length > 0)
            {
                var renders = gameobject.GetComponentsInChildren<Renderer>();
                // Lightmap entries are matched to renderers by their order in
                // GetComponentsInChildren. Extra renderers get nothing, and an index of -1 leaves
                // that renderer unchanged.
                int maxOffset = indexes.Length - 1;
                
                for (int i = 0, count = renders.Length; i < count; i++)
                {
                    if (i > maxOffset) break;
                    if (indexes[i] > -1)
                    {
                        renders[i].lightmapIndex = indexes[i];
                        renders[i].lightmapScaleOffset = itemInfo.lightmapScaleOffsets[i].ToVector4();
                    }
                }
            }
            

            if (itemInfo.parentLayer > OriginLayer.MapRoot)
            {
                var layer = LayerUtils.GetLayerByOriginLayer(itemInfo.parentLayer);
                if (layer != -1)
                {
                    // 设置所有子物体的layer
                    Transform[] children = gameobject.GetComponentsInChildren<Transform>();
                    for (int i = 0, count = children.Length; i < count; i++)
                    {
                        children[i].gameObject.layer = layer;
                    }
                }
            }

            string parent = LayerUtils.GetNameByOriginLayer(itemInfo.parentLayer, MapName);
            if (layers.TryGetValue(parent, out GameObject parentGo))
            {
                gameobject.transform.parent = parentGo.transform;
            }

            // 假草加载
            if (!string.IsNullOrEmpty(itemInfo.extRes))
            {
                var fixture = gameobject.GetComponent<ComponentFixture>();
                if (fixture)
                {
                    var dataObserver = gameobject.AddComponent<UnityObjectEventWrap>();
                    string extPath = MapItemGetPath(itemInfo.extRes);
                    var itemInfoComponent = FixFixtureLoader.FixAssignFixtureCache<MapItemInfoComponent>(fixture);
                    // The instancing data handle is released inside the callback once the bytes
                    // have been handed over, so it is not tracked in assetIdMap.
                    AOT.Singleton<AssetModule>.Ins.LoadAsync<TextAsset>(extPath, (seed, asset) =>
                    {
                        if (asset && itemInfoComponent.Fixture)
                        {
                            if (itemInfoComponent.Flag == MapItemInfoType.DynamicGpuInstance)
                            {
                                InstanceItemBehaviour behaviour = new InstanceItemBehaviour(itemInfoComponent, dataObserver);
                                behaviour.CreateJob(asset.bytes, this.camera, this);                                
                            }
                            else if (itemInfoComponent.Flag == MapItemInfoType.StaticGpuInstance)
                            {
                                GpuInstanceObject obj = new GpuInstanceObject(itemInfoComponent, dataObserver);
                                obj.CreateJob(asset.bytes);
                            }
                        }
                        AOT.Singleton<AssetModule>.Ins.Release(seed, false);
                    });
                }
            }
            else if (itemInfo.parentLayer != OriginLayer.Grass &&
                     itemInfo.parentLayer != OriginLayer.Water &&
                     itemInfo.parentLayer != OriginLayer.AdornEffect)
            {
                // Items with extra instancing data, and items on the grass, water and adorn-effect
                // layers, are not registered with StaticRenderManager.
                AOT.Singleton<StaticRenderManager>.Ins.AddObject(gameobject, itemInfo.rangeOfVisibility, itemInfo.gpuInstance);
            }

            // Both conditions are evaluated (non-short-circuit |). A load that finishes after its
            // cell closed or its item was culled is still instantiated, but starts hidden.
            if (itemInfo.culled | itemInfo.useCount == 0)
            {
                if (gameobject.activeSelf)
                {
                    GameObjectUtil.SetActive(gameobject, false);
                }
            }
        }
        /// <summary>
        /// Returns the world center of the cell at terrain height; the height is looked up with the
        /// grid coordinate, not the world position. Example: with xCellCount 10, num 23, cellSize
        /// 35 and origin (0, 0), the result is x 122.5 and z 87.5.
        /// </summary>
        public Vector3 GetCellPosition(MapCellInfo cell)
        {
            int xcount = cell.num % xCellCount;
            int zcount = cell.num / xCellCount;
            float height = MapTools.GetHeight(new Vector2(xcount, zcount));
            return new Vector3(((float)xcount + 0.5f) * cellSize + xMin, height, ((float)zcount + 0.5f) * cellSize + zMin);
        }
        /// <summary>
        /// Finds the item number of an instantiated map object by a linear scan of gameObjects,
        /// then returns every cell whose item list contains it. An object that is not a map
        /// instance yields an empty list.
        /// </summary>
        public List<MapCellInfo> GetInsideCellInfo(GameObject obj)
        {
            var index = -1;
            foreach (var kvp in this.gameObjects)
            {
                if (kvp.Value == obj)
                {
                    index = kvp.Key;
                    break;
                }
            }

            List<MapCellInfo> results = new List<MapCellInfo>();
            if (index > -1)
            {
                MapCellInfo[] cells = this.mapInfo.cells;
                for (int i = 0, count = cells.Length; i < count; i++)
                {
                    if (cells[i].itemsNum.Contains(index))
                    {
                        results.Add(cells[i]);
                    }
                }
            }

            return results;
        }
    }
}
