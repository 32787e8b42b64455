/*
 * Converts between scene child-object names and OriginLayer values, and from OriginLayer to Unity
 * layer numbers. Name matching is exact and case-sensitive, and the given root name maps to
 * OriginLayer.MapRoot.
 */
using UnityEngine;

namespace HotUpdate { 
/// <summary>
    /// Layers工具类
    /// </summary>
    public static class LayerUtils
{
        public static OriginLayer GetOriginLayerByName(string objName, string rootName)
        {
            // Checked before the switch, so a root that shares a layer's name, such as "Terrain",
            // still yields MapRoot.
            if (objName == rootName)
            {
                return OriginLayer.MapRoot;
            }

            // A null or unrecognised name falls through to None.
            switch (objName)
            {
                case "Terrain":
                    return OriginLayer.Terrain;
                case "Building":
                    return OriginLayer.Building;
                case "Other":
                    return OriginLayer.Other;
                case "Tree":
                    return OriginLayer.Tree;
                case "AdornEffect":
                    return OriginLayer.AdornEffect;
                case "DistantView":
                    return OriginLayer.DistantView;
                case "Grass":
                    return OriginLayer.Grass;
                case "Wall":
                    return OriginLayer.Wall;
                case "Water":
                    return OriginLayer.Water;
                default:
                    return OriginLayer.None;
            }
        }

        /// <summary>
        /// Inverse of GetOriginLayerByName. MapRoot returns the given rootName and None returns
        /// null, so every listed name survives a round trip through both methods.
        /// </summary>
        public static string GetNameByOriginLayer(OriginLayer originLayer, string rootName)
        {
            switch (originLayer)
            {
                case OriginLayer.Terrain:
                    return "Terrain";
                case OriginLayer.Building:
                    return "Building";
                case OriginLayer.Other:
                    return "Other";
                case OriginLayer.Tree:
                    return "Tree";
                case OriginLayer.AdornEffect:
                    return "AdornEffect";
                case OriginLayer.DistantView:
                    return "DistantView";
                case OriginLayer.Grass:
                    return "Grass";
                case OriginLayer.Wall:
                    return "Wall";
                case OriginLayer.Water:
                    return "Water";
                case OriginLayer.MapRoot:
                    return rootName;
                case OriginLayer.None:
                    return null;
                default:
                    return null;
            }
        }
        
        /// <summary>
        /// Only six layers have a Unity layer number. Tree, Grass, Wall, MapRoot and None return
        /// -1, which is not a valid Unity layer index.
        /// </summary>
        public static int GetLayerByOriginLayer(OriginLayer originLayer)
        {
            switch (originLayer)
            {
                case OriginLayer.AdornEffect:
                    return 17;
                case OriginLayer.Building:
                    return 15;
                case OriginLayer.Other:
                    return 18;
                case OriginLayer.Terrain:
                    return 13;
                case OriginLayer.DistantView:
                    return 19;
                case OriginLayer.Water:
                    return 4;
                default:
                    return -1;
            }
        }

    }
}
