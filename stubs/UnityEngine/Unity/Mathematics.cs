// Stand-in for Unity: Unity.Mathematics (float3 and the math functions the programs use).
using System;

namespace Unity.Mathematics
{
    [Serializable]
    public struct float3
    {
        public float x;
        public float y;
        public float z;

        public float3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static implicit operator UnityEngine.Vector3(float3 v) => new UnityEngine.Vector3(v.x, v.y, v.z);
        public static implicit operator float3(UnityEngine.Vector3 v) => new float3(v.x, v.y, v.z);

        public override string ToString() => $"float3({x}f, {y}f, {z}f)";
    }

    public static class math
    {
        public static float floor(float x) => MathF.Floor(x);
        public static float frac(float x) => x - MathF.Floor(x);
        public static float saturate(float x) => x < 0f ? 0f : x > 1f ? 1f : x;
    }
}
