/*
 * Holds frustum and culling data for the required Camera and draws it as editor gizmos: a cyan
 * wireframe box from FrustumCorners, a magenta one from BoxFrustumCorners, and a gray solid sphere
 * from CullingSphere. The cascade, offset and resolution fields are public state that OnDrawGizmos
 * does not read.
 */
using UnityEngine;

namespace HotUpdate
{
    /// <summary>
    /// ExecuteInEditMode lets the component's callbacks run in the editor outside play mode.
    /// </summary>
    [ExecuteInEditMode]
    [RequireComponent(typeof(Camera))]
    public class CameraFrustum : MonoBehaviour
    {
        /// <summary>
        /// NearCorners and FarCorners are each read at indices 0 to 3, so both need at least four
        /// entries before anything is drawn.
        /// </summary>
        public FrustumCorners FrustumCorners;
        /// <summary>
        /// Not null-checked, so it must be filled whenever FrustumCorners.FarCorners is non-empty,
        /// or the drawing below throws.
        /// </summary>
        public FrustumCorners BoxFrustumCorners;
        /// <summary>
        /// xyz is the sphere centre and w its radius before scaling.
        /// </summary>
        public Vector4 CullingSphere;
        /// <summary>
        /// Multiplies the sphere radius: w = 10 and Scale = 0.5 draw a radius of 5, and the default
        /// of 0 draws nothing visible.
        /// </summary>
        public float Scale;
        public int CascadedIndex;
        public int CascadedCount;
        public float CascadedNear;
        public float CascadedFar;
        public int OffsetX;
        public int OffsetY;
        public int Resolution;

        void OnDrawGizmos()
        {
            if (!enabled)
                return;
            
            // Only FarCorners is checked; the other three corner arrays are indexed on the
            // assumption that they were filled together with it.
            if (FrustumCorners.FarCorners == null || FrustumCorners.FarCorners.Length == 0)
                return;

            Gizmos.color = Color.cyan;
            // Twelve edges: four close the near rectangle, four close the far one and four join
            // them, so corner i in both arrays must be the same frustum corner.
            Gizmos.DrawLine(FrustumCorners.NearCorners[0], FrustumCorners.NearCorners[1]);
            Gizmos.DrawLine(FrustumCorners.NearCorners[1], FrustumCorners.NearCorners[2]);
            Gizmos.DrawLine(FrustumCorners.NearCorners[2], FrustumCorners.NearCorners[3]);
            Gizmos.DrawLine(FrustumCorners.NearCorners[3], FrustumCorners.NearCorners[0]);
            Gizmos.DrawLine(FrustumCorners.FarCorners[0], FrustumCorners.FarCorners[1]);
            Gizmos.DrawLine(FrustumCorners.FarCorners[1], FrustumCorners.FarCorners[2]);
            Gizmos.DrawLine(FrustumCorners.FarCorners[2], FrustumCorners.FarCorners[3]);
            Gizmos.DrawLine(FrustumCorners.FarCorners[3], FrustumCorners.FarCorners[0]);
            Gizmos.DrawLine(FrustumCorners.NearCorners[0], FrustumCorners.FarCorners[0]);
            Gizmos.DrawLine(FrustumCorners.NearCorners[1], FrustumCorners.FarCorners[1]);
            Gizmos.DrawLine(FrustumCorners.NearCorners[2], FrustumCorners.FarCorners[2]);
            Gizmos.DrawLine(FrustumCorners.NearCorners[3], FrustumCorners.FarCorners[3]);

            Gizmos.color = Color.magenta;
            Gizmos.DrawLine(BoxFrustumCorners.NearCorners[0], BoxFrustumCorners.NearCorners[1]);
            Gizmos.DrawLine(BoxFrustumCorners.NearCorners[1], BoxFrustumCorners.NearCorners[2]);
            Gizmos.DrawLine(BoxFrustumCorners.NearCorners[2], BoxFrustumCorners.NearCorners[3]);
            Gizmos.DrawLine(BoxFrustumCorners.NearCorners[3], BoxFrustumCorners.NearCorners[0]);
            Gizmos.DrawLine(BoxFrustumCorners.FarCorners[0], BoxFrustumCorners.FarCorners[1]);
            Gizmos.DrawLine(BoxFrustumCorners.FarCorners[1], BoxFrustumCorners.FarCorners[2]);
            Gizmos.DrawLine(BoxFrustumCorners.FarCorners[2], BoxFrustumCorners.FarCorners[3]);
            Gizmos.DrawLine(BoxFrustumCorners.FarCorners[3], BoxFrustumCorners.FarCorners[0]);
            Gizmos.DrawLine(BoxFrustumCorners.NearCorners[0], BoxFrustumCorners.FarCorners[0]);
            Gizmos.DrawLine(BoxFrustumCorners.NearCorners[1], BoxFrustumCorners.FarCorners[1]);
            Gizmos.DrawLine(BoxFrustumCorners.NearCorners[2], BoxFrustumCorners.FarCorners[2]);
            Gizmos.DrawLine(BoxFrustumCorners.NearCorners[3], BoxFrustumCorners.FarCorners[3]);
            
            Gizmos.color = Color.gray;
            // DrawSphere draws a filled sphere, unlike the line boxes above.
            Gizmos.DrawSphere(new Vector3(CullingSphere.x, CullingSphere.y, CullingSphere.z), CullingSphere.w * Scale);
        }
	}
}
