/*
 * Treats the current GPU as limited when its name contains every keyword of any group in a JSON
 * list of keyword arrays. That list is loaded once from an Addressables text asset.
 */
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
public class QualityLimit
{
    private static string[][] _keywordsList;
    public static string[][] KeywordsList
    {
        get
        {
            if (_keywordsList == null)
            {
                var handle = Addressables.LoadAssetAsync<TextAsset>("gpulimitdata");
                // Blocks until the asset loads, and the result is cached in a static field, so
                // later calls skip loading.
                _keywordsList = JsonConvert.DeserializeObject<string[][]>(handle.WaitForCompletion().text);
            }
            return _keywordsList;
        }
    }

    public static bool IsLimitDevice()
    {
        var deviceName = SystemInfo.graphicsDeviceName;
        // A GPU with no reported name counts as limited.
        if (string.IsNullOrEmpty(deviceName)) return true;
        foreach (var keywords in KeywordsList)
        {
            if (keywords.All(k => deviceName.IndexOf(k) >= 0))
            {
                return true;
            }
        }

        return false;
    }
}
