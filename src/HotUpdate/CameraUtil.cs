/*
 * Camera helpers: a visibility test for a transform's pivot, and the width and height of the
 * perspective view at a given distance.
 */
using UnityEngine;

namespace HotUpdate
{
    /// <summary>
    /// 摄像头辅助类
    /// </summary>
    public static class CameraUtil
    {
        /// <summary>
        /// 通过被显示单位是否在摄像头视野内
        /// </summary>
        public static bool IsInCameraViewport(Camera camera, Transform trans)
        {
            Transform cameraTrans = camera.transform;
            Vector3 dir = (trans.position - cameraTrans.position).normalized;
            // The dot product with the forward vector first rejects points behind the camera,
            // since WorldToViewportPoint can still map such points into the 0..1 range.
            float dot = Vector3.Dot(cameraTrans.forward, dir);
            if (dot > 0f)
            {
                Vector3 viewPos = camera.WorldToViewportPoint(trans.position);
                // Only the pivot position is tested, so an object whose centre lies just outside
                // the 0..1 viewport rectangle counts as not visible. Depth against the far plane
                // is not checked.
                return viewPos.x >= 0f && viewPos.x <= 1f && viewPos.y >= 0f && viewPos.y <= 1f;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 取得摄像机的视野尺寸
        /// </summary>
        /// <param name="distance">距离范围</param>
        /// <param name="width">宽度</param>
        /// <param name="height">高度</param>
        public static void GetCameraViewSize(Camera camera, float distance, out float width, out float height)
        {
            float radian = camera.fieldOfView * 0.5f * Mathf.Deg2Rad;
            // The full view height at distance d is 2·d·tan(fov/2). With a 60° vertical field of
            // view and d = 10 that is about 11.55, and the width scales it by the aspect ratio.
            height = distance * Mathf.Tan(radian) * 2f;
            width = height * camera.aspect;
        }
        
        /// <summary>
        /// 取得摄像机的视野尺寸
        /// </summary>
        /// <param name="distance">距离范围</param>
        /// <param name="width">宽度</param>
        /// <param name="height">高度</param>
        public static void GetCameraViewportHalfSize(Camera camera, float distance, out float width, out float height)
        {
            float radian = camera.fieldOfView * 0.5f * Mathf.Deg2Rad;
            // Half extents: the factor 2 is left out, so the same 60° and 10 give about 5.77.
            height = distance * Mathf.Tan(radian);
            width = height * camera.aspect;
        }
    }
}
