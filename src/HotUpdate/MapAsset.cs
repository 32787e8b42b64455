/*
 * Loads a map's data in steps and builds its scene objects: grid bytes, the base MapInfo, item
 * path settings, lightmap data, then layer objects, camera-attached objects and map items. Each
 * Load step fires its callback at once when the data is already cached; otherwise it starts an
 * async load through AssetModule and fires the callback from the completion handler, so callers
 * chain steps through the callbacks. All steps after LoadMapBaseData read MapInfo, so that step
 * must finish first, and Initialize must create the static loader pool before any item is loaded.
 * Load handles are kept in configSerIds and objectSerIds, and Release frees them, destroys every
 * created object and clears the callbacks and caches.
 */
using AOT;
using HotUpdate.Asset;
using HotUpdate.Play;
using System;
using System.Collections.Generic;
using UnityEngine;


namespace HotUpdate
{
    /// <summary>
    /// 地图资源数据类
    /// 纯数据类,不含MonoBehaviour
    /// 用于存储场景的地形、物件、光照等数据
    /// </summary>
    public class MapAsset
    {
        /// <summary>
        /// Serial ids of the path-setting and lightmap loads, freed by ReleaseConfigSerIds; the
        /// grid and base data handles are released inside their own handlers and never stored here.
        /// </summary>
        private HashSet<int> configSerIds = new HashSet<int>();
        /// <summary>
        /// Layer objects keyed by layer name, filled once by CreateLayerObjects and read by
        /// InitMapItem to find each item's parent.
        /// </summary>
        private Dictionary<string, GameObject> layerObjects = new Dictionary<string, GameObject>();

        /// <summary>
        /// 摄像机挂载物件
        /// </summary>
        private List<GameObject> cameraObjects = new List<GameObject>();

        /// <summary>
        /// Serial ids of loaded camera objects and instantiated map items; ReleaseObjectSerIds
        /// frees them only after Release has destroyed those objects.
        /// </summary>
        private List<int> objectSerIds = new List<int>();
        /// <summary>
        /// 格子网格数据
        /// </summary>
        private byte[] mapGridData;
        /// <summary>
        /// 场景中物件绝对路径设置
        /// </summary>
        private MapAbPathInfo mapAbPathInfo;
        /// <summary>
        /// 场景中物件相对路径设置
        /// </summary>
        private MapLocalPathInfo mapLocalPathInfo;
        /// <summary>
        /// 场景中物件加载计数
        /// </summary>
        private int mapItemLoadedCount;
        /// <summary>
        /// The layer object whose name equals MapInfo.mapName; ChangeShowStatus toggles it.
        /// </summary>
        private GameObject mapRoot;
        /// <summary>
        /// Kept so that a map root created later by CreateLayerObjects starts hidden when
        /// ChangeShowStatus(false) came first.
        /// </summary>
        private bool showStatus = true;

        /// <summary>
        /// Passed with cutoutVertexOffsetConfig to VertexOffsetShaderUtil.AddGameObject for each
        /// item InitMapItem sets up, so both must be set before items load.
        /// </summary>
        public bool enableCutoutVertexOffset;
        public float[] cutoutVertexOffsetConfig;

        #region Property
        /// <summary>
        /// 网格数据
        /// </summary>
        public byte[] MapGridData { get { return mapGridData; } }
        /// <summary>
        /// Forms the data paths, e.g. id "M1" gives "Scene/Data/M1_grids.bytes" and
        /// "Scene/Data/M1.bytes".
        /// </summary>
        public string MapAssetId { get; set; }
        public MapInfo MapInfo { get; set; }
        public MapLightmapData MapLightmapData { get; private set; }

        /// <summary>
        /// Instantiated items keyed by objNum, which is also the item's index in MapInfo.items.
        /// </summary>
        public Dictionary<int, GameObject> MapItems { get; private set; } = new Dictionary<int, GameObject>();
        /// <summary>
        /// Set true by LoadMapGridData and false at the end of CreateAllMapItem, which can happen
        /// while item loads are still pending.
        /// </summary>
        public bool MapDataIniting = true;

        #region Callback
        /// <summary>
        /// 地图格子数据加载完成回调
        /// </summary>
        public Action<byte[]> MapGridDataLoaded { get; set; }
        /// <summary>
        /// 地图基础数据加载完成回调
        /// </summary>
        public Action<MapInfo> MapBaseDataLoaded { get; set; }
        /// <summary>
        /// 地图物件路径设置加载完成回调
        /// </summary>
        public Action MapItemPathSettingLoaded { get; set; }
        /// <summary>
        /// 地图光照贴图
        /// </summary>
        public Action<MapLightmapData> MapLightmapDataLoaded { get; set; }
        /// <summary>
        /// 地图物件加载码开始回调
        /// </summary>
        public Action MapItemLoadExecute { get; set; }
        /// <summary>
        /// 地图物件加载码下移完成回调(只有这里完成，才认为地图物件加载完成通知外部边完成)
        /// </summary>
        public Action MapItemLoaded { get; set; }
        /// <summary>
        /// 实例化完成回调
        /// </summary>
        public Action<GameObject> MapItemInited { get; set; }

        #endregion
        #endregion
        /// <summary>
        /// 地图物件加载的池
        /// </summary>
        public static ObjectPool<MapItemLoadWrap> mapItemLoaderPool;

        /// <summary>
        /// Creates the shared pool only on the first call, so repeated calls do nothing;
        /// CreateMapItemLoader takes loaders from it without a null check.
        /// </summary>
        public static void Initialize()
        {
            if (mapItemLoaderPool == null)
            {
                mapItemLoaderPool = new ObjectPool<MapItemLoadWrap>(
                  () => new MapItemLoadWrap(), 0, 2048, loader => loader.Reset(), null, loader => loader.Reset());
            }
        }

        /// <summary>
        /// The status is stored even when no root exists yet, so CreateLayerObjects can apply it
        /// later.
        /// </summary>
        public void ChangeShowStatus(bool status)
        {
            this.showStatus = status;
            if (mapRoot != null)
            {
                GameObjectUtil.SetActive(mapRoot, status);
            }
        }

        /// <summary>
        /// Only touches items already in MapItems; items instantiated later are unaffected.
        /// </summary>
        public void HideMapItems()
        {
            foreach (GameObject go in MapItems.Values)
            {
                GameObjectUtil.SetActive(go, false);
            }
        }
        public void ShowMapItems()
        {
            foreach (GameObject go in MapItems.Values)
            {
                GameObjectUtil.SetActive(go, true);
            }
        }

        /// <summary>
        /// Maps an asset hash to a load path through the mapping that matches the current load
        /// mode. If that mode's mapping is not loaded, the hash itself is returned, e.g. bundle
        /// mode with no mapAbPathInfo returns "abc" for "abc". A loaded mapping that lacks the hash
        /// logs an error and returns its empty result.
        /// </summary>
        public string MapItemGetPath(string hash)
        {
            if (AssetModule.Ins.IsLoadFromBundle)
            {
                if (mapAbPathInfo != null)
                {
                    string path = mapAbPathInfo.GetPath(hash);
                    if (string.IsNullOrEmpty(path))
                    {
                        LogUtil.LogError($"在 {this.MapInfo.pathInfoAbSetting} 中找不到资源索引 {hash}");
                    }
                    return path;
                }
            }
            else
            {
                if (mapLocalPathInfo != null)
                {
                    string path = mapLocalPathInfo.GetPath(hash);
                    if (string.IsNullOrEmpty(path))
                    {
                        LogUtil.LogError($"在 {this.MapInfo.pathInfoLocalSetting} 中找不到资源索引 {hash}，源路径：{mapLocalPathInfo.GetOriginPath(hash)}");
                    }
                    return path;
                }
            }
            return hash;
        }
        #region Step
        /// <summary>
        /// <para>加载地图网格数据</para>
        /// <para>加载地图配置数据</para>
        /// <para>设置地图物件路径配置</para>
        /// <para>加载光照贴图数据</para>
        /// <para>创建地图层对象</para>
        /// <para>地图物件实例化</para>
        /// </summary>
        public void LoadMapGridData()
        {
            this.MapDataIniting = true;
            if (mapGridData != null)
            {
                MapGridDataLoaded?.Invoke(mapGridData);
            }
            else
            {
                // The handler caches the bytes, so a later call fires MapGridDataLoaded at once
                // without loading again.
                AssetModule.Ins.LoadAsync<TextAsset>($"Scene/Data/{MapAssetId}_grids.bytes", OnLoadMapGridData);
            }
        }

        private void OnLoadMapGridData(int serId, TextAsset asset)
        {
            if (asset != null)
            {
                mapGridData = asset.bytes;
                // The handle is released as soon as the bytes are read, so it is not tracked for
                // Release.
                AssetModule.Ins.Release(serId, true);
                MapGridDataLoaded?.Invoke(mapGridData);
            }
            else
            {
                // On a null asset the callback never fires, so a chain driven by it stops here.
                LogUtil.LogError("加载地图格子数据异常，资源为空：" + MapAssetId);
            }
        }
        public void LoadMapBaseData()
        {
            if (this.MapInfo != null)
            {
                MapBaseDataLoaded?.Invoke(this.MapInfo);
            }
            else
            {
                AssetModule.Ins.LoadAsync<TextAsset>($"Scene/Data/{MapAssetId}.bytes", OnLoadMapBaseData);
            }
        }

        private void OnLoadMapBaseData(int serId, TextAsset asset)
        {
            if (asset != null)
            {
                // MapInfo is assigned before the version check, so it stays set even when that
                // check fails and returns.
                MapInfo = new MapInfo();
                MapInfo.Read(new ByteBuf(asset.bytes, 0, -1), 0);
                AssetModule.Ins.Release(serId, true);

                // A version of 0 means the data has no export version; the callback is not fired
                // and loading stops.
                if (MapInfo.version == 0)
                {
                    LogUtil.LogError($"读取地图基础数据错误, 没有版本号请重新导出：{MapAssetId}");
                    return;
                }
                // Resets per-cell isOpen and per-item useCount on a fresh load; the cached path in
                // LoadMapBaseData does not reset them.
                foreach (var cell in MapInfo.cells)
                {
                    cell.isOpen = false;
                }
                foreach (var item in MapInfo.items)
                {
                    item.useCount = 0;
                }
                MapBaseDataLoaded?.Invoke(MapInfo);
            }
            else
            {
                LogUtil.LogError("加载地图基础数据异常，资源为空：" + MapAssetId);
            }
        }
        /// <summary>
        /// Needs MapInfo loaded. It loads the mapping for the current mode only when that mapping
        /// is missing and its setting path is non-empty; otherwise the callback fires at once, and
        /// with an empty path MapItemGetPath then returns hashes unchanged.
        /// </summary>
        public void LoadMapItemPathSetting()
        {
            if (AssetModule.Ins.IsLoadFromBundle)
            {
                if (mapAbPathInfo == null && !string.IsNullOrEmpty(MapInfo.pathInfoAbSetting))
                {
                    // The overload of OnLoadMapItemPathSetting is picked by the delegate's asset
                    // type, MapAbPathInfo here and MapLocalPathInfo below.
                    var serId = AssetModule.Ins.LoadAsync<MapAbPathInfo>(MapInfo.pathInfoAbSetting, OnLoadMapItemPathSetting);
                    configSerIds.Add(serId);
                    return;
                }
            }
            else
            {
                if (mapLocalPathInfo == null && !string.IsNullOrEmpty(MapInfo.pathInfoLocalSetting))
                {
                    var serId = AssetModule.Ins.LoadAsync<MapLocalPathInfo>(MapInfo.pathInfoLocalSetting, OnLoadMapItemPathSetting);
                    configSerIds.Add(serId);
                    return;
                }
            }
            MapItemPathSettingLoaded?.Invoke();
        }


        private void OnLoadMapItemPathSetting(int serId, MapAbPathInfo asset)
        {
            if (asset != null)
            {
                mapAbPathInfo = asset;
                MapItemPathSettingLoaded?.Invoke();
            }
            else
            {
                LogUtil.LogError("加载AB地图物件资源路径设置异常，资源为空：" + MapInfo.pathInfoAbSetting);
            }
        }
        private void OnLoadMapItemPathSetting(int serId, MapLocalPathInfo asset)
        {
            if (asset != null)
            {
                // A mapping version of 0 skips the check; an older non-zero version is only
                // logged, and the mapping is still used.
                if (asset.version > 0 && asset.version < this.MapInfo.version)
                {
                    LogUtil.LogError("请检查：" + this.MapInfo.pathInfoLocalSetting + "是否没有提交最新的，当前导出时间无法匹配");
                }
                mapLocalPathInfo = asset;
                MapItemPathSettingLoaded?.Invoke();
            }
            else
            {
                LogUtil.LogError("加载地图本地物件资源路径设置异常，资源为空：" + MapInfo.pathInfoLocalSetting);
            }
        }

        /// <summary>
        /// 加载光照贴图数据，如果没有数据，光照数据可能导致材质渲染不正常
        /// </summary>
        public void LoadLightMapData()
        {
            if (!string.IsNullOrEmpty(MapInfo.lightmapDataInfo))
            {
                // The explicit bool conversion decides whether a lightmap instance is already
                // held; if so it is reused without loading.
                if ((bool)MapLightmapData)
                {
                    MapLightmapDataLoaded?.Invoke(MapLightmapData);
                }
                else
                {
                    var serId = AssetModule.Ins.LoadAsync<MapLightmapData>(MapInfo.lightmapDataInfo, OnLoadLightMapData);
                    configSerIds.Add(serId);
                }
            }
            else
            {
                // Unlike the other steps, missing lightmap info still fires the callback, with
                // whatever MapLightmapData holds (null after Release), so the chain goes on.
                LogUtil.LogError($"{MapAssetId} 未找到灯光烘焙信息，需要重新导出地图");
                MapLightmapDataLoaded?.Invoke(MapLightmapData);
            }
        }

        private void OnLoadLightMapData(int serId, MapLightmapData asset)
        {
            if (asset != null)
            {
                MapLightmapData = asset;
                // Warns when the bake is newer than the export, e.g. MapInfo.version 100 and
                // asset.version 120 logs an error, but the data is still used.
                if (MapInfo.version < asset.version)
                {
                    LogUtil.LogError($"{MapInfo.mapName}的烘焙时间={asset.version}，导出时间={MapInfo.version}，场景烘培之后没有重新导出，资源路径={MapInfo.lightmapDataInfo}");
                }
                MapLightmapDataLoaded?.Invoke(asset);
            }
            else
            {
                LogUtil.LogError($"加载加载光照贴图数据成功，但是资源为空");
            }
        }

        /// <summary>
        /// 创建地图层级对象
        /// </summary>
        public void CreateLayerObjects()
        {
            // Runs only once between Releases, and does nothing when there are no layers.
            if (MapInfo.layers == null || MapInfo.layers.Length == 0)
            {
                return;
            }
            if (layerObjects.Count > 0)
            {
                return;
            }
            int length = MapInfo.layers.Length;

            GameObject go;
            MapLayerInfo layerInfo;
            // First pass creates every layer object, so the parenting pass below works whatever
            // order parents and children have in the array. A duplicate layer name keeps the first
            // entry.
            for (int i = 0; i < length; i++)
            {
                layerInfo = MapInfo.layers[i];
                if (!layerObjects.ContainsKey(layerInfo.layerName))
                {
                    go = new GameObject(layerInfo.layerName);
                    // World transforms are set before parenting; SetParent keeps the world pose by
                    // default, so these values hold after the second pass.
                    go.transform.position = layerInfo.pos.ToVector3();
                    go.transform.eulerAngles = layerInfo.rot.ToVector3();
                    go.transform.localScale = layerInfo.scale.ToVector3();
                    //  层级名称和地图名称一样表示地图根,挂载到SceneRoot下
                    if (layerInfo.layerName == MapInfo.mapName)
                    {
                        go.transform.SetParent(Container.SceneRoot);
                        mapRoot = go;
                        if (!showStatus)
                        {
                            GameObjectUtil.SetActive(go, false);
                        }
                    }
                    layerObjects.Add(layerInfo.layerName, go);
                }
            }

            for (int i = 0; i < length; i++)
            {
                layerInfo = MapInfo.layers[i];
                // A layer whose parent name is empty or not among the created layers keeps its
                // current parent, e.g. the map root under SceneRoot.
                string parentName = LayerUtils.GetNameByOriginLayer(layerInfo.parentLayer, MapInfo.mapName);
                if (!string.IsNullOrEmpty(parentName) && layerObjects.ContainsKey(layerInfo.layerName) && layerObjects.ContainsKey(parentName))
                {
                    go = layerObjects[layerInfo.layerName];
                    GameObject parent = layerObjects[parentName];
                    if (go != null)
                    {
                        go.transform.SetParent(parent != null ? parent.transform : null);
                    }
                }
            }
        }


        /// <summary>
        /// 创建摄像机下的物件
        /// </summary>
        public void CreateCameraObjects(Camera camera)
        {
            // Runs only when there are camera objects and none have been created yet. Each prefab
            // is instantiated under the camera's parent with local transforms taken from its
            // MapObjectInfo.
            if (MapInfo.cameraObjects == null || MapInfo.cameraObjects.Length == 0) return;
            if (cameraObjects.Count > 0) return;
            var tempLength = MapInfo.cameraObjects.Length;
            for (int i = 0; i < tempLength; i++)
            {
                MapObjectInfo info = MapInfo.cameraObjects[i];
                // info is declared inside the loop, so each callback keeps its own entry.
                var serId = AssetModule.Ins.LoadAsync<GameObject>(MapItemGetPath(info.prefab), (_, asset) =>
                {
                    if (asset != null)
                    {
                        GameObject go = GameObject.Instantiate(asset, camera.transform.parent);
                        go.transform.localPosition = info.pos.ToVector3();
                        go.transform.localEulerAngles = info.rot.ToVector3();
                        go.transform.localScale = info.scale.ToVector3();
                        cameraObjects.Add(go);
                    }
                    else
                    {
                        LogUtil.LogError($"加载地图挂载在主摄像机下的游戏对象资源成功，但是资源为空");
                    }
                });
                // A serial id of -1 is not stored, so Release never passes it to AssetModule.
                if (serId != -1) objectSerIds.Add(serId);
            }
        }

        #region Instance
        /// <summary>
        /// 创建地图物件
        /// </summary>
        public void CreateAllMapItem()
        {
            // When every item was already counted, the callbacks are replayed and MapItemInited
            // fires for each existing item. With zero items, 0 >= 0 takes this branch, so
            // MapItemLoaded fires at once.
            if (mapItemLoadedCount >= MapInfo.items.Length)
            {
                MapItemLoadExecute?.Invoke();
                MapItemLoaded?.Invoke();

                if (MapItemInited != null)
                {
                    foreach (var item in MapItems)
                    {
                        MapItemInited?.Invoke(item.Value);
                    }
                }
            }
            else
            {
                // Otherwise the count restarts and one load is requested per item; MapItemLoaded
                // fires later from OnLoadMapItem.
                MapItems.Clear();
                mapItemLoadedCount = 0;
                int tempLength = MapInfo.items.Length;
                for (int i = 0; i < tempLength; i++)
                {
                    CreateMapItemLoader(MapInfo.items[i]);
                }
                // Fires after all loads are requested, before any of them may have completed.
                MapItemLoadExecute?.Invoke();
            }

            this.MapDataIniting = false;
        }

        /// <summary>
        /// Items already in MapItems get no loader, so they are not counted again.
        /// </summary>
        private void CreateMapItemLoader(MapItemInfo info)
        {
            if (this.MapItems.ContainsKey(info.objNum))
            {
                return;
            }

            MapItemLoadWrap loader = mapItemLoaderPool.Take();
            loader.objectNum = info.objNum;
            loader.assetId = AssetModule.Ins.LoadAsync<GameObject>(MapItemGetPath(info.prefabName), (int serId, GameObject asset) =>
            {
                loader.AssetLoadComplete(serId, asset);
                OnLoadMapItem(loader);
            });
        }

        /// <summary>
        /// Cell-driven load of a single item. An existing item is only reactivated, and a loader
        /// already held by the cell or an objNum beyond the items array is ignored. The loader's
        /// callback only stores the asset; it is neither instantiated nor returned to the pool here
        /// but handed to the cell through Addwrap.
        /// </summary>
        public void CreateMapItemLoader(MapCellInfo cellInfo, int objNum)
        {
            if (this.MapItems.ContainsKey(objNum))
            {
                GameObjectUtil.SetActive(this.MapItems[objNum], true);
                return;
            }
            if (cellInfo.ContainsWrap(objNum)) return;
            MapItemInfo[] items = this.MapInfo.items;
            if (items.Length <= objNum || items[objNum] == null) return;
            MapItemLoadWrap loader = mapItemLoaderPool.Take();
            loader.objectNum = objNum;
            loader.assetId = AssetModule.Ins.LoadAsync<GameObject>(MapItemGetPath(items[objNum].prefabName), loader.AssetLoadComplete);
            cellInfo.Addwrap(loader);
        }

        /// <summary>
        /// A null MapInfo means Release ran during the load; the loader goes back to the pool
        /// without counting or instantiating.
        /// </summary>
        private void OnLoadMapItem(MapItemLoadWrap loader)
        {
            if (MapInfo == null)
            {
                mapItemLoaderPool.Restore(loader);
                return;
            }
            // Every returned load is counted, failed ones included, so the count still reaches the
            // item total when some assets are null.
            mapItemLoadedCount++;
            InstanceMapItem(loader);
            mapItemLoaderPool.Restore(loader);
            // The last load to return fires MapItemLoaded.
            if (mapItemLoadedCount >= MapInfo.items.Length)
            {
                MapItemLoaded?.Invoke();
            }
        }

        /// <summary>
        /// Skips a null asset, a released map or an objNum already instantiated; in those cases the
        /// handle is not moved to objectSerIds.
        /// </summary>
        public void InstanceMapItem(MapItemLoadWrap loader)
        {
            if (loader.asset == null || MapInfo == null) return;
            if (MapItems.ContainsKey(loader.objectNum))
            {
                return;
            }
            GameObject go = GameObject.Instantiate(loader.asset);
            MapItems.Add(loader.objectNum, go);
            objectSerIds.Add(loader.assetId);
            // The handle now belongs to objectSerIds, and -1 leaves the loader without it before
            // it goes back to the pool.
            loader.assetId = -1;
            MapItemInfo info = MapInfo.items[loader.objectNum];
            InitMapItem(go, info);
        }

        /// <summary>
        /// 初始化响应的位置和 父对象
        /// </summary>
        private void InitMapItem(GameObject go, MapItemInfo info)
        {
            go.transform.position = info.pos.ToVector3();
            go.transform.eulerAngles = info.rot.ToVector3();
            go.transform.localScale = info.scale.ToVector3();

            // Only parentLayer values above MapRoot change the Unity layer, and then on every child
            // transform, since the layer does not pass to children.
            if (info.parentLayer > OriginLayer.MapRoot)
            {
                // A result of -1 means there is no Unity layer for this origin layer, so the
                // layers stay unchanged.
                int layerValue = LayerUtils.GetLayerByOriginLayer(info.parentLayer);
                if (layerValue != -1)
                {
                    Transform[] transforms = go.GetComponentsInChildren<Transform>();
                    for (int i = 0, length = transforms.Length; i < length; i++)
                    {
                        transforms[i].gameObject.layer = layerValue;
                    }
                }
            }

            // If CreateLayerObjects has not run or no layer has this name, the item stays without
            // a parent.
            string layerName = LayerUtils.GetNameByOriginLayer(info.parentLayer, MapInfo.mapName);
            if (layerObjects.TryGetValue(layerName, out var parent))
            {
                go.transform.SetParent(parent.transform);
            }

            VertexOffsetShaderUtil.AddGameObject(go, cutoutVertexOffsetConfig, enableCutoutVertexOffset);

            // During a map montage new items start hidden.
            if (SceneModule.Ins.IsMapMontage)
            {
                GameObjectUtil.SetActive(go, false);
            }
            MapItemInited?.Invoke(go);
        }

        #endregion
        #endregion

        /// <summary>
        /// Callbacks are cleared first, so loads that finish later call nothing out. A null MapInfo
        /// makes pending item loads return their loaders unused. Config handles are freed before
        /// objects are destroyed; object handles only after. immed is passed on to each
        /// AssetModule.Release.
        /// </summary>
        public void Release(bool immed = true)
        {
            this.MapInfo = null;
            this.MapAssetId = string.Empty;

            this.MapGridDataLoaded = null;
            this.MapBaseDataLoaded = null;
            MapItemPathSettingLoaded = null;
            MapLightmapDataLoaded = null;
            MapItemLoadExecute = null;
            MapItemLoaded = null;
            MapItemInited = null;

            // Clearing the caches makes the next Load calls load again from AssetModule.
            mapGridData = null;
            mapAbPathInfo = null;
            mapLocalPathInfo = null;
            MapLightmapData = null;

            ReleaseConfigSerIds(immed);
            mapItemLoadedCount = 0;
            mapRoot = null;
            DestoryMapItems();
            DestoryCameraOjbects();
            DestoryLayerObjects();
            ReleaseObjectSerIds(immed);
        }

        private void ReleaseConfigSerIds(bool immed)
        {
            if (configSerIds.Count > 0)
            {
                foreach (var id in configSerIds)
                {
                    AssetModule.Ins.Release(id, immed);
                }
                configSerIds.Clear();
            }
        }

        private void ReleaseObjectSerIds(bool immed)
        {
            if (objectSerIds.Count > 0)
            {
                // objectSerIds is a list, so an id stored twice is released twice.
                foreach (var id in objectSerIds)
                {
                    AssetModule.Ins.Release(id, immed);
                }
                objectSerIds.Clear();
            }
        }

        private void DestoryMapItems()
        {
            if (MapItems.Count > 0)
            {
                foreach (var go in MapItems.Values)
                {
                    // DestroyImmediate removes the objects right away rather than at the end of
                    // the frame.
                    GameObject.DestroyImmediate(go);
                }
                MapItems.Clear();
            }
        }
        private void DestoryCameraOjbects()
        {
            if (cameraObjects.Count > 0)
            {
                foreach (var go in cameraObjects)
                {
                    GameObject.DestroyImmediate(go);
                }
                cameraObjects.Clear();
            }
        }

        /// <summary>
        /// 卸载地图层级对象
        /// </summary>
        private void DestoryLayerObjects()
        {
            // The layer whose name contains "Map_" is kept aside and destroyed after the others.
            // Destroying it first would also destroy its child layers, and the later calls would
            // then get destroyed objects.
            if (layerObjects.Count > 0)
            {
                GameObject root = null;
                foreach (var kv in layerObjects)
                {
                    if (kv.Key.Contains("Map_"))
                    {
                        root = kv.Value;
                    }
                    else
                    {
                        GameObject.DestroyImmediate(kv.Value);
                    }
                }
                if (root != null)
                {
                    GameObject.DestroyImmediate(root);
                }
                layerObjects.Clear();
            }
        }

        /// <summary>
        /// Destroys one instantiated item and removes it from MapItems; its load handle stays in
        /// objectSerIds until Release, and the loaded count is unchanged.
        /// </summary>
        public void DoDestoryGameObject(int num, bool immedClear)
        {
            if (MapItems.TryGetValue(num, out var go))
            {
                GameObject.DestroyImmediate(go);
                MapItems.Remove(num);
            }
        }

    }
}
