// Stand-in for Unity: how the engine finds a script's message methods (Update, Start, ...) by name, private ones too.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
    /// <summary>
    /// Uses reflection to find a script type's parameterless Awake, OnEnable, Start, Update,
    /// LateUpdate, FixedUpdate, OnDisable and OnDestroy, searching from the type up through its
    /// bases and stopping before MonoBehaviour. Each type's set and each name lookup are cached
    /// under locks, misses included.
    /// </summary>
    internal sealed class Messages
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<Type, Messages> cache = new Dictionary<Type, Messages>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> byName = new Dictionary<(Type, string, int), MethodInfo>();

        public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy;

        public static Messages Of(Type type)
        {
            lock (cache)
            {
                if (!cache.TryGetValue(type, out var m))
                {
                    m = new Messages
                    {
                        Awake = Find(type, "Awake", 0),
                        OnEnable = Find(type, "OnEnable", 0),
                        Start = Find(type, "Start", 0),
                        Update = Find(type, "Update", 0),
                        LateUpdate = Find(type, "LateUpdate", 0),
                        FixedUpdate = Find(type, "FixedUpdate", 0),
                        OnDisable = Find(type, "OnDisable", 0),
                        OnDestroy = Find(type, "OnDestroy", 0),
                    };
                    cache[type] = m;
                }
                return m;
            }
        }

        /// <summary>The most derived instance method of that name taking that many parameters, any visibility.</summary>
        public static MethodInfo Find(Type type, string name, int parameterCount)
        {
            lock (byName)
            {
                var key = (type, name, parameterCount);
                if (byName.TryGetValue(key, out var found))
                    return found;
                for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                {
                    foreach (var m in t.GetMethods(Flags))
                        if (m.Name == name && m.GetParameters().Length == parameterCount && !m.ContainsGenericParameters)
                        {
                            found = m;
                            break;
                        }
                    if (found != null)
                        break;
                }
                byName[key] = found;
                return found;
            }
        }
    }
}
