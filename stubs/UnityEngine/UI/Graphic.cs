// Stand-in for Unity: UnityEngine.UI.Graphic and MaskableGraphic, the base of the drawn UI elements: colour, material, raycast target, its mesh.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    [RequireComponent(typeof(CanvasRenderer))]
    public abstract class Graphic : UIBehaviour
    {
        private static Material sharedDefaultMaterial;

        private Color colorValue = Color.white;
        private Material materialValue;
        private bool raycastTargetValue = true;
        internal bool verticesDirty = true;
        internal bool materialDirty = true;

        private static Material defaultMaterialShared => sharedDefaultMaterial ??= new Material(Shader.Find("UI/Default")) { name = "Default UI Material" };

        public virtual Color color
        {
            get => colorValue;
            set
            {
                if (colorValue == value)
                    return;
                colorValue = value;
                SetVerticesDirty();
            }
        }

        public virtual bool raycastTarget
        {
            get => raycastTargetValue;
            set => raycastTargetValue = value;
        }

        public Vector4 raycastPadding { get; set; }

        public virtual Material defaultMaterial => defaultMaterialShared;

        public virtual Material material
        {
            get => materialValue != null ? materialValue : defaultMaterial;
            set
            {
                if (materialValue == value)
                    return;
                materialValue = value;
                SetMaterialDirty();
            }
        }

        /// <summary>The material after the IMaterialModifier components (masks) of the object have changed it.</summary>
        public virtual Material materialForRendering
        {
            get
            {
                var m = material;
                foreach (var c in GetComponents<Component>())
                    if (c is IMaterialModifier modifier && (!(c is Behaviour b) || b.isActiveAndEnabled))
                        m = modifier.GetModifiedMaterial(m);
                return m;
            }
        }

        public virtual Texture mainTexture => null;

        public RectTransform rectTransform => transform as RectTransform;

        public Canvas canvas => GetComponentInParent<Canvas>();

        public CanvasRenderer canvasRenderer
        {
            get
            {
                var r = GetComponent<CanvasRenderer>();
                return r != null ? r : gameObject.AddComponent<CanvasRenderer>();
            }
        }

        /// <summary>The order the graphic is drawn in within its canvas (-1 when it has none).</summary>
        public int depth
        {
            // Here depth is this graphic's index in the canvas's GetComponentsInChildren order, or
            // -1 if it is not among them; Unity instead returns the canvas renderer's absolute
            // depth, which canvas batching sets.
            get
            {
                var c = canvas;
                if (c == null)
                    return -1;
                var all = c.GetComponentsInChildren<Graphic>();
                return System.Array.IndexOf(all, this);
            }
        }

        public virtual void SetAllDirty()
        {
            SetLayoutDirty();
            SetVerticesDirty();
            SetMaterialDirty();
        }

        public virtual void SetLayoutDirty()
        {
            if (IsActive())
                LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
        }

        /// <summary>
        /// In this stub this only raises the flag that BuildMesh clears; Unity also queues the
        /// graphic with the canvas update registry for a rebuild and fires its dirty callbacks.
        /// </summary>
        public virtual void SetVerticesDirty() => verticesDirty = true;

        /// <summary>
        /// In this stub this only raises the flag; Unity also queues a material rebuild with the
        /// canvas update registry.
        /// </summary>
        public virtual void SetMaterialDirty() => materialDirty = true;

        protected override void OnEnable()
        {
            base.OnEnable();
            SetAllDirty();
        }

        protected override void OnDisable()
        {
            LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
            base.OnDisable();
        }

        /// <summary>Builds the graphic's mesh: its rect as one quad in its colour.</summary>
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            var r = rectTransform.rect;
            Color32 c = color;
            vh.Clear();
            vh.AddVert(new Vector3(r.xMin, r.yMin), c, new Vector2(0f, 0f));
            vh.AddVert(new Vector3(r.xMin, r.yMax), c, new Vector2(0f, 1f));
            vh.AddVert(new Vector3(r.xMax, r.yMax), c, new Vector2(1f, 1f));
            vh.AddVert(new Vector3(r.xMax, r.yMin), c, new Vector2(1f, 0f));
            vh.AddTriangle(0, 1, 2);
            vh.AddTriangle(2, 3, 0);
        }

        /// <summary>The graphic's current mesh, after the mesh modifiers (effects) on its object.</summary>
        internal VertexHelper BuildMesh()
        {
            var vh = new VertexHelper();
            OnPopulateMesh(vh);
            foreach (var c in GetComponents<Component>())
                if (c is IMeshModifier modifier && (!(c is Behaviour b) || b.isActiveAndEnabled))
                    modifier.ModifyMesh(vh);
            verticesDirty = false;
            return vh;
        }

        public virtual void SetNativeSize()
        {
        }

        /// <summary>Whether a raycast at the screen point hits this graphic: every enabled raycast filter and canvas group up the hierarchy must let it through.</summary>
        public virtual bool Raycast(Vector2 sp, Camera eventCamera)
        {
            if (!isActiveAndEnabled)
                return false;
            for (var t = transform; t != null; t = t.parent)
            {
                foreach (var c in t.GetComponents<Component>())
                {
                    if (c is Behaviour b && !b.isActiveAndEnabled)
                        continue;
                    // A canvas group's ignoreParentGroups is not read here, so every group up to a
                    // sorting canvas can block; Unity stops checking outer groups once it meets a
                    // group that ignores its parents.
                    if (c is CanvasGroup group && !group.blocksRaycasts)
                        return false;
                    if (c is ICanvasRaycastFilter filter && !filter.IsRaycastLocationValid(sp, eventCamera))
                        return false;
                }
                // A canvas that sorts on its own stops the walk.
                var canvasHere = t.GetComponent<Canvas>();
                if (canvasHere != null && canvasHere.overrideSorting)
                    break;
            }
            return true;
        }

        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) =>
            CrossFadeColor(targetColor, duration, ignoreTimeScale, useAlpha, true);

        /// <summary>Tints the canvas renderer (at once: nothing is drawn here).</summary>
        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha, bool useRGB)
        {
            var r = canvasRenderer;
            var current = r.GetColor();
            if (useRGB)
            {
                current.r = targetColor.r;
                current.g = targetColor.g;
                current.b = targetColor.b;
            }
            if (useAlpha)
                current.a = targetColor.a;
            r.SetColor(current);
        }

        /// <summary>
        /// In this stub the alpha is set at once, and duration and ignoreTimeScale are ignored;
        /// Unity tweens it over the duration.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => canvasRenderer.SetAlpha(alpha);
    }

    public interface IMaterialModifier
    {
        Material GetModifiedMaterial(Material baseMaterial);
    }

    public interface IMeshModifier
    {
        void ModifyMesh(VertexHelper verts);
    }

    public abstract class MaskableGraphic : Graphic, IMaterialModifier, IClippable
    {
        [System.Serializable]
        public class CullStateChangedEvent : UnityEvent<bool>
        {
        }

        private CullStateChangedEvent cullStateChanged = new CullStateChangedEvent();
        private bool maskableValue = true;
        private RectMask2D parentMask;

        public CullStateChangedEvent onCullStateChanged
        {
            get => cullStateChanged;
            set => cullStateChanged = value;
        }

        public bool maskable
        {
            get => maskableValue;
            set
            {
                if (maskableValue == value)
                    return;
                maskableValue = value;
                SetMaterialDirty();
            }
        }

        public bool isMaskingGraphic { get; set; }

        /// <summary>
        /// In this stub the material is returned unchanged; Unity swaps in a stencil material when
        /// the graphic is maskable and under a Mask.
        /// </summary>
        public virtual Material GetModifiedMaterial(Material baseMaterial) => baseMaterial;

        protected override void OnEnable()
        {
            base.OnEnable();
            UpdateClipParent();
        }

        protected override void OnDisable()
        {
            UpdateClipParent();
            base.OnDisable();
        }

        protected override void OnTransformParentChanged()
        {
            base.OnTransformParentChanged();
            UpdateClipParent();
        }

        private void UpdateClipParent()
        {
            var newParent = maskable && isActiveAndEnabled ? MaskUtilities.GetRectMaskForClippable(this) : null;
            if (parentMask != null && newParent != parentMask)
                parentMask.RemoveClippable(this);
            if (newParent != null)
                newParent.AddClippable(this);
            parentMask = newParent;
        }

        public virtual void RecalculateClipping() => UpdateClipParent();

        /// <summary>
        /// These are empty in this stub. Unity's Cull sets the renderer's cull flag and fires
        /// onCullStateChanged, and its SetClipRect and SetClipSoftness set the renderer's clip rect
        /// and softness.
        /// </summary>
        public virtual void Cull(Rect clipRect, bool validRect)
        {
        }

        public virtual void SetClipRect(Rect clipRect, bool validRect)
        {
        }

        public virtual void SetClipSoftness(Vector2 clipSoftness)
        {
        }

        GameObject IClippable.gameObject => gameObject;
    }
}
