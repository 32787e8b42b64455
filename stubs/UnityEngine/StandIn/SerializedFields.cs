// Stand-in for Unity: which script fields Unity serializes, their initial values (empty strings, lists, arrays, [Serializable] objects) and their copying in Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine.StandIn
{
    internal static class SerializedFields
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private const int MaxDepth = 7;
        private static readonly Assembly engine = typeof(Object).Assembly;
        private static readonly Dictionary<Type, FieldInfo[]> serializedCache = new Dictionary<Type, FieldInfo[]>();
        private static readonly Dictionary<Type, FieldInfo[]> allCache = new Dictionary<Type, FieldInfo[]>();

        private static bool IsEngineBase(Type t) =>
            t == null || t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
            || t == typeof(Transform) || t == typeof(ScriptableObject);

        /// <summary>The fields Unity serializes: public or [SerializeField], not static, readonly or [NonSerialized], of a serializable type.</summary>
        public static FieldInfo[] Serialized(Type type)
        {
            lock (serializedCache)
            {
                if (serializedCache.TryGetValue(type, out var fields))
                    return fields;
                var list = new List<FieldInfo>();
                for (var t = type; !IsEngineBase(t); t = t.BaseType)
                    foreach (var f in t.GetFields(Flags))
                        if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                            && IsSerializableType(f.FieldType, 0))
                            list.Add(f);
                fields = list.ToArray();
                serializedCache[type] = fields;
                return fields;
            }
        }

        /// <summary>Every instance field below the engine's base classes (used for the stand-in's own component types).</summary>
        private static FieldInfo[] All(Type type)
        {
            lock (allCache)
            {
                if (allCache.TryGetValue(type, out var fields))
                    return fields;
                var list = new List<FieldInfo>();
                for (var t = type; !IsEngineBase(t); t = t.BaseType)
                    list.AddRange(t.GetFields(Flags));
                fields = list.ToArray();
                allCache[type] = fields;
                return fields;
            }
        }

        private static bool IsSerializableType(Type t, int depth)
        {
            if (depth > 2)
                return false;
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
                return true;
            // Unity serializes no field typed System.Object (it stays null).
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsPointer || t.IsInterface || t == typeof(object))
                return false;
            if (t.IsArray)
                return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType(), depth + 1);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return IsSerializableType(t.GetGenericArguments()[0], depth + 1);
            if (t.IsValueType)
                return t.IsSerializable || t.Assembly == engine;
            return t.IsSerializable && !t.IsAbstract && !typeof(IDictionary).IsAssignableFrom(t);
        }

        private static bool IsPlainSerializableClass(Type t) =>
            t.IsClass && t != typeof(string) && !t.IsArray && !typeof(Object).IsAssignableFrom(t) && t.IsSerializable && !t.IsAbstract
            && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) && !typeof(Delegate).IsAssignableFrom(t);

        // ---- initial values ----

        /// <summary>As Unity's serializer leaves a new script: no null string, list, array or [Serializable] object in a serialized field.</summary>
        public static void Initialize(object target) => Initialize(target, 0);

        private static void Initialize(object target, int depth)
        {
            if (depth > MaxDepth)
                return;
            foreach (var f in Serialized(target.GetType()))
            {
                if (f.GetValue(target) != null)
                    continue;
                var t = f.FieldType;
                object value = null;
                if (t == typeof(string))
                    value = "";
                else if (t.IsArray)
                    value = Array.CreateInstance(t.GetElementType(), 0);
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                    value = Activator.CreateInstance(t);
                else if (IsPlainSerializableClass(t) && depth < MaxDepth)
                {
                    value = New(t);
                    if (value != null)
                        Initialize(value, depth + 1);
                }
                if (value != null)
                    f.SetValue(target, value);
            }
        }

        private static object New(Type t)
        {
            try
            {
                return Activator.CreateInstance(t, true);
            }
            catch (Exception)
            {
                try
                {
                    return RuntimeHelpers.GetUninitializedObject(t);
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        // ---- placeholders ----

        /// <summary>
        /// On a placeholder prefab, a script's empty references to GameObjects and components become placeholder children
        /// named after the field (or the ancestor's, for a script an ancestor holds), and empty asset references become blank
        /// assets, so the script finds what its prefab held.
        /// </summary>
        public static void FillPlaceholderReferences(MonoBehaviour mb)
        {
            var go = mb.gameObjectRef;
            if (go.placeholderDepth >= 4)
                return;
            foreach (var f in Serialized(mb.GetType()))
            {
                // A field hidden from the inspector was set by nobody in the prefab: it stays empty.
                if (f.IsDefined(typeof(HideInInspector), false))
                    continue;
                // An empty array of objects the prefab held (a building's stage timelines) holds one placeholder.
                if (f.FieldType.IsArray && f.GetValue(mb) is Array { Length: 0 } && PlaceholderChild(go, f.Name, f.FieldType.GetElementType()) is object element)
                {
                    var one = Array.CreateInstance(f.FieldType.GetElementType(), 1);
                    one.SetValue(element, 0);
                    f.SetValue(mb, one);
                    continue;
                }
                var t = GameObject.PlaceholderType(f.FieldType);
                if (!typeof(Object).IsAssignableFrom(t) || t.IsAbstract || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
                    || t.ContainsGenericParameters || f.GetValue(mb) is Object existing && Object.IsAlive(existing))
                    continue;
                object value;
                // A reference to a script that an ancestor holds (a panel's parent panel) points there.
                if (typeof(Component).IsAssignableFrom(t) && t.Assembly != engine && go.GetComponentInParent(t, true) is Component held)
                    value = held;
                else if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
                    value = PlaceholderChild(go, f.Name, t);
                else
                    value = Assets.Blank(t, f.Name);
                if (value != null)
                    f.SetValue(mb, value);
            }
        }

        /// <summary>A placeholder child named after the field, or the component of type t on it; null for a type no placeholder holds.</summary>
        private static object PlaceholderChild(GameObject go, string fieldName, Type t)
        {
            t = GameObject.PlaceholderType(t);
            if (t != typeof(GameObject) && (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract || t == typeof(Component) || t == typeof(Behaviour)
                || t == typeof(MonoBehaviour) || t.ContainsGenericParameters))
                return null;
            string childName = fieldName.TrimStart('_');
            if (childName.StartsWith("m_"))
                childName = childName.Substring(2);
            var child = new GameObject(childName, go.isAsset, true)
            {
                placeholder = true,
                placeholderDepth = go.placeholderDepth + 1
            };
            child.transformRef.SetParent(go.transformRef, false);
            return t == typeof(GameObject) ? child : (object)child.GetComponent(t);
        }

        // ---- copying (Instantiate) ----

        /// <summary>Copies a component's state onto its clone: serialized fields for scripts, all fields for the stand-in's own types.</summary>
        public static void Copy(object source, object target, Dictionary<Object, Object> map)
        {
            var type = source.GetType();
            if (type.Assembly == engine)
            {
                foreach (var f in All(type))
                {
                    if (f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType) || IsEventType(f.FieldType))
                        continue;
                    f.SetValue(target, CopyValue(f.GetValue(source), map, 0, true));
                }
            }
            else
            {
                // A script built on a stand-in type (UI, ...) copies the stand-in's part as well.
                for (var t = type.BaseType; !IsEngineBase(t); t = t.BaseType)
                    if (t.Assembly == engine)
                    {
                        foreach (var f in All(t))
                            if (!f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType) && !IsEventType(f.FieldType))
                                f.SetValue(target, CopyValue(f.GetValue(source), map, 0, true));
                        break;
                    }
                foreach (var f in Serialized(type))
                    f.SetValue(target, CopyValue(f.GetValue(source), map, 0, false));
            }
        }

        private static bool IsEventType(Type t) => t.Namespace == "UnityEngine.Events";

        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth, bool engineField)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map != null && map.TryGetValue(o, out var mapped) ? mapped : o;
                case string _:
                    return value;
            }
            var t = value.GetType();
            if (t.IsValueType || depth > MaxDepth)
                return value;
            if (value is Array array)
            {
                if (array.Rank != 1)
                    return engineField ? value : null;
                var copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1, engineField), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (var item in (IList)value)
                    list.Add(CopyValue(item, map, depth + 1, engineField));
                return list;
            }
            if (IsPlainSerializableClass(t) && !IsEventType(t))
            {
                var copy = New(t);
                if (copy == null)
                    return value;
                var fields = t.Assembly == engine ? All(t) : Serialized(t);
                foreach (var f in fields)
                    if (!f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1, t.Assembly == engine));
                return copy;
            }
            return value;
        }
    }
}
