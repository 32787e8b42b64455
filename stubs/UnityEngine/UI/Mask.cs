// Stand-in for Unity: UnityEngine.UI.Mask, RectMask2D, MaskUtilities and IClippable: masking limits raycasts to the mask's rect; clipping is bookkeeping (nothing is drawn).
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public interface IClippable
    {
        GameObject gameObject { get; }
        RectTransform rectTransform { get; }
        void RecalculateClipping();
        void Cull(Rect clipRect, bool validRect);
        void SetClipRect(Rect value, bool validRect);
        void SetClipSoftness(Vector2 clipSoftness);
    }

    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    public class Mask : UIBehaviour, ICanvasRaycastFilter, IMaterialModifier
    {
        private bool showMaskGraphicValue = true;

        public RectTransform rectTransform => transform as RectTransform;

        public bool showMaskGraphic
        {
            get => showMaskGraphicValue;
            set => showMaskGraphicValue = value;
        }

        public Graphic graphic => GetComponent<Graphic>();

        public virtual bool MaskEnabled() => IsActive() && graphic != null;

        /// <summary>A point counts only inside the mask's rect.</summary>
        public virtual bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
        {
            if (!isActiveAndEnabled)
                return true;
            return RectTransformUtility.RectangleContainsScreenPoint(rectTransform, sp, eventCamera);
        }

        /// <summary>
        /// The material comes back unchanged, unlike Unity's Mask, which returns a stencil material
        /// so that children are drawn only inside the mask graphic.
        /// </summary>
        public virtual Material GetModifiedMaterial(Material baseMaterial) => baseMaterial;
    }

    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    public class RectMask2D : UIBehaviour, ICanvasRaycastFilter
    {
        /// <summary>
        /// Clippables are only recorded here, unlike Unity's RectMask2D, which clips its targets
        /// each frame. Padding and softness are stored but never applied, and no clip rect or cull
        /// is ever sent to the targets.
        /// </summary>
        private readonly HashSet<IClippable> clipTargets = new HashSet<IClippable>();

        public Vector4 padding { get; set; }
        public Vector2Int softness { get; set; }

        public RectTransform rectTransform => transform as RectTransform;

        /// <summary>The mask's rect in the space of its canvas.</summary>
        public Rect canvasRect
        {
            get
            {
                var corners = new Vector3[4];
                rectTransform.GetWorldCorners(corners);
                var c = GetComponentInParent<Canvas>();
                if (c != null)
                    for (int i = 0; i < 4; i++)
                        corners[i] = c.transform.InverseTransformPoint(corners[i]);
                return new Rect(corners[0].x, corners[0].y, corners[2].x - corners[0].x, corners[2].y - corners[0].y);
            }
        }

        public void AddClippable(IClippable clippable)
        {
            if (clippable != null)
                clipTargets.Add(clippable);
        }

        public void RemoveClippable(IClippable clippable)
        {
            if (clippable != null)
                clipTargets.Remove(clippable);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            foreach (var c in new List<IClippable>(clipTargets))
                c.RecalculateClipping();
            clipTargets.Clear();
        }

        public virtual bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
        {
            if (!isActiveAndEnabled)
                return true;
            return RectTransformUtility.RectangleContainsScreenPoint(rectTransform, sp, eventCamera);
        }
    }

    public static class MaskUtilities
    {
        /// <summary>The nearest active RectMask2D at or above the clippable (not the clippable itself), up to a canvas that sorts on its own.</summary>
        public static RectMask2D GetRectMaskForClippable(IClippable clippable)
        {
            if (clippable == null || clippable.gameObject == null)
                return null;
            for (var t = clippable.gameObject.transform; t != null; t = t.parent)
            {
                var mask = t.GetComponent<RectMask2D>();
                if (mask != null && !ReferenceEquals(mask, clippable) && mask.IsActive())
                    return mask;
                var canvas = t.GetComponent<Canvas>();
                if (canvas != null && canvas.overrideSorting && t != clippable.gameObject.transform)
                    return null;
            }
            return null;
        }
    }
}
