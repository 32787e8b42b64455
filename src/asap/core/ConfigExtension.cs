using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace asap.core
{
    public static class ConfigExtension
    {
        /// <summary>
        /// The settings as published now (the config asset loaded again through Addressables, which
        /// serves the content server's copy after an update), each value as text; null when the
        /// asset cannot be loaded or read.
        /// </summary>
        public static async Task<Dictionary<string, string>> GetRemoteConfig()
        {
            try
            {
                var handle = Addressables.LoadAssetAsync<TextAsset>(game.RootCtx.ConfigAddress);
                var asset = await handle.Task;
                if (asset == null || string.IsNullOrWhiteSpace(asset.text))
                {
                    return null;
                }
                var result = new Dictionary<string, string>();
                foreach (var property in JObject.Parse(asset.text).Properties())
                {
                    result[property.Name] = property.Value.Type == JTokenType.String ? (string)property.Value : property.Value.ToString();
                }
                return result;
            }
            catch (System.Exception e)
            {
                Debug.LogWarning("GetRemoteConfig: " + e.Message);
                return null;
            }
        }
    }
}
