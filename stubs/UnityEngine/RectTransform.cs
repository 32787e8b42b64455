// Stand-in for Unity: RectTransform, the UI rectangle (anchors, pivot, sizeDelta, anchoredPosition, rect) worked out from its parent's rect.
using UnityEngine.StandIn;

namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal = 0,
            Vertical = 1
        }

        public enum Edge
        {
            Left = 0,
            Right = 1,
            Top = 2,
            Bottom = 3
        }

        private Vector2 anchorMinValue = new Vector2(0.5f, 0.5f);
        private Vector2 anchorMaxValue = new Vector2(0.5f, 0.5f);
        private Vector2 pivotValue = new Vector2(0.5f, 0.5f);
        private Vector2 sizeDeltaValue = new Vector2(100f, 100f);

        internal RectTransform()
        {
        }

        private Rect ParentRect => parentRef is RectTransform p ? p.rect : new Rect(0f, 0f, 0f, 0f);

        // The point in the parent's space the anchored position counts from.
        private Vector2 AnchorReference
        {
            get
            {
                var pr = ParentRect;
                var a = anchorMinValue + Vector2.Scale(anchorMaxValue - anchorMinValue, pivotValue);
                return pr.min + Vector2.Scale(pr.size, a);
            }
        }

        public Rect rect
        {
            get
            {
                Vector2 size;
                if (!(parentRef is RectTransform) && gameObjectRef.TryGetComponent(out Canvas canvas) && canvas.renderMode != RenderMode.WorldSpace)
                {
                    // A root screen-space canvas covers the screen, in its own (scaled) units.
                    float scale = canvas.scaleFactor > 0f ? canvas.scaleFactor : 1f;
                    size = new Vector2(Screen.width / scale, Screen.height / scale);
                }
                else
                    size = Vector2.Scale(ParentRect.size, anchorMaxValue - anchorMinValue) + sizeDeltaValue;
                // Unity drives a root screen-space canvas, so its sizeDelta also reads as the
                // screen size over the scale factor; here only rect gives that size, and sizeDelta
                // keeps whatever was last set.
                return new Rect(-pivotValue.x * size.x, -pivotValue.y * size.y, size.x, size.y);
            }
        }

        public Vector2 anchorMin
        {
            get => anchorMinValue;
            set { var ap = anchoredPosition; anchorMinValue = value; anchoredPosition = ap; }
        }

        public Vector2 anchorMax
        {
            get => anchorMaxValue;
            set { var ap = anchoredPosition; anchorMaxValue = value; anchoredPosition = ap; }
        }

        public Vector2 pivot
        {
            get => pivotValue;
            set { var ap = anchoredPosition; pivotValue = value; anchoredPosition = ap; }
        }

        public Vector2 sizeDelta
        {
            get => sizeDeltaValue;
            set => sizeDeltaValue = value;
        }

        public Vector2 anchoredPosition
        {
            get => (Vector2)localPosition - AnchorReference;
            set
            {
                var p = value + AnchorReference;
                localPosition = new Vector3(p.x, p.y, localPosition.z);
            }
        }

        public Vector3 anchoredPosition3D
        {
            get
            {
                var ap = anchoredPosition;
                return new Vector3(ap.x, ap.y, localPosition.z);
            }
            set
            {
                var p = (Vector2)value + AnchorReference;
                localPosition = new Vector3(p.x, p.y, value.z);
            }
        }

        public Vector2 offsetMin
        {
            get => anchoredPosition - Vector2.Scale(sizeDeltaValue, pivotValue);
            set
            {
                var offset = value - offsetMin;
                var ap = anchoredPosition;
                sizeDeltaValue -= offset;
                anchoredPosition = ap + Vector2.Scale(offset, Vector2.one - pivotValue);
            }
        }

        public Vector2 offsetMax
        {
            get => anchoredPosition + Vector2.Scale(sizeDeltaValue, Vector2.one - pivotValue);
            set
            {
                var offset = value - offsetMax;
                var ap = anchoredPosition;
                sizeDeltaValue += offset;
                anchoredPosition = ap + Vector2.Scale(offset, pivotValue);
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            int i = (int)axis;
            var sd = sizeDeltaValue;
            sd[i] = size - ParentRect.size[i] * (anchorMaxValue[i] - anchorMinValue[i]);
            sizeDeltaValue = sd;
        }

        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            int axis = edge == Edge.Top || edge == Edge.Bottom ? 1 : 0;
            bool fromMax = edge == Edge.Top || edge == Edge.Right;
            float anchor = fromMax ? 1f : 0f;
            var ap = anchoredPosition;
            var min = anchorMinValue;
            var max = anchorMaxValue;
            min[axis] = anchor;
            max[axis] = anchor;
            anchorMinValue = min;
            anchorMaxValue = max;
            var sd = sizeDeltaValue;
            sd[axis] = size;
            sizeDeltaValue = sd;
            ap[axis] = fromMax ? -inset - size * (1f - pivotValue[axis]) : inset + size * pivotValue[axis];
            anchoredPosition = ap;
        }

        /// <summary>
        /// Unity logs an error and returns when the array is null or holds fewer than four
        /// elements; this stub throws instead.
        /// </summary>
        public void GetLocalCorners(Vector3[] fourCornersArray)
        {
            var r = rect;
            fourCornersArray[0] = new Vector3(r.xMin, r.yMin, 0f);
            fourCornersArray[1] = new Vector3(r.xMin, r.yMax, 0f);
            fourCornersArray[2] = new Vector3(r.xMax, r.yMax, 0f);
            fourCornersArray[3] = new Vector3(r.xMax, r.yMin, 0f);
        }

        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            GetLocalCorners(fourCornersArray);
            var m = localToWorldMatrix;
            for (int i = 0; i < 4; i++)
                fourCornersArray[i] = m.MultiplyPoint3x4(fourCornersArray[i]);
        }

        internal override void CopyLocalFrom(Transform source)
        {
            base.CopyLocalFrom(source);
            if (source is RectTransform r)
            {
                anchorMinValue = r.anchorMinValue;
                anchorMaxValue = r.anchorMaxValue;
                pivotValue = r.pivotValue;
                sizeDeltaValue = r.sizeDeltaValue;
            }
        }

        /// <summary>AddComponent&lt;RectTransform&gt;: the GameObject's Transform becomes a RectTransform in the same place of the hierarchy.</summary>
        internal static void Replace(GameObject go)
        {
            var old = go.transformRef;
            var rt = new RectTransform { gameObjectRef = go };
            rt.CopyLocalFrom(old);
            rt.parentRef = old.parentRef;
            if (old.parentRef != null)
            {
                int i = old.parentRef.children.IndexOf(old);
                old.parentRef.children[i] = rt;
            }
            foreach (var c in old.children)
            {
                rt.children.Add(c);
                c.parentRef = rt;
            }
            old.children.Clear();
            go.transformRef = rt;
            go.components[0] = rt;
            old.destroyed = true;
        }
    }
}
