/*
 * Converts between client scene positions, server coordinates and normalized radar positions for
 * the current map, and ray-marches camera rays onto the ground. SetMapInfo(MapInfo) sets the world
 * origin, range and end that most conversions share, while Initialize loads a map-size table
 * asynchronously so coordinates from other maps, looked up by id and then name, can use their own
 * origin. Server coordinates are client units multiplied by C2S_METERING (50). Height lookups
 * return a fixed 0.01, so every 3D result lies on a flat plane.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Asset;
using LitJson;
using UnityEngine;

namespace HotUpdate
{
    /// <summary>
    /// 地图工具箱  地图只与静态数据交互，但不依赖MapManager 避免相互依赖成环
    /// </summary>
    public static class MapTools
    {
        public static Vector2 WorldStartPosition => worldStartPos;

        /// <summary>
        /// Until SetMapInfo receives a MapInfo, the world spans from (0, 0) to (1, 1).
        /// </summary>
        private static Vector2 worldStartPos = Vector2.zero;
        private static Vector2 worldEndPos = Vector2.one;
        private static Vector2 worldRange = Vector2.one;

        /// <summary>
        /// Filled by the Initialize callback and keyed by map name; before it runs, cross-map
        /// lookups fall back to the float.MinValue result.
        /// </summary>
        private static readonly Dictionary<string, MapSizeInfo> sizeInfos = new Dictionary<string, MapSizeInfo>();

        /// <summary>
        /// Server units per client unit; GetClickPosition also uses it as the farthest distance, in
        /// client units, that the ray march walks.
        /// </summary>
        private const float C2S_METERING = 50f;

        private static Dictionary<int, string> mapList = new Dictionary<int, string>();

        private static int mapId;
        private static string mapAssetId;

        private static Texture2D heightMap;
        private static int heightMapSer;
        private static MapInfo mapInfo;

        public static void Initialize(Dictionary<int, string> mapList)
        {
            MapTools.mapList = mapList;
            Singleton<AssetModule>.Ins.LoadAsync<TextAsset>("Scene/Data/MapSizeInfo.json", (path, asset) =>
            {
                if (asset != null)
                {
                    var data = JsonMapper.ToObject<MapSizeSummary>(asset.text);
                    if (data.mapNameList != null)
                    {
                        // Names and sizes are paired by index, so mapSizeList must be at least as
                        // long as mapNameList; a repeated name makes Dictionary.Add throw.
                        for (int i = 0; i < data.mapNameList.Count; i++)
                        {
                            sizeInfos.Add(data.mapNameList[i], data.mapSizeList[i]);
                        }
                    }
                }
                else
                {
                    LogUtil.LogError("加载地图尺寸数据文件失败");
                }
                // The JSON asset is released after parsing, whether or not it loaded.
                Singleton<AssetModule>.Ins.Release(path,true);
            });
        }

        /// <summary>
        /// 设置地图信息
        /// </summary>
        /// <param name="mapid"></param>
        /// <param name="mapAssetID"></param>
        public static void SetMapInfo(int mapid, string mapAssetID)
        {
            mapId = mapid;
        }

        public static void SetMapInfo(MapInfo info)
        {
            mapInfo = info;
            if (info != null)
            {
                worldStartPos = info.originPosServer.ToVector2();
                // The range is the cell count per axis in client units, so origin (10, 20) with
                // 100 by 80 cells gives an end of (110, 100); a null info leaves the old bounds in
                // place.
                worldRange = new Vector2(info.xCellCountServer * 1f, info.zCellCountServer * 1f);
                worldEndPos = worldStartPos + worldRange;
            }
        }

        public static void ClearMapInfo()
        {
            // World origin, range and end are not reset here, so conversions keep the last map's
            // bounds until a new MapInfo is set.
            mapInfo = null;
            mapId = 0;
            mapAssetId = string.Empty;
            heightMap = null;
            if (heightMapSer > 0)
            {
                Singleton<AssetModule>.Ins.Release(heightMapSer,false);
            }
        }

        #region Calculate calculate

        /// <summary>
        /// 获得地图的中心点
        /// </summary>
        public static Vector2 GetMapCenterPoint()
        {
            // With origin (10, 20) and range (100, 80) the center is (60, 60).
            return worldStartPos + worldRange * 0.5f;
        }

        /// <summary>
        /// 获取一条射线与碰撞体的相交点  3D
        /// </summary>
        /// <param name="ray"></param>
        /// <returns></returns>
        public static Vector3 GetClickPosition(Ray ray)
        {
            // Walks along the ray in steps of 1 until a sample lies below the terrain height or 50
            // units are covered. On a hit it records the ground point, steps back and halves the
            // step, stopping at the first hit made with a step of 0.25; the loop also ends once it
            // reaches the best hit distance again. With no hit, the point 80 units along the ray,
            // set to ground height, is returned.
            var offsetDir = ray.direction;
            var cameraPos = ray.origin;
            var perOffset = 1f;
            float totalOffset = 0;
            var isClick = false;
            var bestOffset = 10000f;
            var endPos = cameraPos;
            while ((totalOffset < C2S_METERING) && (totalOffset < bestOffset))
            {
                totalOffset += perOffset;
                //为当前计算的点的坐标
                var currPos = cameraPos + offsetDir.normalized * totalOffset;
                var mapHeight = GetHeight(new Vector2(currPos.x, currPos.z));
                // For a ray from height 10 pointing straight down, the first hit is at distance
                // 10; refinement samples at 9.5 and 9.75 miss, and the hit at 10 is confirmed with
                // step 0.25, returning that point at height 0.01.
                if (currPos.y < mapHeight)
                {
                    isClick = true;
                    bestOffset = totalOffset;
                    endPos = new Vector3(currPos.x,mapHeight, currPos.z);
                    if (perOffset < 0.48f)
                    {
                        break;
                    }

                    totalOffset -= perOffset;
                    perOffset = perOffset / 2;
                }
            }

            if (isClick)
            {
                return endPos;
            }
            else
            {
                var oPos = cameraPos + offsetDir.normalized * 80f;
                return new Vector3(oPos.x,GetHeight(new Vector2(oPos.x,oPos.z)), oPos.z);
            }
        }

        #endregion

        #region Position calculate

        public static Rect GetMapEdige()
        {
            return new Rect()
            {
                min = worldStartPos,
                max = worldEndPos,
            };
        }

        /// <summary>
        /// 将相对于地图起点坐标系的坐标  转换为 雷达坐标系  
        /// </summary>
        /// <param name="position"></param>
        /// <returns>0-1之间的浮点数</returns>
        public static Vector2 PositionToRadar(Vector2 position)
        {
            // Points up to oft (1 unit) outside the map pass through unclamped, so the result can
            // lie slightly outside 0 to 1, while farther points snap to the edge. With origin (0,
            // 0) and range (100, 100), x = -0.5 gives -0.005 and x = -3 gives 0.
            var posX = position.x;
            var posY = position.y;
            var oft = 1;
            //处理超出地图边界的逻辑
            if (position.x < worldStartPos.x - oft)
            {
                posX = worldStartPos.x;
            }
            else if (position.x > worldEndPos.x + oft)
            {
                posX = worldEndPos.x;
            }

            if (position.y < worldStartPos.y - oft)
            {
                posY = worldStartPos.y;
            }
            else if (position.y > worldEndPos.y + oft)
            {
                posY = worldEndPos.y;
            }

            var of = new Vector2(posX, posY) - worldStartPos;
            var standPos = new Vector2(of.x / worldRange.x, of.y / worldRange.y);
            return standPos;
        }

        /// <summary>
        /// 将雷达坐标转对应的场景坐标
        /// </summary>
        /// <param name="standPos"></param>
        /// <returns></returns>
        public static Vector2 RadarToPosition(Vector2 standPos)
        {
            // Inverse of the normalization in PositionToRadar, so (0.5, 0.5) maps to the map
            // center.
            var offset = new Vector2(standPos.x * worldRange.x, standPos.y * worldRange.y);
            var position = worldStartPos + offset;
            return position;
        }

        /// <summary>
        /// 服务器坐标转场景坐标
        /// </summary>
        /// <param name="coord"></param>
        /// <param name="mapid"></param>
        /// <returns></returns>
        public static Vector2 CoordToPosition(Point coord, int mapid)
        {
            // A non-positive id or the current map's id uses the current origin; other maps need
            // an entry in both mapList and sizeInfos, otherwise (float.MinValue, float.MinValue)
            // comes back as a not-found marker.
            if (mapid <= 0 || mapid == mapId)
            {
                return CoordToPosition(coord);
            }
            else
            {
                if (!mapList.TryGetValue(mapid, out var mapName))
                {
                    return new Vector2(float.MinValue, float.MinValue);
                }

                if (!sizeInfos.TryGetValue(mapName, out var mapSizeInfo))
                {
                    return new Vector2(float.MinValue, float.MinValue);
                }

                return GetPositionByCoord(coord, mapSizeInfo.originPosServer.ToVector2());
            }
        }

        /// <summary>
        /// 服务器坐标转场景坐标
        /// </summary>
        /// <param name="coord"></param>
        /// <returns></returns>
        public static Vector2 CoordToPosition(this Point coord)
        {
            return GetPositionByCoord(coord, worldStartPos);
        }

        public static Vector2 CoordToPosition(float x, float y)
        {
            return GetPositionByCoord(x, y, worldStartPos);
        }

        /// <summary>
        /// 3d版 服务器坐标转场景坐标
        /// </summary>
        /// <param name="coord"></param>
        /// <returns></returns>
        public static Vector3 CoordToPosition3D(this Point coord)
        {
            var pos = CoordToPosition(coord);
            return new Vector3(pos.x, GetHeight(pos), pos.y);
        }

        /// <summary>
        /// 场景坐标转服务器坐标
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public static Point PositionToCoord(Vector2 position)
        {
            if (mapInfo != null)
            {
                return GetCoordByPosition(position, worldStartPos, mapInfo.xCellCountServer, mapInfo.zCellCountServer);                
            }

            // Without a MapInfo there are no cell counts to clamp against, so (0, 0) is returned.
            return new Point(0, 0);
        }

        /// <summary>
        /// 场景坐标转服务器坐标
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public static Point PositionToCoord(Vector3 position)
        {
            return PositionToCoord(new Vector2(position.x, position.z));
        }

        public static Vector3 ToPosition3D(Vector2 position)
        {
            return new Vector3(position.x, GetHeight(position), position.y);
        }

        public static Vector3 ToPosition3D(float x, float z)
        {
            return new Vector3(x, GetHeight(x,z), z);
        }

        public static float GetHeight(Vector2 position)
        {
            return 0.01f;
        }

        public static float GetHeight(float x, float z)
        {
            return 0.01f;
        }

        public static Point GetCoordByPosition(Vector2 pos, Vector2 oriPos, int xCellNum, int zCellNum)
        {
            // Client offsets are scaled by 50 and rounded, then clamped to 0 through cell count
            // times 50 minus 1. With origin (10, 20) and 100 cells on x, position (15, 22) gives
            // (250, 100), and x = 200 clamps to 4999.
            var x = Mathf.RoundToInt((pos.x - oriPos.x) * C2S_METERING);
            var y = Mathf.RoundToInt((pos.y - oriPos.y) * C2S_METERING);

            xCellNum = Mathf.RoundToInt(xCellNum * C2S_METERING);
            zCellNum = Mathf.RoundToInt(zCellNum * C2S_METERING);

            if (x < 0)
            {
                x = 0;
            }
            else if (x >= xCellNum)
            {
                x = xCellNum - 1;
            }

            if (y < 0)
            {
                y = 0;
            }
            else if (y >= zCellNum)
            {
                y = zCellNum - 1;
            }

            return new Point(x, y);
        }

        public static Vector2 GetPositionByCoord(Point coord, Vector2 oriPos)
        {
            // Divides by 50 and adds the origin, so coord (250, 100) with origin (10, 20) gives
            // (15, 22), the inverse of GetCoordByPosition before clamping.
            return new Vector2(oriPos.x + coord.x / C2S_METERING, oriPos.y + coord.y / C2S_METERING);
        }

        public static Vector2 GetPositionByCoord(float x, float y, Vector2 oriPos)
        {
            return new Vector2(oriPos.x + x / C2S_METERING, oriPos.y + y / C2S_METERING);
        }

        public static float GetClientDistance(float serverDistance)
        {
            // For example, a server distance of 100 is 2 client units.
            return serverDistance / C2S_METERING;
        }

        #endregion
    }
}
