/*
 * Declares a lightmap bake flag enum with one member and a struct that holds a single lightmap
 * index.
 */
using UnityEngine;

namespace HotUpdate
{
    public enum LightMapBakeFlagType
    {
        OnlyShadow,
    }

    public struct LightMapInxDefine
    {
        public int LightMapIndex;
    }
}
