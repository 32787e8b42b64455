// Stand-in for Unity: LayerMask and the layer names (Unity's built-in layers; others get free slots as they are asked for).
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly List<string> layers = new List<string>
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI"
        };

        private int m_Mask;

        public int value
        {
            get => m_Mask;
            set => m_Mask = value;
        }

        public static implicit operator int(LayerMask mask) => mask.m_Mask;
        public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };

        /// <summary>The layer's index; a name not known yet gets the next free layer (up to 31), else -1.</summary>
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName))
                return -1;
            lock (layers)
            {
                int i = layers.IndexOf(layerName);
                if (i >= 0)
                    return i;
                if (layers.Count < 8)
                    while (layers.Count < 8)
                        layers.Add("");
                if (layers.Count >= 32)
                    return -1;
                layers.Add(layerName);
                return layers.Count - 1;
            }
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (var n in layerNames)
            {
                int l = NameToLayer(n);
                if (l >= 0)
                    mask |= 1 << l;
            }
            return mask;
        }
    }
}
