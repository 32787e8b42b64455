// Stand-in for Paint in 3D (Carlos Wilkes' texture-painting plug-in), PaintCore: a paintable texture, its blend modes and the channel counters that measure it. Rendering is plain here: the texture keeps its settings and nothing is painted or counted.
using System.Collections.Generic;
using UnityEngine;

namespace PaintCore
{
    public class CwPaintableTexture : MonoBehaviour
    {
        public enum SaveLoadType
        {
            Manual,
            Automatic,
            SemiManual,
        }

        public SaveLoadType SaveLoad;
        public string SaveName;
        public Color Color = Color.white;
        public int Width = 512;
        public int Height = 512;

        /// <summary>Would fill the texture with Color again.</summary>
        public void Clear()
        {
        }

        /// <summary>Would replace the texture's pixels with Color.</summary>
        public void Replace()
        {
        }
    }

    /// <summary>How a brush mixes its colour into the texture, and which channels it touches.</summary>
    [System.Serializable]
    public struct CwBlendMode
    {
        public const int ADDITIVE_SOFT = 4;
        public const int SUBTRACTIVE_SOFT = 6;

        public int Index;
        public Vector4 Channels;

        public static CwBlendMode AdditiveSoft(Vector4 channels)
        {
            return new CwBlendMode { Index = ADDITIVE_SOFT, Channels = channels };
        }

        public static CwBlendMode SubtractiveSoft(Vector4 channels)
        {
            return new CwBlendMode { Index = SUBTRACTIVE_SOFT, Channels = channels };
        }
    }

    /// <summary>Counts the texels of a paintable texture whose channels are set; with nothing painted the counts stay 0.</summary>
    public class CwChannelCounter : MonoBehaviour
    {
        private static readonly List<CwChannelCounter> s_Instances = new List<CwChannelCounter>();

        public int Total;
        public int CountR;
        public int CountG;
        public int CountB;
        public int CountA;

        protected virtual void OnEnable()
        {
            s_Instances.Add(this);
        }

        protected virtual void OnDisable()
        {
            s_Instances.Remove(this);
        }

        /// <summary>The share of counted texels (0-1) over the counters given, or over every enabled counter when null.</summary>
        public static float GetRatioR(ICollection<CwChannelCounter> counters = null) { return Ratio(counters, c => c.CountR); }
        public static float GetRatioG(ICollection<CwChannelCounter> counters = null) { return Ratio(counters, c => c.CountG); }
        public static float GetRatioB(ICollection<CwChannelCounter> counters = null) { return Ratio(counters, c => c.CountB); }
        public static float GetRatioA(ICollection<CwChannelCounter> counters = null) { return Ratio(counters, c => c.CountA); }

        private static float Ratio(ICollection<CwChannelCounter> counters, System.Func<CwChannelCounter, int> count)
        {
            long total = 0, counted = 0;
            foreach (CwChannelCounter c in counters ?? s_Instances)
            {
                total += c.Total;
                counted += count(c);
            }
            return total > 0 ? (float)counted / total : 0f;
        }
    }
}
