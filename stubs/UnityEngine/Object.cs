// Stand-in for Unity: UnityEngine.Object, the base of every engine object (name, instance id, Unity's null after Destroy, Instantiate/Destroy/Find).
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags
    {
        None = 0,
        HideInHierarchy = 1,
        HideInInspector = 2,
        DontSaveInEditor = 4,
        NotEditable = 8,
        DontSaveInBuild = 16,
        DontUnloadUnusedAsset = 32,
        DontSave = 52,
        HideAndDontSave = 61
    }

    public class Object
    {
        private static int nextInstanceId;
        private int instanceId = System.Threading.Interlocked.Increment(ref nextInstanceId);
        private string objectName = "";

        /// <summary>Set once the object is destroyed: it then compares equal to null, as in Unity.</summary>
        internal bool destroyed;

        public virtual string name
        {
            get => objectName;
            set => objectName = value ?? "";
        }

        public HideFlags hideFlags { get; set; }

        public int GetInstanceID() => instanceId;

        /// <summary>A field-for-field copy with its own instance id (Instantiate of an asset).</summary>
        internal Object ShallowClone()
        {
            var copy = (Object)MemberwiseClone();
            copy.instanceId = System.Threading.Interlocked.Increment(ref nextInstanceId);
            copy.destroyed = false;
            return copy;
        }

        internal static bool IsAlive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = !IsAlive(x), yNull = !IsAlive(y);
            if (xNull || yNull)
                return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);

        public static implicit operator bool(Object o) => IsAlive(o);

        public override bool Equals(object other)
        {
            if (other is Object o)
                return this == o;
            return other == null && destroyed;
        }

        public override int GetHashCode() => instanceId;

        public override string ToString() => $"{name} ({GetType().FullName})";

        // ---- Destroy ----

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t)
        {
            if (!IsAlive(obj))
                return;
            EngineLoop.QueueDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj) => DestroyImmediate(obj, false);

        /// <summary>
        /// allowDestroyingAssets is ignored in this stub, and every live object goes to
        /// EngineLoop.DestroyNow. Unity reports an error and keeps an asset unless the flag is
        /// true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (!IsAlive(obj))
                return;
            EngineLoop.DestroyNow(obj);
        }

        /// <summary>
        /// For an object that is not a root, this stub marks the root GameObject of its hierarchy
        /// instead. Unity logs a warning for such an object rather than keeping its root. A target
        /// that is neither a GameObject nor a Component is silently ignored here.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (!IsAlive(go))
                return;
            go.transform.root.gameObject.dontDestroyOnLoad = true;
        }

        /// <summary>Called when the object is destroyed; engine types that own more override it.</summary>
        internal virtual void OnDestroyed()
        {
        }

        // ---- Instantiate ----

        public static Object Instantiate(Object original) => ObjectCloner.Clone(original, null, false, null, null);

        public static Object Instantiate(Object original, Transform parent) => ObjectCloner.Clone(original, parent, false, null, null);

        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) =>
            ObjectCloner.Clone(original, parent, instantiateInWorldSpace, null, null);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            ObjectCloner.Clone(original, null, true, position, rotation);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) =>
            ObjectCloner.Clone(original, parent, true, position, rotation);

        public static T Instantiate<T>(T original) where T : Object => (T)ObjectCloner.Clone(original, null, false, null, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)ObjectCloner.Clone(original, parent, false, null, null);

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object =>
            (T)ObjectCloner.Clone(original, parent, worldPositionStays, null, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)ObjectCloner.Clone(original, null, true, position, rotation);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            (T)ObjectCloner.Clone(original, parent, true, position, rotation);

        // ---- Find ----

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T), false);

        public static T FindObjectOfType<T>(bool includeInactive) where T : Object => (T)FindObjectOfType(typeof(T), includeInactive);

        public static Object FindObjectOfType(Type type) => FindObjectOfType(type, false);

        public static Object FindObjectOfType(Type type, bool includeInactive)
        {
            foreach (var o in EngineLoop.FindLive(type, includeInactive))
                return o;
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType<T>(false);

        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
        {
            var list = new List<T>();
            foreach (var o in EngineLoop.FindLive(typeof(T), includeInactive))
                list.Add((T)o);
            return list.ToArray();
        }

        public static Object[] FindObjectsOfType(Type type) => new List<Object>(EngineLoop.FindLive(type, false)).ToArray();
    }
}
