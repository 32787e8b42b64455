// Stand-in for Unity: Renderer and its kinds (mesh, skinned, sprite, line, trail), MeshFilter and LODGroup: holders of their settings.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material[] sharedMaterialsValue = new Material[0];
        private bool ownsMaterials;
        private readonly MaterialPropertyBlock propertyBlock = new MaterialPropertyBlock();

        public bool enabled { get; set; } = true;
        /// <summary>
        /// This is true whenever the renderer is enabled and its object is active. Unity's
        /// isVisible is true only while some camera sees the renderer.
        /// </summary>
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
        public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;
        public bool receiveShadows { get; set; } = true;
        public int lightmapIndex { get; set; } = -1;
        public Vector4 lightmapScaleOffset { get; set; } = new Vector4(1f, 1f, 0f, 0f);
        public int realtimeLightmapIndex { get; set; } = -1;
        public Vector4 realtimeLightmapScaleOffset { get; set; } = new Vector4(1f, 1f, 0f, 0f);
        public uint renderingLayerMask { get; set; } = 1;
        public Matrix4x4 localToWorldMatrix => transform.localToWorldMatrix;

        public bool HasPropertyBlock() => !propertyBlock.isEmpty;

        /// <summary>
        /// This is always a zero-size box at the transform's position. Unity returns the
        /// world-space bounds of what is rendered.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, Vector3.zero);

        public Material sharedMaterial
        {
            get => sharedMaterialsValue.Length > 0 ? sharedMaterialsValue[0] : null;
            set
            {
                sharedMaterialsValue = new[] { value };
                ownsMaterials = false;
            }
        }

        public Material[] sharedMaterials
        {
            get => (Material[])sharedMaterialsValue.Clone();
            set
            {
                sharedMaterialsValue = value != null ? (Material[])value.Clone() : new Material[0];
                ownsMaterials = false;
            }
        }

        /// <summary>The renderer's own copies of its materials (made on first use, as in Unity).</summary>
        public Material material
        {
            get
            {
                var m = materials;
                return m.Length > 0 ? m[0] : null;
            }
            set => sharedMaterial = value;
        }

        public Material[] materials
        {
            get
            {
                if (!ownsMaterials)
                {
                    for (int i = 0; i < sharedMaterialsValue.Length; i++)
                        if (sharedMaterialsValue[i] != null)
                            sharedMaterialsValue[i] = new Material(sharedMaterialsValue[i]) { name = sharedMaterialsValue[i].name + " (Instance)" };
                    ownsMaterials = true;
                }
                return (Material[])sharedMaterialsValue.Clone();
            }
            set => sharedMaterials = value;
        }

        public void GetPropertyBlock(MaterialPropertyBlock dest) => dest.properties.CopyFrom(propertyBlock.properties);

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            if (properties == null)
                propertyBlock.Clear();
            else
                propertyBlock.properties.CopyFrom(properties.properties);
        }

    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public Vector2 size { get; set; } = Vector2.one;
    }

    public sealed class LineRenderer : Renderer
    {
        private Vector3[] points = new Vector3[0];

        public int positionCount
        {
            get => points.Length;
            set => System.Array.Resize(ref points, value);
        }

        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;

        public void SetPosition(int index, Vector3 position) => points[index] = position;
        public Vector3 GetPosition(int index) => points[index];

        public void SetPositions(Vector3[] positions)
        {
            for (int i = 0; i < positions.Length && i < points.Length; i++)
                points[i] = positions[i];
        }
    }

    public sealed class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }

        /// <summary>
        /// This getter hands back the shared mesh itself and creates an empty one only when none is
        /// set. Unity's first read duplicates an assigned shared mesh.
        /// </summary>
        public Mesh mesh
        {
            get => sharedMesh ??= new Mesh();
            set => sharedMesh = value;
        }
    }
}
