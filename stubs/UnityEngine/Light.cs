// Stand-in for Unity: Light and the lighting settings (lightmaps, light probes, render settings): holders of their values.
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public enum LightType
    {
        Spot = 0,
        Directional = 1,
        Point = 2,
        Area = 3
    }

    public enum LightShadows
    {
        None = 0,
        Hard = 1,
        Soft = 2
    }

    public class Light : Behaviour
    {
        private readonly List<(LightEvent evt, CommandBuffer buffer)> commandBuffers = new List<(LightEvent, CommandBuffer)>();

        public LightType type { get; set; } = LightType.Directional;
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
        public LightShadows shadows { get; set; }
        public float shadowStrength { get; set; } = 1f;
        public int cullingMask { get; set; } = -1;
        public LightBakingOutput bakingOutput { get; set; }

        public void AddCommandBuffer(LightEvent evt, CommandBuffer buffer) => commandBuffers.Add((evt, buffer));
        /// <summary>
        /// The shadow pass mask is dropped. Buffers are only stored in the list and never executed,
        /// whereas Unity runs them at the light event.
        /// </summary>
        public void AddCommandBuffer(LightEvent evt, CommandBuffer buffer, ShadowMapPass shadowPassMask) => commandBuffers.Add((evt, buffer));
        public void RemoveCommandBuffer(LightEvent evt, CommandBuffer buffer) => commandBuffers.Remove((evt, buffer));
        public void RemoveAllCommandBuffers() => commandBuffers.Clear();
    }
}
