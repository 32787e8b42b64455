/*
 * Asset mapping hash strings to stored path entries, each with an object reference, use count,
 * priority, origin path and serialized path. GetItem builds a lookup dictionary from the
 * serialized array on first use, and GetPath and GetOriginPath read through it, giving null for an
 * unknown hash. ToList writes the dictionary's entries back into the array.
 */
using System.Collections.Generic;
using System.Linq;
using AOT;
using UnityEngine;

namespace HotUpdate
{
    public class MapLocalPathInfo : ScriptableObject
    {
        public const string CLIENT_PATH_PREFIX = "Assets/Game/AssetDatabase/";
        public static bool checkOne = true;

        public MapPathLocalItem[] pathLocalItems;

        public ulong version;

        /// <summary>
        /// Marked NonSerialized, so these settings are not stored in the asset and hold their
        /// initializer values on each new instance.
        /// </summary>
        [System.NonSerialized]
        public Vector2 textureSize = new Vector2(512f, 512f);

        [System.NonSerialized]
        public bool alphaTexture = true;

        [System.NonSerialized]
        public bool otherUv = true;

        [System.NonSerialized]
        public bool subMesh = true;

        private Dictionary<string, MapPathLocalItem> pathLocalDic;

        public void CheckResource()
        {

        }

        public MapPathLocalItem GetItem(string hash)
        {
            // Built only on the first call, so later edits to pathLocalItems are not picked up by
            // lookups.
            if (pathLocalDic == null)
            {
                if (pathLocalItems != null)
                {
                    pathLocalDic = new Dictionary<string, MapPathLocalItem>(pathLocalItems.Length);
                    foreach (var one in pathLocalItems)
                    {
                        // On a repeated hash the first entry is kept and each later one is logged
                        // as an error and left out.
                        if (!pathLocalDic.ContainsKey(one.hash))
                        {
                            pathLocalDic.Add(one.hash, one);
                        }
                        else
                        {
                            LogUtil.LogError($"地图存在相同的HashKey key：{one.hash}" + $" path：{one.GetPath()}");
                        }
                    }
                }
                else
                {
                    // A null array gives an empty dictionary, so every lookup returns null.
                    pathLocalDic = new Dictionary<string, MapPathLocalItem>(0);
                }
            }

            return pathLocalDic.TryGetValue(hash, out var path)
                ? path
                : null;
        }

        public string GetOriginPath(string hash)
        {
            var item = GetItem(hash);
            return item?.originPath;
        }

        public string GetPath(string hash)
        {
            var item = GetItem(hash);
            return item?.GetPath();
        }

        public string AddPath(Object obj)
        {
            return "";
        }

        /// <summary>
        /// Needs GetItem to have run first, since that is what creates pathLocalDic.
        /// </summary>
        public void ToList()
        {
            pathLocalItems = pathLocalDic.Values.ToArray();
        }
    }

    [System.Serializable]
    public class MapPathLocalItem
    {
        public string hash;
        public Object obj;
        public int useCount;
        public int priority;
        public string originPath;
        [SerializeField]
        private string path;

        public string GetPath()
        {
            return path;
        }
    }
}
