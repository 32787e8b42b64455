// Stand-in for Unity: LODGroup and LOD, sorting layers, static batching and shader variant collections: holders that do no rendering.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LOD
    {
        public LOD(float screenRelativeTransitionHeight, Renderer[] renderers)
        {
            this.screenRelativeTransitionHeight = screenRelativeTransitionHeight;
            this.renderers = renderers;
        }

        public float screenRelativeTransitionHeight;
        public Renderer[] renderers;
    }

    public class LODGroup : Component
    {
        private LOD[] lods = new LOD[0];

        public int lodCount => lods.Length;

        public LOD[] GetLODs() => (LOD[])lods.Clone();

    }

    public struct SortingLayer
    {
        private static readonly List<string> names = new List<string> { "Default" };

        /// <summary>The layer's id; a name not known yet gets the next id.</summary>
        public static int NameToID(string name)
        {
            lock (names)
            {
                int i = names.IndexOf(name ?? "");
                if (i < 0)
                {
                    names.Add(name ?? "");
                    i = names.Count - 1;
                }
                return i;
            }
        }
    }

    public static class StaticBatchingUtility
    {
        public static void Combine(GameObject staticBatchRoot)
        {
        }

        public static void Combine(GameObject[] gos, GameObject staticBatchRoot)
        {
        }
    }

    public sealed class ShaderVariantCollection : Object
    {
        public ShaderVariantCollection()
        {
        }

        /// <summary>Nothing to compile here.</summary>
        public void WarmUp()
        {
        }
    }
}
