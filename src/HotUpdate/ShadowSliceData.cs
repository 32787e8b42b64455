/*
 * Value holder for one shadow slice's matrices, atlas offset and resolution, culling sphere,
 * light-camera data and frustum corners.
 */
using UnityEngine;

namespace HotUpdate
{
    // Holds information about the shadow map.
    public struct ShadowSliceData
    {
        public Matrix4x4 ViewMatrix;
        public Matrix4x4 ProjectionMatrix;
        public Matrix4x4 ShadowTransform;
        public int OffsetX, OffsetY;
        public int Resolution;
        public Vector4 CullingSphere;
        public Vector3 LightCameraWorldPosition; // 光源相机位置，世界空间下
        public Vector4 LightCameraOrthParam;

        public FrustumCorners CameraFrunsum;
        public FrustumCorners LightFrunsum;

        /// <summary>
        /// Resets the matrices to identity, the offsets and vectors to zero, and Resolution to
        /// 1024. The two FrustumCorners fields keep their values.
        /// </summary>
        public void Clear()
        {
            ViewMatrix = Matrix4x4.identity;
            ProjectionMatrix = Matrix4x4.identity;
            ShadowTransform = Matrix4x4.identity;
            OffsetX = OffsetY = 0;
            Resolution = 1024;
            CullingSphere = Vector4.zero;
            LightCameraWorldPosition = Vector3.zero;
            LightCameraOrthParam = Vector4.zero;
        }
    }
}
