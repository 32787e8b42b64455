// Stand-in for Unity: Instantiate, a deep copy of a hierarchy and its components' serialized state, with references inside the copy remapped.
using System;
using System.Collections.Generic;

namespace UnityEngine.StandIn
{
    /// <summary>
    /// Copies a GameObject with its whole hierarchy, or copies a component's whole GameObject and
    /// returns that component's copy, or makes a shallow copy of any other Object. CloneObjects
    /// first builds inactive GameObjects and Transforms depth-first and maps each source to its
    /// copy. Every live non-Transform component is then created before any state is copied, so
    /// references into the copied hierarchy are remapped through that map. Last, the root is
    /// parented and placed, and only if it ends up active in the hierarchy is the engine loop told.
    /// </summary>
    internal static class ObjectCloner
    {
        public static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (!Object.IsAlive(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            if (!Object.IsAlive(parent))
                parent = null;
            switch (original)
            {
                case GameObject go:
                    return CloneHierarchy(go, parent, worldPositionStays, position, rotation, out _);
                case Component c:
                    CloneHierarchy(c.gameObjectRef, parent, worldPositionStays, position, rotation, out var map);
                    return map[c];
                default:
                    var copy = original.ShallowClone();
                    copy.name = original.name + "(Clone)";
                    if (!(original.GetType().Assembly == typeof(Object).Assembly))
                        SerializedFields.Copy(original, copy, null);
                    return copy;
            }
        }

        private static GameObject CloneHierarchy(GameObject source, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation,
            out Dictionary<Object, Object> map)
        {
            map = new Dictionary<Object, Object>();
            var pairs = new List<(GameObject from, GameObject to)>();
            var root = CloneObjects(source, null, map, pairs);
            root.name = source.name + "(Clone)";

            // Components: made (constructors run) before any state is copied, so references between them can be remapped.
            var componentPairs = new List<(Component from, Component to)>();
            foreach (var (from, to) in pairs)
                foreach (var c in from.components)
                {
                    if (c.destroyed || c is Transform)
                        continue;
                    var copy = EngineLoop.Create(c.GetType(), to);
                    to.components.Add(copy);
                    map[c] = copy;
                    componentPairs.Add((c, copy));
                }
            foreach (var (from, to) in componentPairs)
            {
                SerializedFields.Copy(from, to, map);
                if (from is Behaviour b)
                    ((Behaviour)to).SetEnabledSilently(b.enabled);
                if (to is MonoBehaviour mb)
                    EngineLoop.RegisterBehaviour(mb);
            }

            // Place the root.
            var srcT = source.transformRef;
            var rootT = root.transformRef;
            Vector3 worldPos = srcT.position;
            Quaternion worldRot = srcT.rotation;
            if (parent != null)
            {
                rootT.parentRef = parent;
                parent.children.Add(rootT);
            }
            if (position.HasValue)
            {
                rootT.position = position.Value;
                rootT.rotation = rotation ?? Quaternion.identity;
            }
            else if (parent == null || worldPositionStays)
            {
                rootT.position = worldPos;
                rootT.rotation = worldRot;
            }

            root.SetActiveSilently(source.activeSelf);
            if (root.activeInHierarchy)
                EngineLoop.ActiveChanged(root, true);
            return root;
        }

        // The GameObjects and Transforms of the hierarchy, all inactive for now.
        private static GameObject CloneObjects(GameObject source, Transform parent, Dictionary<Object, Object> map, List<(GameObject, GameObject)> pairs)
        {
            var go = new GameObject(source.name, false, source.transformRef is RectTransform)
            {
                tag = source.tag,
                layer = source.layer,
                placeholder = source.placeholder,
                placeholderDepth = source.placeholderDepth
            };
            go.SetActiveSilently(parent == null ? false : source.activeSelf);
            go.transformRef.CopyLocalFrom(source.transformRef);
            if (parent != null)
            {
                go.transformRef.parentRef = parent;
                parent.children.Add(go.transformRef);
            }
            map[source] = go;
            map[source.transformRef] = go.transformRef;
            pairs.Add((source, go));
            foreach (var child in source.transformRef.children)
                if (!child.destroyed)
                    CloneObjects(child.gameObjectRef, go.transformRef, map, pairs);
            return go;
        }
    }
}
