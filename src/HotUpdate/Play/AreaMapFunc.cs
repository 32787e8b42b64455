/*
 * Converts between world positions and minimap UI positions using a per-map offset, scale and
 * picture size read from a key-value text asset. The values live in static fields and are reloaded
 * only when the scene's map id differs from the cached mapId. MapReload is false while that load
 * is pending and true once it returns.
 */
using HotUpdate.Asset;
using UnityEngine;
using AOT;

namespace HotUpdate.Play {
    public static class AreaMapFunc {
        public static Vector2 ArtStandOffset;
        public static Vector2 scale;
        public static float uiw { get; private set; }
        public static float uih { get; private set; }
        public static int mapId { get; private set; }
        
        public static bool MapReload { get; private set; }

        public static void LoadOffestParam(System.Action callback) {
            if (mapId != Singleton<SceneModule>.Ins.MapId) {
                MapReload = false;
                mapId = Singleton<SceneModule>.Ins.MapId;
                var mapdb = Singleton<SceneModule>.Ins.MapDB;
                Singleton<AssetModule>.Ins.LoadAsync<TextAsset>("Db/areamapset.txt", (ser, t) => {
                    MapReload = true;
                    if (t != null) {
                        var text = System.Text.Encoding.UTF8.GetString(t.bytes);
                        KVDB kvDB = new KVDB();
                        kvDB.Deserializer(text);

                        string baseMap = mapdb.BaseMap;

                        // Keys are the map's BaseMap name plus a suffix; when the x key is absent,
                        // the previous map's values stay in place.
                        if (kvDB.IsContain(mapdb.BaseMap + "x")) {
                            var x = kvDB.GetFloat(baseMap + "x");
                            var y = kvDB.GetFloat(baseMap + "y");
                            var sx = kvDB.GetFloat(baseMap + "x1");
                            var sy = kvDB.GetFloat(baseMap + "y1");
                            var w = kvDB.GetFloat(baseMap + "pw");
                            var h = kvDB.GetFloat(baseMap + "ph");
                            // A -1 in any of the four edge values logs and returns, which skips
                            // both the asset release and the callback below.
                            if (x == -1 || y == -1 || sx == -1 || sy == -1)
                            {
                                AOT.LogUtil.LogError(baseMap + "小地图截取时的边界出问题，重新截取");
                                return;
                            }
                            SetAreaMapOffset(new Vector2(x, y), new Vector2(sx, sy), new Vector2(w, h));
                        }
                    }
                    Singleton<AssetModule>.Ins.Release(ser);
                    callback?.Invoke();
                });
            } else {
                callback?.Invoke();
            }
        }

        static void SetAreaMapOffset(Vector2 offset, Vector2 scale11, Vector2 picSize) {
            ArtStandOffset = offset;
            scale = scale11;
            uiw = picSize.x;
            uih = picSize.y;
        }

        public static Vector2 fromWorldPosToUIPos(Vector2 worldpos) {
            var pos = MapTools.PositionToRadar(worldpos);
            // Example: offset (0.1, 0.2), radar (0.4, 0.4), scale (2, 2) and picture size (1000,
            // 800) give (0.3, 0.4), then (300, 320).
            pos = ArtStandOffset + pos / scale;
            return new Vector2(pos.x * uiw, pos.y * uih);
        }

        public static Vector2 fromUIPosToWorldPos(Vector2 uipos) {
            // This reverses fromWorldPosToUIPos: (300, 320) becomes (0.3, 0.4), subtracting the
            // offset leaves (0.2, 0.2), and dividing by 1/scale gives radar (0.4, 0.4).
            return MapTools.RadarToPosition((new Vector2(uipos.x / uiw, uipos.y / uih) - ArtStandOffset) / (Vector2.one / scale));
        }
    }

}
