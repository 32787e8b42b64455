// Stand-in for Unity: ScriptableObject, a data asset made by CreateInstance (Awake and OnEnable sent, as in Unity); the ones made are remembered (weakly) for Resources.FindObjectsOfTypeAll.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            lock (made)
                made.Add(new WeakReference<ScriptableObject>(so));
            SerializedFields.Initialize(so);
            Send(so, "Awake");
            Send(so, "OnEnable");
            return so;
        }

        /// <summary>
        /// Weak references let the garbage collector drop an instance nobody references, so Loaded
        /// no longer lists it, whereas Unity keeps a ScriptableObject until it is destroyed or
        /// Resources.UnloadUnusedAssets frees it.
        /// </summary>
        private static readonly List<WeakReference<ScriptableObject>> made = new List<WeakReference<ScriptableObject>>();

        /// <summary>The ScriptableObjects made and not destroyed or collected.</summary>
        internal static List<ScriptableObject> Loaded()
        {
            var list = new List<ScriptableObject>();
            lock (made)
            {
                made.RemoveAll(w => !w.TryGetTarget(out var so) || so.destroyed);
                foreach (var w in made)
                    if (w.TryGetTarget(out var so))
                        list.Add(so);
            }
            return list;
        }

        private static void Send(ScriptableObject so, string message)
        {
            var m = Messages.Find(so.GetType(), message, 0);
            if (m == null)
                return;
            try
            {
                m.Invoke(so, null);
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }
    }
}
