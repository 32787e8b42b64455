/*
 * Asset holding a map's version, light probes, lightmap mode and its color, direction and
 * shadow-mask lightmap textures.
 */
using UnityEngine;

namespace HotUpdate
{
    public class MapLightmapData : ScriptableObject
    {
        public ulong version;
        public LightProbes lightProbes;
        public LightmapsMode lightmapsMode;
        public Texture2D[] lightmapColor;
        public Texture2D[] lightmapDir;
        public Texture2D[] shadowMask;
    }
}
