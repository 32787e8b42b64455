// Stand-in for Unity: the coroutine scheduler the frame loop resumes (yield null, WaitForSeconds, end of frame, fixed update, nested routines, AsyncOperation).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.StandIn
{
    internal static class Coroutines
    {
        internal enum Phase
        {
            Update,
            Fixed,
            EndOfFrame
        }

        private static readonly List<Coroutine> running = new List<Coroutine>();

        public static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
                throw new NullReferenceException("routine is null");
            if (!owner.gameObjectRef.activeInHierarchy && !owner.gameObjectRef.isAsset)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, root = routine, methodName = methodName };
            co.stack.Push(routine);
            running.Add(co);
            Step(co);
            return co;
        }

        public static void Stop(MonoBehaviour owner, Coroutine co)
        {
            if (co != null && co.owner == owner)
                Finish(co);
        }

        public static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var co in running.ToArray())
                if (!co.done && ReferenceEquals(co.owner, owner) && ReferenceEquals(co.root, routine))
                    Finish(co);
        }

        public static void Stop(MonoBehaviour owner, string methodName)
        {
            foreach (var co in running.ToArray())
                if (!co.done && ReferenceEquals(co.owner, owner) && co.methodName == methodName)
                    Finish(co);
        }

        public static void StopAll(MonoBehaviour owner)
        {
            foreach (var co in running.ToArray())
                if (!co.done && ReferenceEquals(co.owner, owner))
                    Finish(co);
        }

        private static void Finish(Coroutine co)
        {
            co.done = true;
            co.stack.Clear();
            running.Remove(co);
        }

        /// <summary>Resumes the coroutines waiting on this phase whose wait is over.</summary>
        public static void Resume(Phase phase)
        {
            if (running.Count == 0)
                return;
            foreach (var co in running.ToArray())
            {
                if (co.done || co.phase != phase || co.waitFrame == Time.frameCount && phase == Phase.Update)
                    continue;
                if (co.owner.destroyed)
                {
                    Finish(co);
                    continue;
                }
                if (phase == Phase.Update)
                {
                    if (co.waitCoroutine != null && !co.waitCoroutine.done)
                        continue;
                    if (co.waitOperation != null && !co.waitOperation.isDone)
                        continue;
                    if (co.resumeAt > 0f && Time.time < co.resumeAt)
                        continue;
                }
                Step(co);
            }
        }

        // Runs the routine up to its next yield and records what it waits on.
        private static void Step(Coroutine co)
        {
            co.waitCoroutine = null;
            co.waitOperation = null;
            co.resumeAt = 0f;
            co.phase = Phase.Update;
            co.waitFrame = Time.frameCount;
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e, co.owner);
                    Finish(co);
                    return;
                }
                if (co.done)
                    return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                    {
                        Finish(co);
                        return;
                    }
                    continue;
                }
                switch (top.Current)
                {
                    case null:
                        return;
                    case WaitForSeconds w:
                        co.resumeAt = Time.time + w.seconds;
                        if (co.resumeAt <= 0f)
                            co.resumeAt = float.Epsilon;
                        return;
                    case WaitForEndOfFrame _:
                        co.phase = Phase.EndOfFrame;
                        return;
                    case WaitForFixedUpdate _:
                        co.phase = Phase.Fixed;
                        return;
                    case Coroutine c:
                        co.waitCoroutine = c;
                        return;
                    case AsyncOperation op:
                        co.waitOperation = op;
                        return;
                    case IEnumerator nested:
                        co.stack.Push(nested);
                        continue;
                    default:
                        return;
                }
            }
        }
    }

    internal static class Invokes
    {
        private sealed class Entry
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float repeat;
            public bool cancelled;
        }

        private static readonly List<Entry> entries = new List<Entry>();

        public static void Add(MonoBehaviour owner, string method, float time, float repeatRate)
        {
            entries.Add(new Entry { owner = owner, method = method, due = Time.time + Math.Max(0f, time), repeat = repeatRate });
        }

        public static void Cancel(MonoBehaviour owner, string method)
        {
            foreach (var e in entries)
                if (ReferenceEquals(e.owner, owner) && (method == null || e.method == method))
                    e.cancelled = true;
            entries.RemoveAll(e => e.cancelled);
        }

        public static bool IsInvoking(MonoBehaviour owner, string method)
        {
            foreach (var e in entries)
                if (!e.cancelled && ReferenceEquals(e.owner, owner) && (method == null || e.method == method))
                    return true;
            return false;
        }

        public static void Run()
        {
            if (entries.Count == 0)
                return;
            float now = Time.time;
            foreach (var e in entries.ToArray())
            {
                if (e.cancelled || e.due > now)
                    continue;
                if (e.owner.destroyed)
                {
                    e.cancelled = true;
                    continue;
                }
                if (e.repeat > 0f)
                    e.due += e.repeat;
                else
                    e.cancelled = true;
                EngineLoop.CallByName(e.owner, e.method, null);
            }
            entries.RemoveAll(e => e.cancelled);
        }
    }
}
