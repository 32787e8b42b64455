/*
 * Draws a MeshFilter's mesh as a UI graphic so it sorts and masks with Canvas elements: OnEnable
 * hides the MeshRenderer and marks the graphic dirty, OnPopulateMesh copies the mesh, and material
 * lends the renderer's.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.UIExtern
{
    /// <summary>
    /// 把同节点 MeshRenderer 的模型当作 UI 绘制，使它能嵌入 Canvas 的层级（由 UIDepth 在 Depth=0 时添加）。
    /// 顶点取 MeshFilter 的网格，材质取 MeshRenderer 的材质；启用时 MeshRenderer 自己不再绘制。
    /// </summary>
    [ExecuteInEditMode]
    [DisallowMultipleComponent]
    [RequireComponent(typeof(CanvasRenderer))]
    public class UIMesh : MaskableGraphic
    {
        private MeshRenderer meshRenderer;
        private MeshFilter meshFilter;

        private MeshRenderer MeshRenderer
        {
            get { return meshRenderer != null ? meshRenderer : meshRenderer = GetComponent<MeshRenderer>(); }
        }

        private MeshFilter MeshFilter
        {
            get { return meshFilter != null ? meshFilter : meshFilter = GetComponent<MeshFilter>(); }
        }

        public override Material material
        {
            get
            {
                if (MeshRenderer && MeshRenderer.sharedMaterial)
                {
                    return MeshRenderer.sharedMaterial;
                }
                return base.material;
            }
            // While the renderer has a shared material, a value set here is stored but not
            // returned by the getter.
            set { base.material = value; }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // 由 Canvas 绘制，渲染器本身关闭，避免画两遍
            if (MeshRenderer) MeshRenderer.enabled = false;
            SetAllDirty();
        }

        protected override void OnDisable()
        {
            // Hands drawing back to the renderer so the model stays visible when this component is
            // off.
            if (MeshRenderer) MeshRenderer.enabled = true;
            base.OnDisable();
        }

        protected override void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            Mesh mesh = MeshFilter ? MeshFilter.sharedMesh : null;
            if (mesh == null)
            {
                return;
            }

            Vector3[] vertices = mesh.vertices;
            Vector2[] uv = mesh.uv;
            int[] triangles = mesh.triangles;
            Color32 c = color;
            for (int i = 0; i < vertices.Length; i++)
            {
                // Positions are used as-is in this RectTransform's local space; each vertex takes
                // the graphic colour, and a missing uv becomes zero.
                vh.AddVert(vertices[i], c, i < uv.Length ? uv[i] : Vector2.zero);
            }
            // Mesh indices stay valid because vertices were added in order after Clear; a trailing
            // incomplete triangle is skipped.
            for (int i = 0; i + 2 < triangles.Length; i += 3)
            {
                vh.AddTriangle(triangles[i], triangles[i + 1], triangles[i + 2]);
            }
        }
    }
}
