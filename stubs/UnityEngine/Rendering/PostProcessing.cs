// Stand-in for Unity: UnityEngine.Rendering.PostProcessing (post-processing stack: volume, layer, profile and effect settings): holders of their values.
using System;
using System.Collections.Generic;

namespace UnityEngine.Rendering.PostProcessing
{
    [Serializable]
    public class ParameterOverride<T>
    {
        public T value;
    }

    [Serializable]
    public sealed class FloatParameter : ParameterOverride<float>
    {
    }

    [Serializable]
    public sealed class ColorParameter : ParameterOverride<Color>
    {
    }

    [Serializable]
    public class PostProcessEffectSettings : ScriptableObject
    {
    }

    [Serializable]
    public sealed class Vignette : PostProcessEffectSettings
    {
        public ColorParameter color = new ColorParameter { value = Color.black };
        public FloatParameter opacity = new FloatParameter { value = 1f };
    }

    public sealed class PostProcessProfile : ScriptableObject
    {
        public List<PostProcessEffectSettings> settings = new List<PostProcessEffectSettings>();

        /// <summary>The profile's effect of that kind, if it holds one.</summary>
        public bool TryGetSettings<T>(out T outSetting) where T : PostProcessEffectSettings
        {
            foreach (var s in settings)
                if (s is T t)
                {
                    outSetting = t;
                    return true;
                }
            outSetting = null;
            return false;
        }
    }

    public sealed class PostProcessVolume : MonoBehaviour
    {
        /// <summary>
        /// In the post-processing package, reading profile makes a copy of the shared profile for
        /// this volume; this stub stores and returns the same reference with no copy.
        /// </summary>
        public PostProcessProfile profile { get; set; }
        public float weight = 1f;
        public float priority;
    }

    public sealed class PostProcessLayer : MonoBehaviour
    {
        public LayerMask volumeLayer;
    }
}
