// Stand-in for Unity: GameObject (components, active state, tag and layer, Find), with the placeholder rule for prefabs loaded as blanks.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform transformRef;
        private bool activeSelfValue = true;

        /// <summary>A blank stood in for a prefab the stand-in could not load: it grows the children and components its scripts ask for.</summary>
        internal bool placeholder;
        /// <summary>How many placeholder children lie between this one and the loaded blank (bounds the growth of self-referring scripts).</summary>
        internal int placeholderDepth;
        /// <summary>A loaded asset (a prefab), not in any scene: its scripts get no messages.</summary>
        internal bool isAsset;
        internal bool dontDestroyOnLoad;
        internal bool registered;
        internal int sceneHandle;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (var t in components)
                AddComponent(t);
        }

        internal GameObject(string name, bool asAsset, bool rect = false)
        {
            EngineLoop.EnsureContext();
            this.name = name;
            isAsset = asAsset;
            transformRef = rect ? new RectTransform() : new Transform();
            transformRef.gameObjectRef = this;
            components.Add(transformRef);
            if (!asAsset)
                EngineLoop.Register(this);
        }

        public Transform transform => transformRef;
        public GameObject gameObject => this;

        /// <summary>
        /// Any string is accepted, and CompareTag is a plain string comparison. Unity throws when a
        /// tag that is not defined in the project is set.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is kept. Unity accepts only layers 0 to 31 and logs an error for others.
        /// </summary>
        public int layer { get; set; }
        public bool isStatic { get; set; }

        public Scene scene => new Scene(SceneManager.HandleOf(this));

        public bool CompareTag(string tag) => this.tag == tag;

        // ---- active state ----

        public bool activeSelf => activeSelfValue;

        /// <summary>Sets activeSelf without messages (Instantiate builds the clone inactive, then activates it).</summary>
        internal void SetActiveSilently(bool value) => activeSelfValue = value;

        public bool activeInHierarchy
        {
            get
            {
                if (!activeSelfValue || isAsset || destroyed)
                    return false;
                var p = transformRef.parentRef;
                return p == null || p.gameObjectRef.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value)
                return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            bool now = activeInHierarchy;
            if (was != now)
                EngineLoop.ActiveChanged(this, now);
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType) => EngineLoop.AddComponent(this, componentType, true);

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (IsAlive(c) && type.IsInstanceOfType(c))
                    return c;
            // Where no live component matches, Unity returns null. Here a placeholder object adds
            // one through Grow instead, and other objects still get null.
            return Grow(type);
        }

        public Component GetComponent(string type)
        {
            foreach (var c in components)
                if (IsAlive(c) && c.GetType().Name == type)
                    return c;
            return null;
        }

        public bool TryGetComponent<T>(out T component)
        {
            component = default;
            foreach (var c in components)
                if (IsAlive(c) && c is T t)
                {
                    component = t;
                    return true;
                }
            return false;
        }

        public bool TryGetComponent(Type type, out Component component)
        {
            foreach (var c in components)
                if (IsAlive(c) && type.IsInstanceOfType(c))
                {
                    component = c;
                    return true;
                }
            component = null;
            return false;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            GetComponents(list);
            return list.ToArray();
        }

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            foreach (var c in components)
                if (IsAlive(c) && c is T t)
                    results.Add(t);
        }

        public void GetComponents(Type type, List<Component> results)
        {
            results.Clear();
            results.AddRange(GetComponents(type));
        }

        public Component[] GetComponents(Type type)
        {
            var list = new List<Component>();
            foreach (var c in components)
                if (IsAlive(c) && type.IsInstanceOfType(c))
                    list.Add(c);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);

        public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            var found = FindInChildren(type, includeInactive);
            // Unlike Unity, which gives null when nothing in the subtree matches, a placeholder
            // adds the component to itself here.
            return found ?? Grow(type);
        }

        private Component FindInChildren(Type type, bool includeInactive)
        {
            if (includeInactive || activeInHierarchy || isAsset)
            {
                foreach (var c in components)
                    if (IsAlive(c) && type.IsInstanceOfType(c))
                        return c;
            }
            foreach (var child in transformRef.children)
            {
                if (!IsAlive(child))
                    continue;
                var found = child.gameObjectRef.FindInChildren(type, includeInactive);
                if (found != null)
                    return found;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            GetComponentsInChildren(includeInactive, list);
            return list.ToArray();
        }

        public void GetComponentsInChildren<T>(List<T> results) => GetComponentsInChildren(false, results);

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            CollectInChildren(includeInactive, results);
            // Unity leaves the list empty when no component matches. Here a placeholder first
            // makes its children add the type, then collects again.
            if (results.Count == 0 && GrowInChildren(typeof(T)))
                CollectInChildren(includeInactive, results);
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var list = new List<Component>();
            CollectInChildren(includeInactive, list);
            // The same placeholder growth as in the generic overload applies here. Unity would
            // return an empty array.
            if (!list.Exists(type.IsInstanceOfType) && GrowInChildren(type))
            {
                list.Clear();
                CollectInChildren(includeInactive, list);
            }
            return list.FindAll(type.IsInstanceOfType).ToArray();
        }

        /// <summary>The placeholder rule for a group: a blank prefab's children (the group's members) add the component asked of them all.</summary>
        private bool GrowInChildren(Type type)
        {
            if (!placeholder || destroyed)
                return false;
            bool grown = false;
            foreach (var child in transformRef.children.ToArray())
                if (IsAlive(child) && child.gameObjectRef.Grow(type) != null)
                    grown = true;
            return grown;
        }

        private void CollectInChildren<T>(bool includeInactive, List<T> results)
        {
            if (!includeInactive && !activeInHierarchy && !isAsset)
                return;
            foreach (var c in components)
                if (IsAlive(c) && c is T t)
                    results.Add(t);
            foreach (var child in transformRef.children)
                if (IsAlive(child))
                    child.gameObjectRef.CollectInChildren(includeInactive, results);
        }

        public T GetComponentInParent<T>() => GetComponentInParent<T>(false);

        public T GetComponentInParent<T>(bool includeInactive) => (T)(object)GetComponentInParent(typeof(T), includeInactive);

        public Component GetComponentInParent(Type type, bool includeInactive = false)
        {
            for (var t = transformRef; t != null; t = t.parentRef)
            {
                var go = t.gameObjectRef;
                if (!includeInactive && !go.activeInHierarchy && !go.isAsset)
                    continue;
                foreach (var c in go.components)
                    if (IsAlive(c) && type.IsInstanceOfType(c))
                        return c;
            }
            return null;
        }

        /// <summary>The placeholder rule: a blank prefab adds the component its scripts ask for.</summary>
        private Component Grow(Type type)
        {
            type = PlaceholderType(type);
            if (!placeholder || destroyed || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface
                || type.ContainsGenericParameters || typeof(Transform).IsAssignableFrom(type) || SecondLayoutGroup(type))
                return null;
            return EngineLoop.AddComponent(this, type, true, true);
        }

        /// <summary>
        /// A layout group asked for where the object holds another kind (a grid beside a horizontal layout group): Unity
        /// keeps one layout group an object, so the asker finds none.
        /// </summary>
        private bool SecondLayoutGroup(Type type) =>
            typeof(UI.LayoutGroup).IsAssignableFrom(type) && components.Exists(c => !c.destroyed && c is UI.LayoutGroup);

        /// <summary>The component a placeholder holds for an abstract UI type: a text is a TextMeshProUGUI, another graphic an Image.</summary>
        internal static Type PlaceholderType(Type type)
        {
            if (type == typeof(TMPro.TMP_Text))
                return typeof(TMPro.TextMeshProUGUI);
            if (type == typeof(UI.Graphic) || type == typeof(UI.MaskableGraphic))
                return typeof(UI.Image);
            return type;
        }

        // ---- find ----

        /// <summary>Finds an active GameObject by name, or by path ("a/b/c", "/root/child").</summary>
        public static GameObject Find(string name)
        {
            if (name == null)
                return null;
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string rootName = slash < 0 ? path : path.Substring(0, slash);
                foreach (var go in EngineLoop.LiveGameObjects())
                {
                    if (go.transformRef.parentRef != null || go.name != rootName || !go.activeInHierarchy)
                        continue;
                    var t = slash < 0 ? go.transformRef : go.transformRef.FindPath(path.Substring(slash + 1), false);
                    if (t != null && t.gameObjectRef.activeInHierarchy)
                        return t.gameObjectRef;
                }
                return null;
            }
            foreach (var go in EngineLoop.LiveGameObjects())
                if (go.name == name && go.activeInHierarchy)
                    return go;
            return null;
        }

    }
}
