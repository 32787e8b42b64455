// Stand-in for Unity: ScriptableObject, a data asset made by CreateInstance (Awake and OnEnable sent, as in Unity).
using System;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            SerializedFields.Initialize(so);
            Send(so, "Awake");
            Send(so, "OnEnable");
            return so;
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
