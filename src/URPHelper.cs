using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering.Universal;

namespace zzwater
{
    /// <summary>
    /// Finds the full-screen renderer features (blur, wave) of the loaded render pipeline by name,
    /// remembers them, and switches them on or off.
    /// </summary>
    public static class URPHelper
    {
        private static readonly Dictionary<string, ScriptableRendererFeature> features = new Dictionary<string, ScriptableRendererFeature>();

        public static ScriptableRendererFeature FindAndCacheRendererFeature(string name)
        {
            if (features.TryGetValue(name, out var feature) && feature != null)
                return feature;
            foreach (var f in Resources.FindObjectsOfTypeAll<ScriptableRendererFeature>())
            {
                if (f.name == name)
                {
                    features[name] = f;
                    return f;
                }
            }
            return null;
        }

        public static void RendererFeatureSetActive(bool active, string name)
        {
            var feature = FindAndCacheRendererFeature(name);
            if (feature != null)
                feature.SetActive(active);
        }
    }
}
