// Stand-in for Unity: UnityEngine.UI.LayoutRebuilder: a layout pass (sizes bottom-up, then rects top-down, width before height), at once or for marked layouts after LateUpdate.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine.UI
{
    public class LayoutRebuilder
    {
        private static readonly List<RectTransform> pending = new List<RectTransform>();
        private static bool hooked;

        /// <summary>Lays out the hierarchy under the root now.</summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            if (layoutRoot == null || !layoutRoot.gameObject.activeInHierarchy)
                return;
            Calculate(layoutRoot, e => e.CalculateLayoutInputHorizontal());
            Control(layoutRoot, c => c.SetLayoutHorizontal());
            Calculate(layoutRoot, e => e.CalculateLayoutInputVertical());
            Control(layoutRoot, c => c.SetLayoutVertical());
        }

        /// <summary>Queues the layout that the rect belongs to (up through its layout groups) for this frame's layout pass.</summary>
        public static void MarkLayoutForRebuild(RectTransform rect)
        {
            if (rect == null || rect.gameObject == null || !rect.gameObject.activeInHierarchy)
                return;
            var root = rect;
            for (var p = rect.parent as RectTransform; p != null; p = p.parent as RectTransform)
            {
                if (!HasEnabled<ILayoutGroup>(p))
                    break;
                root = p;
            }
            if (root == rect && !HasEnabled<ILayoutController>(rect))
                return;
            if (!pending.Contains(root))
                pending.Add(root);
            if (!hooked)
            {
                hooked = true;
                EngineLoop.LateUpdateHook += RunPending;
            }
        }

        private static void RunPending()
        {
            if (pending.Count == 0)
                return;
            var roots = pending.ToArray();
            pending.Clear();
            foreach (var root in roots)
                if (root != null)
                    ForceRebuildLayoutImmediate(root);
        }

        private static bool HasEnabled<T>(Component c)
        {
            foreach (var comp in c.GetComponents<Component>())
                if (comp is T && (!(comp is Behaviour b) || b.isActiveAndEnabled))
                    return true;
            return false;
        }

        // Children first, so a group knows its children's sizes.
        private static void Calculate(RectTransform rect, Action<ILayoutElement> action)
        {
            if (rect == null || !rect.gameObject.activeInHierarchy)
                return;
            // Unity descends only into objects that carry an enabled layout element or layout
            // group; here every active child is visited.
            for (int i = 0; i < rect.childCount; i++)
                Calculate(rect.GetChild(i) as RectTransform, action);
            foreach (var c in rect.GetComponents<Component>())
                if (c is ILayoutElement e && (!(c is Behaviour b) || b.isActiveAndEnabled))
                    action(e);
        }

        // Self controllers (fitters) first, then the groups, then the children.
        private static void Control(RectTransform rect, Action<ILayoutController> action)
        {
            if (rect == null || !rect.gameObject.activeInHierarchy)
                return;
            var comps = rect.GetComponents<Component>();
            foreach (var c in comps)
                if (c is ILayoutSelfController s && (!(c is Behaviour b) || b.isActiveAndEnabled))
                    action(s);
            foreach (var c in comps)
                if (c is ILayoutController lc && !(c is ILayoutSelfController) && (!(c is Behaviour b) || b.isActiveAndEnabled))
                    action(lc);
            // Unity descends only from objects that have an enabled layout controller; here every
            // active child is visited, so a controller under a plain object still runs.
            for (int i = 0; i < rect.childCount; i++)
                Control(rect.GetChild(i) as RectTransform, action);
        }
    }
}
