/*
 * Serialized list of asset paths to shader variant collections, which ShaderLoader reads.
 */
using UnityEngine;

namespace HotUpdate
{
    public class VariantListPath : ScriptableObject
    {
        public string[] ShaderVariantPathList;
    }
}
