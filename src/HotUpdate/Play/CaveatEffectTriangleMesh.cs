/*
 * Builds a flat sector mesh on the XZ plane from a radius and an angle, then shows the object. The
 * parameterless Play only reactivates the object with the last mesh built.
 */
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 扇形技能预警的网格：按半径和角度生成以 z 轴为中线的三角扇
    /// </summary>
    public class CaveatEffectTriangleMesh : MonoBehaviour
    {
        /// <summary> 每个三角形最多覆盖的角度 </summary>
        private const float SEGMENT_ANGLE = 5f;

        private MeshFilter meshFilter;

        /// <summary> 按半径和角度（度）重建网格并播放 </summary>
        public void Play(float size, int angle)
        {
            if (!meshFilter)
            {
                meshFilter = GetComponent<MeshFilter>();
            }
            // Worked example: 90 degrees gives 18 segments, 7 gives ceil(1.4) = 2, and 0 still
            // gives 1. The division is done in float.
            int segments = Mathf.Max(1, Mathf.CeilToInt(angle / SEGMENT_ANGLE));
            Vector3[] vertices = new Vector3[segments + 2];
            Vector2[] uv = new Vector2[segments + 2];
            int[] triangles = new int[segments * 3];
            vertices[0] = Vector3.zero;
            uv[0] = new Vector2(0.5f, 0f);
            // Starting at -angle/2 centres the arc on +z, since x uses sine and z uses cosine.
            float start = -angle * 0.5f;
            for (int i = 0; i <= segments; i++)
            {
                float rad = (start + angle * (float)i / segments) * Mathf.Deg2Rad;
                vertices[i + 1] = new Vector3(Mathf.Sin(rad) * size, 0f, Mathf.Cos(rad) * size);
                // u runs from 0 to 1 along the arc at v 1, while the centre sits at u 0.5, v 0.
                uv[i + 1] = new Vector2((float)i / segments, 1f);
            }
            for (int i = 0; i < segments; i++)
            {
                triangles[i * 3] = 0;
                triangles[i * 3 + 1] = i + 1;
                triangles[i * 3 + 2] = i + 2;
            }
            // Reading mesh gives this object its own instance, so editing it leaves any shared
            // mesh untouched. Clear comes first so that assigning fewer vertices does not leave
            // old triangles indexing past them.
            Mesh mesh = meshFilter.mesh;
            mesh.Clear();
            mesh.vertices = vertices;
            mesh.uv = uv;
            mesh.triangles = triangles;
            Play();
        }

        /// <summary> 按已有的网格重新播放 </summary>
        public void Play()
        {
            gameObject.SetActive(true);
        }
    }
}
