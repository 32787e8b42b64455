// Stand-in for Unity: MonoBehaviour (coroutines, Invoke; its messages are sent by the frame loop in StandIn.EngineLoop).
using System.Collections;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        // Lifecycle bookkeeping kept by the frame loop.
        internal bool awoken;
        internal bool onEnableSent;
        internal bool started;
        internal bool startPending;
        internal int executionOrder;

        public static void print(object message) => Debug.Log(message);

        // ---- coroutines ----

        public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine, null);

        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

        public Coroutine StartCoroutine(string methodName, object value)
        {
            var routine = EngineLoop.CallByName(this, methodName, value) as IEnumerator;
            if (routine == null)
            {
                Debug.LogError($"Coroutine '{methodName}' couldn't be started!");
                return null;
            }
            return Coroutines.Start(this, routine, methodName);
        }

        public void StopCoroutine(Coroutine routine) => Coroutines.Stop(this, routine);

        public void StopCoroutine(IEnumerator routine) => Coroutines.Stop(this, routine);

        public void StopCoroutine(string methodName) => Coroutines.Stop(this, methodName);

        public void StopAllCoroutines() => Coroutines.StopAll(this);

        // ---- Invoke ----

        public void Invoke(string methodName, float time) => Invokes.Add(this, methodName, time, -1f);

        /// <summary>
        /// A repeatRate of zero or less is accepted here, and Invokes.Run then calls the method
        /// once, as Invoke would; Unity instead throws when the repeat rate is not larger than
        /// 0.00001.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Invokes.Add(this, methodName, time, repeatRate);

        public void CancelInvoke() => Invokes.Cancel(this, null);

        public void CancelInvoke(string methodName) => Invokes.Cancel(this, methodName);

        public bool IsInvoking() => Invokes.IsInvoking(this, null);

        public bool IsInvoking(string methodName) => Invokes.IsInvoking(this, methodName);
    }
}
