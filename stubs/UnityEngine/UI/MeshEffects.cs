// Stand-in for Unity: UnityEngine.UI.BaseMeshEffect, Shadow and Outline, mesh modifiers that add offset copies of a graphic's vertices in the effect colour.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [ExecuteAlways]
    public abstract class BaseMeshEffect : UIBehaviour, IMeshModifier
    {
        public Graphic graphic => GetComponent<Graphic>();

        public abstract void ModifyMesh(VertexHelper vh);

        protected override void OnEnable()
        {
            base.OnEnable();
            graphic?.SetVerticesDirty();
        }

        protected override void OnDisable()
        {
            graphic?.SetVerticesDirty();
            base.OnDisable();
        }
    }

    public class Shadow : BaseMeshEffect
    {
        private Color effectColorValue = new Color(0f, 0f, 0f, 0.5f);
        private Vector2 effectDistanceValue = new Vector2(1f, -1f);
        private bool useGraphicAlphaValue = true;

        public Color effectColor
        {
            get => effectColorValue;
            set
            {
                effectColorValue = value;
                graphic?.SetVerticesDirty();
            }
        }

        public Vector2 effectDistance
        {
            get => effectDistanceValue;
            // Unity clamps each component of the distance to between -600 and 600 in this setter,
            // while this stub keeps any value.
            set
            {
                effectDistanceValue = value;
                graphic?.SetVerticesDirty();
            }
        }

        public bool useGraphicAlpha
        {
            get => useGraphicAlphaValue;
            set
            {
                useGraphicAlphaValue = value;
                graphic?.SetVerticesDirty();
            }
        }

        /// <summary>Puts a copy of the graphic's first vertCount vertices (and their triangles) under it, offset and in the effect colour.</summary>
        protected void AddShadowCopy(VertexHelper vh, int vertCount, int indexCount, float x, float y)
        {
            int start = vh.currentVertCount;
            for (int i = 0; i < vertCount; i++)
            {
                var p = vh.positions[i];
                Color32 c = effectColorValue;
                if (useGraphicAlphaValue)
                    c.a = (byte)(c.a * vh.colors[i].a / 255);
                vh.AddVert(new Vector3(p.x + x, p.y + y, p.z), c, vh.uv0s[i]);
            }
            for (int i = 0; i + 2 < indexCount; i += 3)
                vh.AddTriangle(start + vh.indices[i], start + vh.indices[i + 1], start + vh.indices[i + 2]);
        }

        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive())
                return;
            AddShadowCopy(vh, vh.currentVertCount, vh.currentIndexCount, effectDistanceValue.x, effectDistanceValue.y);
        }
    }

    public class Outline : Shadow
    {
        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive())
                return;
            int verts = vh.currentVertCount;
            int indices = vh.currentIndexCount;
            var d = effectDistance;
            AddShadowCopy(vh, verts, indices, d.x, d.y);
            AddShadowCopy(vh, verts, indices, d.x, -d.y);
            AddShadowCopy(vh, verts, indices, -d.x, d.y);
            AddShadowCopy(vh, verts, indices, -d.x, -d.y);
        }
    }
}
