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

        /// <summary>
        /// Unity reports the buffer's real size in bytes, but here every recorded call adds a fixed
        /// 16, so the value is 16 times the number of calls since the last Clear.
        /// </summary>
        private void Add() => sizeInBytes += 16;

        public void Clear() => sizeInBytes = 0;

        public void EnableShaderKeyword(string keyword) => Add();
        public void DisableShaderKeyword(string keyword) => Add();
        public void SetGlobalTexture(int nameID, RenderTargetIdentifier value) => Add();
        public void SetGlobalTexture(string name, RenderTargetIdentifier value) => Add();
        public void SetGlobalVector(int nameID, Vector4 value) => Add();
        public void SetGlobalVector(string name, Vector4 value) => Add();
        public void BeginSample(string name) => Add();
        public void EndSample(string name) => Add();
        public void SetViewport(Rect pixelRect) => Add();
        public void SetViewProjectionMatrices(Matrix4x4 view, Matrix4x4 proj) => Add();
        public void EnableScissorRect(Rect scissor) => Add();
        public void DisableScissorRect() => Add();
        public void ClearRenderTarget(bool clearDepth, bool clearColor, Color backgroundColor) => Add();

        public void DrawMeshInstanced(Mesh mesh, int submeshIndex, Material material, int shaderPass, Matrix4x4[] matrices, int count,
            MaterialPropertyBlock properties = null) => Add();

        /// <summary>
        /// Unity frees the buffer's resources, but this stub only resets the count, so the buffer
        /// stays usable.
        /// </summary>
        public void Release() => Clear();

        public void Dispose() => Clear();
    }
}
