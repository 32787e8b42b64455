// Stand-in for Unity: UnityEngine.Rendering.CommandBuffer (a list of draw commands; nothing is drawn here) and RenderTargetIdentifier.
using System;

namespace UnityEngine.Rendering
{
    public struct RenderTargetIdentifier
    {
        private readonly BuiltinRenderTextureType type;
        private readonly Texture texture;
        private readonly int nameID;

        public RenderTargetIdentifier(BuiltinRenderTextureType type)
        {
            this.type = type;
            texture = null;
            nameID = 0;
        }

        public RenderTargetIdentifier(Texture tex)
        {
            type = BuiltinRenderTextureType.CurrentActive;
            texture = tex;
            nameID = 0;
        }

        public RenderTargetIdentifier(int nameID)
        {
            type = BuiltinRenderTextureType.CurrentActive;
            texture = null;
            this.nameID = nameID;
        }

        public static implicit operator RenderTargetIdentifier(BuiltinRenderTextureType type) => new RenderTargetIdentifier(type);
        public static implicit operator RenderTargetIdentifier(Texture tex) => new RenderTargetIdentifier(tex);
        public static implicit operator RenderTargetIdentifier(int nameID) => new RenderTargetIdentifier(nameID);
    }

    public class CommandBuffer : IDisposable
    {
        public string name { get; set; } = "";

        /// <summary>How many commands it holds.</summary>
        public int sizeInBytes { get; private set; }

        public void Clear() => sizeInBytes = 0;

        public void Release() => Clear();

        public void Dispose() => Clear();
    }
}
