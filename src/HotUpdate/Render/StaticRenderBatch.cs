/*
 * Holds one instanced draw group: a mesh, material, lightmap index, main texture and cutoff copied
 * from the first RenderInfo by Init, plus the instance indices that share them. Combine admits
 * another instance for the lit pass only when lightmap index, mesh and material all match.
 * ShadowCombine, used for shadow passes, matches only mesh and main texture. Both refuse once 1023
 * indices are held, the size of the matrix array StaticRenderDrawBatch fills per draw. Clear
 * empties the object so a pool can hand it out again.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Render
{
    public class StaticRenderBatch
    {
        public Material sharedMaterial;

        public Mesh sharedMesh;

        public int lightmapIndex;
        public Texture mainTexture;

        public float cutoff;

        /// <summary>
        /// Indices into StaticRenderManager's per-instance arrays, such as the local-to-world
        /// matrices and lightmap scale-offsets read by StaticRenderDrawBatch.
        /// </summary>
        public readonly List<int> instanceIndex = new List<int>();
        
        public void Init(RenderInfo info)
        {
            sharedMaterial = info.SharedMaterial;
            sharedMesh = info.SharedMesh;
            lightmapIndex = info.LightmapIndex;
            mainTexture = info.MainTexture;
            cutoff = info.Cutoff;
            instanceIndex.Add(info.Index);
        }

        public void Clear()
        {
            sharedMaterial = null;
            sharedMesh = null;
            // -1 means no lightmap; StaticRenderDrawBatch binds no lightmap textures for such a
            // batch.
            lightmapIndex = -1;
            cutoff = 0f;
            mainTexture = null;
            instanceIndex.Clear();
        }

        public bool Combine(RenderInfo info)
        {
            if(info.LightmapIndex!=this.lightmapIndex)
            {
                return false;
            }

            // 1023 instances fill the draw array exactly, so instance 1024 must start a new batch.
            if(instanceIndex.Count >= 1023)
            {
                return false;
            }
            if(this.sharedMesh!=info.SharedMesh)
            {
                return false;
            }
            if(this.sharedMaterial!=info.SharedMaterial)
            {
                return false;
            }
            instanceIndex.Add(info.Index);
            return true;
        }
        
        /// <summary>
        /// The shadow pass draws with one shared shadow material, so material and lightmap are not
        /// compared. Cutoff is not compared either; every instance uses the cutoff taken by Init.
        /// </summary>
        public bool ShadowCombine(RenderInfo info)
        {
            if(instanceIndex.Count >= 1023)
            {
                return false;
            }
            if(this.sharedMesh!=info.SharedMesh)
            {
                return false;
            }
            if(this.mainTexture!=info.MainTexture)
            {
                return false;
            }
            instanceIndex.Add(info.Index);
            return true;
        }
    }
}
