/*
 * Switches a skinned mesh to a directional dissolve while enabled. OnEnable picks the first child
 * renderer whose shared material's shader name starts with a fixed prefix. In play mode it gives
 * that renderer its own material instance with the dissolve keyword, a render queue and cull
 * settings. Update keeps passing the renderer's position to the shader. OnDisable restores the
 * shared material and, in play mode, destroys the instance.
 */
using UnityEngine;
namespace HotUpdate.Play
{
    [ExecuteInEditMode]
    public class WorldDirDissolve : MonoBehaviour
    {
        public static readonly int ORIGINAL_POSITION = Shader.PropertyToID("_OriginalPosition");

        public static readonly string USE_DIR_DISSOLVE = "_USE_DIR_DISSOLVE";

        public static readonly int CULL = Shader.PropertyToID("_Cull");
        private Material material;

        private Material originalMaterial;
        private SkinnedMeshRenderer skinnedMeshRenderer;
        private bool isOriginal;
        void OnEnable()
        {
            SkinnedMeshRenderer[] meshRenderer = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
            // In edit mode the shared material itself is used instead of an instance, so the
            // keyword, queue and cull settings are skipped and nothing is destroyed on disable.
            isOriginal = !Application.isPlaying;
            foreach (SkinnedMeshRenderer renderer in meshRenderer)
            {
                // These fields are overwritten for each renderer visited. When no material
                // matches, they hold the last renderer and its material, and OnDisable reassigns
                // that same material.
                originalMaterial = renderer.sharedMaterial;
                skinnedMeshRenderer = renderer;
                if (originalMaterial && originalMaterial.shader.name.StartsWith("BF_SRP/Role/"))
                {
                    material = isOriginal ? originalMaterial : skinnedMeshRenderer.material;
                    skinnedMeshRenderer.sharedMaterial = material;
                    break;
                }
            }
            if (material)
            {
                if (!isOriginal)
                {
                    material.EnableKeyword(USE_DIR_DISSOLVE);
                    material.renderQueue = 2470;
                    material.SetFloat(CULL, 0);
                }
                material.SetVector(ORIGINAL_POSITION, skinnedMeshRenderer.transform.position);
            }

        }

        void OnDisable()
        {
            if (skinnedMeshRenderer)
            {
                skinnedMeshRenderer.sharedMaterial = originalMaterial;
                if (material)
                {
                    material.DisableKeyword(USE_DIR_DISSOLVE);
                }
                if (!isOriginal)
                {
                    Destroy(material);
                }
            }
            material = null;
            skinnedMeshRenderer = null;
        }
        void Update()
        {
            if (material)
            {
                material.SetVector(ORIGINAL_POSITION, skinnedMeshRenderer.transform.position);
            }
        }
    }

}
