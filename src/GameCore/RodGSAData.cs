/*
 * Holds a glove ID, the only field here that Newtonsoft.Json serializes; the rod-to-skin map and
 * the four ID lists are marked JsonIgnore, so they exist only in memory and start empty for every
 * new or deserialized instance.
 */
using System.Collections.Generic;
using asap.core;
using cfg;
using Newtonsoft.Json;
using UnityEngine;

namespace GameCore
{
    public class RodGSAData
    {
        public int GloveID;

        /// <summary>
        /// SkinPackage表
        /// value值对应SkinPackage.ID
        /// key值对应RodSkin.ID
        /// </summary>
        [JsonIgnore]
        public Dictionary<int, int> RodToSkin = new Dictionary<int, int>();

        /// <summary>
        /// 标记渔具是否有新的手套可用
        /// </summary>
        [JsonIgnore]
        public List<int> GloveIds = new List<int>();

        /// <summary>
        /// 标记渔具是否有新的皮肤可用
        /// </summary>
        [JsonIgnore]
        public List<int> SkinIds = new List<int>();

        [JsonIgnore]
        public List<int> GloveNewIds = new List<int>();

        [JsonIgnore]
        public List<int> SkinNewIds = new List<int>();
    }
}
