// Stand-in for Unity: Graphics (immediate draws: nothing is drawn here), ComputeBuffer (holding its data) and GeometryUtility (frustum planes and box tests, real math).
using System;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public enum ComputeBufferType
    {
        Default = 0,
        Raw = 1,
        Append = 2,
        Counter = 4,
        Structured = 16,
        IndirectArguments = 256
    }

    public sealed class ComputeBuffer : IDisposable
    {
        private Array data;

        public ComputeBuffer(int count, int stride) : this(count, stride, ComputeBufferType.Default)
        {
        }

        public ComputeBuffer(int count, int stride, ComputeBufferType type)
        {
            this.count = count;
            this.stride = stride;
        }

        public int count { get; }
        public int stride { get; }

        public void SetData(Array data) => this.data = (Array)data.Clone();

        public void GetData(Array data)
        {
            if (this.data != null)
                Array.Copy(this.data, data, Math.Min(data.Length, this.data.Length));
        }

        /// <summary>
        /// After Release this still gives true whenever count is above zero. Unity's IsValid gives
        /// false once the buffer is released.
        /// </summary>
        public bool IsValid() => data != null || count > 0;

        public void Release() => data = null;

        public void Dispose() => Release();
    }

    public static class Graphics
    {
        public static Rendering.GraphicsTier activeTier { get; set; } = Rendering.GraphicsTier.Tier3;

        public static void DrawMeshInstanced(Mesh mesh, int submeshIndex, Material material, Matrix4x4[] matrices, int count,
            MaterialPropertyBlock properties = null, ShadowCastingMode castShadows = ShadowCastingMode.On, bool receiveShadows = true,
            int layer = 0, Camera camera = null)
        {
        }

        public static void DrawMeshInstancedIndirect(Mesh mesh, int submeshIndex, Material material, Bounds bounds, ComputeBuffer bufferWithArgs,
            int argsOffset = 0, MaterialPropertyBlock properties = null, ShadowCastingMode castShadows = ShadowCastingMode.On,
            bool receiveShadows = true, int layer = 0, Camera camera = null)
        {
        }
    }

    public static class GeometryUtility
    {
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            var planes = new Plane[6];
            CalculateFrustumPlanes(camera, planes);
            return planes;
        }

        /// <summary>The six planes (left, right, bottom, top, near, far) of the camera's frustum, normals pointing inwards.</summary>
        public static void CalculateFrustumPlanes(Camera camera, Plane[] planes) =>
            CalculateFrustumPlanes(camera.projectionMatrix * camera.worldToCameraMatrix, planes);

        public static void CalculateFrustumPlanes(Matrix4x4 worldToProjectionMatrix, Plane[] planes)
        {
            var m = worldToProjectionMatrix;
            var r0 = m.GetRow(0);
            var r1 = m.GetRow(1);
            var r2 = m.GetRow(2);
            var r3 = m.GetRow(3);
            Vector4[] eq = { r3 + r0, r3 - r0, r3 + r1, r3 - r1, r3 + r2, r3 - r2 };
            // A planes array that is not six long is filled only up to its length or to six. Unity
            // throws an ArgumentException for any length but six.
            for (int i = 0; i < 6 && i < planes.Length; i++)
            {
                var n = new Vector3(eq[i].x, eq[i].y, eq[i].z);
                float len = n.magnitude;
                planes[i] = len > 0f ? new Plane(n / len, eq[i].w / len) : new Plane(Vector3.up, 0f);
            }
        }

        /// <summary>True when the box is inside or crosses every plane.</summary>
        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            foreach (var p in planes)
            {
                var n = p.normal;
                var positive = new Vector3(n.x >= 0f ? bounds.max.x : bounds.min.x, n.y >= 0f ? bounds.max.y : bounds.min.y,
                    n.z >= 0f ? bounds.max.z : bounds.min.z);
                if (p.GetDistanceToPoint(positive) < 0f)
                    return false;
            }
            return true;
        }
    }
}
