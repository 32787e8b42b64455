// Stand-in for Unity: Transform, the hierarchy (parent, children, sibling order, Find by path) and its position/rotation/scale math.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentRef;
        internal readonly List<Transform> children = new List<Transform>();
        private Vector3 localPositionValue = Vector3.zero;
        private Quaternion localRotationValue = Quaternion.identity;
        private Vector3 localScaleValue = Vector3.one;

        internal Transform()
        {
        }

        public bool hasChanged { get; set; } = true;

        // ---- hierarchy ----

        public Transform parent
        {
            get => parentRef;
            set => SetParent(value, true);
        }

        public Transform root
        {
            get
            {
                var t = this;
                while (t.parentRef != null)
                    t = t.parentRef;
                return t;
            }
        }

        public int childCount => children.Count;

        /// <summary>The child at the index; a placeholder grows the children up to it (named by their index).</summary>
        public Transform GetChild(int index)
        {
            // A placeholder creates numbered children, named "0", "1" and so on, until the index
            // exists, for indexes up to 32; Unity never creates children here and throws for any
            // index out of bounds.
            while (gameObjectRef.placeholder && index >= children.Count && index <= MaxNumberedPlaceholder)
                GrowChild(children.Count.ToString());
            if (index < 0 || index >= children.Count)
                throw new UnityException("Transform child out of bounds");
            return children[index];
        }

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (!IsAlive(p))
                p = null;
            if (ReferenceEquals(p, parentRef))
                return;
            if (p != null && p.IsChildOf(this))
            {
                Debug.LogError("SetParent: a transform can't be parented to its own child");
                return;
            }
            var go = gameObjectRef;
            bool wasActive = go.activeInHierarchy;
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;

            parentRef?.children.Remove(this);
            parentRef = p;
            if (p != null)
            {
                p.children.Add(this);
                if (go.isAsset != p.gameObjectRef.isAsset)
                    EngineLoop.SetAsset(go, p.gameObjectRef.isAsset);
            }
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                if (p != null)
                {
                    var ps = p.lossyScale;
                    localScaleValue = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
                }
                else
                    localScaleValue = scale;
            }
            hasChanged = true;
            bool nowActive = go.activeInHierarchy;
            if (wasActive != nowActive)
                EngineLoop.ActiveChanged(go, nowActive);
        }

        private static float Div(float a, float b) => b == 0f ? a : a / b;

        public bool IsChildOf(Transform p)
        {
            for (var t = this; t != null; t = t.parentRef)
                if (ReferenceEquals(t, p))
                    return true;
            return false;
        }

        public int GetSiblingIndex() => parentRef != null ? parentRef.children.IndexOf(this) : EngineLoop.RootIndex(this);

        public void SetSiblingIndex(int index)
        {
            // A root transform keeps its place in this stub; Unity also reorders root objects
            // within their scene.
            if (parentRef == null)
                return;
            var list = parentRef.children;
            list.Remove(this);
            index = Math.Max(0, Math.Min(index, list.Count));
            list.Insert(index, this);
        }

        public void SetAsFirstSibling() => SetSiblingIndex(0);

        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        /// <summary>Finds a child by name or path "a/b/c" (inactive ones too). On a placeholder the missing steps are made.</summary>
        public Transform Find(string n) => FindPath(n, gameObjectRef.placeholder);

        internal Transform FindPath(string path, bool grow)
        {
            if (path == null)
                return null;
            var t = this;
            foreach (var part in path.Split('/'))
            {
                if (part.Length == 0)
                    continue;
                if (part == "..")
                {
                    t = t.parentRef;
                    if (t == null)
                        return null;
                    continue;
                }
                Transform next = null;
                foreach (var c in t.children)
                    if (IsAlive(c) && c.gameObjectRef.name == part)
                    {
                        next = c;
                        break;
                    }
                if (next == null)
                {
                    // On a placeholder, a missing step is created as a placeholder child when its
                    // name has no trailing number or one of at most 32; Unity's Find never creates
                    // objects and returns null.
                    if (!grow || !t.gameObjectRef.placeholder || NumberOf(part) > MaxNumberedPlaceholder)
                        return null;
                    next = t.GrowChild(part);
                }
                t = next;
            }
            return t;
        }

        private Transform GrowChild(string name)
        {
            var child = new GameObject(name, gameObjectRef.isAsset, true)
            {
                placeholder = true,
                placeholderDepth = gameObjectRef.placeholderDepth
            };
            child.transformRef.SetParent(this, false);
            return child.transformRef;
        }

        /// <summary>A placeholder holds numbered children ("star1", "item_07") up to this number, so a probe for the next one ends.</summary>
        private const int MaxNumberedPlaceholder = 32;

        /// <summary>The number a name ends in, or -1.</summary>
        private static int NumberOf(string name)
        {
            int i = name.Length;
            while (i > 0 && char.IsDigit(name[i - 1]))
                i--;
            return i == name.Length || name.Length - i > 9 ? -1 : int.Parse(name.Substring(i));
        }

        /// <summary>
        /// Enumerates a copy of the children taken when the loop starts; Unity's enumerator reads
        /// the live children by index, so reparenting or destroying children during a loop behaves
        /// differently.
        /// </summary>
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        // ---- local values ----

        public Vector3 localPosition
        {
            get => localPositionValue;
            set { localPositionValue = value; hasChanged = true; }
        }

        public Quaternion localRotation
        {
            get => localRotationValue;
            set { localRotationValue = value.Normalized(); hasChanged = true; }
        }

        public Vector3 localScale
        {
            get => localScaleValue;
            set { localScaleValue = value; hasChanged = true; }
        }

        public Vector3 localEulerAngles
        {
            get => localRotationValue.eulerAngles;
            set => localRotation = Quaternion.Euler(value);
        }

        // ---- world values ----

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                var m = Matrix4x4.TRS(localPositionValue, localRotationValue, localScaleValue);
                return parentRef != null ? parentRef.localToWorldMatrix * m : m;
            }
        }

        public Matrix4x4 worldToLocalMatrix => localToWorldMatrix.inverse;

        public Vector3 position
        {
            get => parentRef != null ? parentRef.localToWorldMatrix.MultiplyPoint3x4(localPositionValue) : localPositionValue;
            set => localPosition = parentRef != null ? parentRef.worldToLocalMatrix.MultiplyPoint3x4(value) : value;
        }

        public Quaternion rotation
        {
            get => parentRef != null ? parentRef.rotation * localRotationValue : localRotationValue;
            set => localRotation = parentRef != null ? Quaternion.Inverse(parentRef.rotation) * value : value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 lossyScale
        {
            get
            {
                if (parentRef == null)
                    return localScaleValue;
                // Multiplies the scales axis by axis and ignores parent rotation; Unity derives
                // lossyScale from the world matrix, so under a rotated parent with uneven scale
                // the results differ.
                return Vector3.Scale(parentRef.lossyScale, localScaleValue);
            }
        }

        public Vector3 right
        {
            get => rotation * Vector3.right;
            set => rotation = Quaternion.FromToRotation(Vector3.right, value);
        }

        public Vector3 up
        {
            get => rotation * Vector3.up;
            set => rotation = Quaternion.FromToRotation(Vector3.up, value);
        }

        public Vector3 forward
        {
            get => rotation * Vector3.forward;
            set => rotation = Quaternion.LookRotation(value);
        }

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }

        public void SetLocalPositionAndRotation(Vector3 localPosition, Quaternion localRotation)
        {
            this.localPosition = localPosition;
            this.localRotation = localRotation;
        }

        public Vector3 TransformPoint(Vector3 p) => localToWorldMatrix.MultiplyPoint3x4(p);
        public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));
        public Vector3 InverseTransformPoint(Vector3 p) => worldToLocalMatrix.MultiplyPoint3x4(p);
        public Vector3 InverseTransformPoint(float x, float y, float z) => InverseTransformPoint(new Vector3(x, y, z));
        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        public Vector3 TransformDirection(float x, float y, float z) => TransformDirection(new Vector3(x, y, z));

        public void Translate(Vector3 translation) => Translate(translation, Space.Self);

        public void Translate(Vector3 translation, Space relativeTo)
        {
            if (relativeTo == Space.World)
                position += translation;
            else
                position += TransformDirection(translation);
        }

        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);
        public void Translate(float x, float y, float z, Space relativeTo) => Translate(new Vector3(x, y, z), relativeTo);
        public void Translate(Vector3 translation, Transform relativeTo) =>
            position += relativeTo != null ? relativeTo.TransformDirection(translation) : translation;

        public void Rotate(Vector3 eulers) => Rotate(eulers, Space.Self);

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            var q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self)
                localRotation = localRotationValue * q;
            else
                rotation = q * rotation;
        }

        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z), Space.Self);
        public void Rotate(float x, float y, float z, Space relativeTo) => Rotate(new Vector3(x, y, z), relativeTo);
        public void Rotate(Vector3 axis, float angle) => Rotate(axis, angle, Space.Self);

        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            if (relativeTo == Space.Self)
                localRotation = localRotationValue * Quaternion.AngleAxis(angle, axis);
            else
                rotation = Quaternion.AngleAxis(angle, axis) * rotation;
        }

        public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
        public void LookAt(Transform target, Vector3 worldUp) => LookAt(target.position, worldUp);
        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            var dir = worldPosition - position;
            if (dir.sqrMagnitude > 0f)
                rotation = Quaternion.LookRotation(dir, worldUp);
        }

        /// <summary>Copies the local values onto a clone (Instantiate); RectTransform adds its own.</summary>
        internal virtual void CopyLocalFrom(Transform source)
        {
            localPositionValue = source.localPositionValue;
            localRotationValue = source.localRotationValue;
            localScaleValue = source.localScaleValue;
        }
    }
}
