/*
 * Looks up a MapPathAbItem by hash. Items are stored as a serialized array on a ScriptableObject,
 * and the first GetItem call builds a dictionary from that array. Later lookups reuse that
 * dictionary.
 */
using System.Collections.Generic;
using AOT;
using UnityEngine;

namespace HotUpdate
{
    public class MapAbPathInfo : ScriptableObject
    {
        private Dictionary<string, MapPathAbItem> pathLocalDic = null;

        public MapPathAbItem[] pathAbItems;

        public MapPathAbItem GetItem(string hash)
        {
            // The dictionary is built only once, so changes made to pathAbItems after the first
            // lookup are not seen by later calls.
            if (pathLocalDic == null)//dic转array存储,因为json不能反序列化dic
            {
                if(pathAbItems != null)
                {
                    pathLocalDic = new Dictionary<string, MapPathAbItem>(pathAbItems.Length);
                    foreach (var v in pathAbItems)
                    {
                        // When two items share a hash, the first one is kept and each later one is
                        // only logged.
                        if(!pathLocalDic.ContainsKey(v.hash))
                        {
                            pathLocalDic.Add(v.hash, v);
                        }
                        else
                        {
                            LogUtil.LogError("地图存在相同的HashKey：" + v.hash + " 资源路径：" + v.path);
                        }
                    }
                }
                else
                {
                    pathLocalDic = new Dictionary<string, MapPathAbItem>();
                }
                
            }
            MapPathAbItem res;
            if (pathLocalDic.TryGetValue(hash, out res))
            {
                return res;
            }
            // An unknown hash gives a new default MapPathAbItem instead of null, so GetPath can
            // read .path without a null check.
            return new MapPathAbItem();
        }
        
        public string GetPath(string hash)
        {
            return GetItem(hash).path;
        }
    }
}
