/*
 * Applies vertex-offset settings to each MeshRenderer under a GameObject whose shader name
 * contains one of four vertex-offset names. AddGameObject sets the keyword and both float
 * properties. ModifyVertexOffset sets only the floats, and EnableVertexOffset only the keyword.
 */
using UnityEngine;

namespace HotUpdate
{
	/// <summary>
	/// [顶点偏移] 工具类
	/// </summary>
	public static class VertexOffsetShaderUtil
	{
        private const string SHADER_NAME1 = "CutoutVertexOffset";
        private const string SHADER_NAME2 = "AlphaVertexOffset";
        private const string SHADER_NAME3 = "DiffuseVertexOffset";
        private const string SHADER_NAME4 = "LandVertexOffset";
        private const string KEY_USE_VERTEX_OFFSET = "_USE_VERTEX_OFFSET";

        private const string PROPERTY_OFFSET_STRENGTH = "_OffsetStrength";
        private const string PROPERTY_OFFSET_DISTANCE_THRESHOLD = "_OffsetDistanceThreshold";

        /// <summary>
        /// config needs at least two entries: index 0 is the strength, clamped to 0..1, and index 1
        /// is the distance threshold, clamped to 0..100. For example, {1.5, 250} becomes 1 and 100.
        /// A null config changes nothing.
        /// </summary>
        public static void AddGameObject(GameObject go, float[] config, bool enable = true)
        {
            if (config == null)
            {
                return;
            }
            // Inactive children are included. Renderer.material gives each renderer its own
            // material instance, so shared materials are not edited.
            var renderers = go.GetComponentsInChildren<MeshRenderer>(true);
            foreach (var renderer in renderers)
            {
                var material = renderer.material;
                if (material != null && IsVertexOffsetShader(material))
                {
                    if (enable)
                    {
                        material.EnableKeyword(KEY_USE_VERTEX_OFFSET);
                    }
                    else
                    {
                        material.DisableKeyword(KEY_USE_VERTEX_OFFSET);
                    }
                    material.SetFloat(PROPERTY_OFFSET_STRENGTH, Mathf.Clamp01(config[0]));
                    material.SetFloat(PROPERTY_OFFSET_DISTANCE_THRESHOLD, Mathf.Clamp(config[1], 0f, 100f));
                }
            }
        }

        public static void ModifyVertexOffset(GameObject go, float[] config)
        {
            if (config == null)
            {
                return;
            }
            // Only renderers whose material passes IsVertexOffsetShader are touched, and the
            // keyword state is left as it is.
            var renderers = go.GetComponentsInChildren<MeshRenderer>(true);
            foreach (var renderer in renderers)
            {
                var material = renderer.material;
                if (material != null && IsVertexOffsetShader(material))
                {
                    material.SetFloat(PROPERTY_OFFSET_STRENGTH, Mathf.Clamp01(config[0]));
                    material.SetFloat(PROPERTY_OFFSET_DISTANCE_THRESHOLD, Mathf.Clamp(config[1], 0f, 100f));
                }
            }
        }

        public static void EnableVertexOffset(GameObject go, float[] config, bool enable)
        {
            // A null config returns before any keyword change.
            if (config == null)
            {
                return;
            }
            var renderers = go.GetComponentsInChildren<MeshRenderer>(true);
            foreach (var renderer in renderers)
            {
                var material = renderer.material;
                if (material != null && IsVertexOffsetShader(material))
                {
                    if (enable)
                    {
                        material.EnableKeyword(KEY_USE_VERTEX_OFFSET);
                    }
                    else
                    {
                        material.DisableKeyword(KEY_USE_VERTEX_OFFSET);
                    }
                }
            }
        }

        private static bool IsVertexOffsetShader(Material material)
        {
            // This is a substring match, so any shader whose name contains one of these four names
            // counts.
            return material.shader.name.Contains(SHADER_NAME1) || material.shader.name.Contains(SHADER_NAME2) || material.shader.name.Contains(SHADER_NAME3) || material.shader.name.Contains(SHADER_NAME4);
        }
    }
}
