/*
 * Makes the lower LOD levels of a LODGroup reuse the lightmap placement of its LOD 0 renderers, in
 * play mode and in the editor alike. On enable, the renderer at slot j of each lower level
 * receives the baked and realtime lightmap index and scale/offset of LOD 0's renderer at slot j;
 * on disable, the same paired renderers have their GameObjects marked non-static.
 */
using UnityEngine;

namespace HotUpdate
{
    [RequireComponent(typeof(LODGroup))]
    [ExecuteInEditMode]
    public class LodLightmapEx : MonoBehaviour
    {
        private void OnEnable()
        {
            LODGroup lodGroup = GetComponent<LODGroup>();
            // A group with no LOD levels is skipped; with a single level the outer loop below does
            // nothing.
            if (lodGroup && lodGroup.lodCount > 0)
            {
                LOD[] lods = lodGroup.GetLODs();
                Renderer[] renderers0 = lods[0].renderers;
                int size = renderers0.Length;

                for (int i = 1; i < lods.Length; i++)
                {
                    Renderer[] renderers = lods[i].renderers;

                    // Renderers are paired by position only: slots a lower level lacks are
                    // skipped, and renderers beyond LOD 0's count keep their own lightmap data.
                    for (int j = 0; j < size; j++)
                    {
                        Renderer render0 = renderers0[j];

                        if (renderers.Length > j)
                        {
                            Renderer render = renderers[j];
                            // Index and scale/offset are copied together because the offset
                            // selects a region inside the lightmap the index names; copying only
                            // one would sample the wrong texels.
                            render.lightmapIndex = render0.lightmapIndex;
                            render.lightmapScaleOffset = render0.lightmapScaleOffset;
                            render.realtimeLightmapIndex = render0.realtimeLightmapIndex;
                            render.realtimeLightmapScaleOffset = render0.realtimeLightmapScaleOffset;
                        }
                    }
                }
            }
        }

        private void OnDisable()
        {
            LODGroup lodGroup = GetComponent<LODGroup>();
            if (lodGroup && lodGroup.lodCount > 0)
            {
                LOD[] lods = lodGroup.GetLODs();
                Renderer[] renderers0 = lods[0].renderers;
                int size = renderers0.Length;
                for (int i = 1; i < lods.Length; i++)
                {
                    Renderer[] renderers = lods[i].renderers;
                    for (int j = 0; j < size; j++)
                    {
                        Renderer render0 = renderers0[j];
                        if (renderers.Length > j)
                        {
                            Renderer render = renderers[j];
                            // Only the static flag is cleared here; the lightmap values copied in
                            // OnEnable stay on the renderers.
                            render.gameObject.isStatic = false;
                        }
                    }
                }
            }
        }
    }
}
