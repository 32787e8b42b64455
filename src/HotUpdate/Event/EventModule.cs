/*
 * Central dispatcher keyed by EventCode, plus a bridge to Unity callbacks. WatchEvent and
 * RemoveEvent edit a per-code EventHandlerList. TriggerEvent either runs that list at once or
 * queues a pooled EventTask, which RunTasks drains on the next Update. The component behind
 * UnityEvents is created on first need and drives that queue. The executing set turns a same-code
 * dispatch made from inside its own listeners into a deferred one.
 */
using System;
using System.Collections.Generic;
using AOT;
using UnityEngine;

namespace HotUpdate.Event
{
    /// <summary>
    /// 事件模块：按 EventCode 保存监听，TriggerEvent 调用它们；Unity 的帧和应用回调
    /// （EventUnityType）交给挂在常驻物体上的 UnityEventComponent。
    /// </summary>
    public class EventModule : Singleton<EventModule>
    {
        private readonly Dictionary<EventCode, EventHandlerList> handlers = new Dictionary<EventCode, EventHandlerList>();
        /// <summary>
        /// 延后到下一帧派发的事件
        /// </summary>
        private readonly Queue<EventTask> tasks = new Queue<EventTask>();
        /// <summary>
        /// Finished tasks are reset and reused here, so a deferred trigger does not allocate a new
        /// task each time.
        /// </summary>
        private readonly Stack<EventTask> taskPool = new Stack<EventTask>();
        /// <summary>
        /// 正在派发的事件
        /// </summary>
        private readonly HashSet<EventCode> executing = new HashSet<EventCode>();
        private UnityEventComponent unityEvents;

        /// <summary>
        /// DontDestroyOnLoad keeps queued events running across scene loads. The null test also
        /// catches a destroyed component, because Unity objects compare equal to null once
        /// destroyed; a new object is then built and RunTasks is hooked again.
        /// </summary>
        private UnityEventComponent UnityEvents
        {
            get
            {
                if (unityEvents == null)
                {
                    var go = new GameObject("EventModule");
                    UnityEngine.Object.DontDestroyOnLoad(go);
                    unityEvents = go.AddComponent<UnityEventComponent>();
                    unityEvents.WatchEvent(EventUnityType.Update, RunTasks);
                }
                return unityEvents;
            }
        }

        #region EventCode
        /// <summary>
        /// GetList adds the code on first use, so code must not be null here: Dictionary throws on
        /// a null key, whereas RemoveEvent just ignores null.
        /// </summary>
        public void WatchEvent(EventCode code, Action action, int executeCount = -1)
        {
            GetList(code).AddHandler(action, executeCount);
        }

        public void WatchEvent(EventCode code, Action<object> action, int executeCount = -1)
        {
            GetList(code).AddHandler(action, executeCount);
        }

        public void RemoveEvent(EventCode code, Action action)
        {
            if (code != null && handlers.TryGetValue(code, out var list))
            {
                list.RemoveHandler(action);
            }
        }

        public void RemoveEvent(EventCode code, Action<object> action)
        {
            if (code != null && handlers.TryGetValue(code, out var list))
            {
                list.RemoveHandler(action);
            }
        }

        /// <summary>
        /// 派发事件：immediately 为 true 时当场调用监听，否则排到下一帧；监听都执行后调用 callback
        /// </summary>
        public void TriggerEvent(EventCode code, Action callback = null, object arg1 = null, bool immediately = true)
        {
            // The immediate path finishes listeners and callback before returning, unless the same
            // code is already being dispatched, in which case Execute queues it.
            if (immediately)
            {
                Execute(code, arg1, callback);
                return;
            }
            // Queuing also touches UnityEvents, so RunTasks gets hooked even if nothing else has
            // created the component yet.
            var task = taskPool.Count > 0 ? taskPool.Pop() : new EventTask();
            tasks.Enqueue(task.Init(code, callback, arg1));
            // 确保帧回调已挂上
            _ = UnityEvents;
        }

        /// <summary>
        /// 带参数当场派发：args0 即 arg1（商店回包这样写）
        /// </summary>
        public void TriggerEvent(EventCode code, object args0) => TriggerEvent(code, arg1: args0);

        private void Execute(EventCode code, object data, Action callback)
        {
            // 同一事件派发中又派发它（如界面关闭时派发、自己的监听又关闭它），排到下一帧，不再嵌套
            if (code != null && executing.Contains(code))
            {
                TriggerEvent(code, callback, data, false);
                return;
            }
            // With no list for the code, no listener runs but the callback still fires.
            if (code != null && handlers.TryGetValue(code, out var list))
            {
                // The finally clears the flag even if Execute throws, so a failed dispatch does
                // not leave the code deferred forever.
                executing.Add(code);
                try
                {
                    list.Execute(data);
                }
                finally
                {
                    executing.Remove(code);
                }
            }
            // The callback runs after every listener. When the dispatch was deferred above, the
            // callback travels with the queued task and runs on the next frame instead.
            callback?.Invoke();
        }

        private void RunTasks()
        {
            // 只处理本帧之前排入的事件，派发中新排入的留到下一帧
            for (int i = tasks.Count; i > 0; i--)
            {
                // Worked example: three tasks are queued, and while the first runs a listener
                // queues a fourth. The loop count was fixed at 3, so the fourth waits for the next
                // Update.
                var task = tasks.Dequeue();
                try
                {
                    Execute(task.EventCode, task.EventData, task.OnCompelted);
                }
                catch (Exception e)
                {
                    LogUtil.LogError(e);
                }
                // The task is reset and pooled even after an exception, so a task that throws is
                // dropped rather than retried.
                task.Reset();
                taskPool.Push(task);
            }
        }

        private EventHandlerList GetList(EventCode code)
        {
            if (!handlers.TryGetValue(code, out var list))
            {
                list = new EventHandlerList();
                handlers.Add(code, list);
            }
            return list;
        }
        #endregion

        #region Unity
        /// <summary>
        /// Unity-callback registrations go to the component, which is created on first use.
        /// </summary>
        public void WatchEvent(EventUnityType type, Action action, int executeCount = -1)
        {
            UnityEvents.WatchEvent(type, action, executeCount);
        }

        public void WatchEvent(EventUnityType type, Action<object> action, int executeCount = -1)
        {
            UnityEvents.WatchEvent(type, action, executeCount);
        }

        /// <summary>
        /// Before the component exists there is nothing to remove, so the call does nothing and
        /// creates nothing.
        /// </summary>
        public void RemoveEvent(EventUnityType type, Action action)
        {
            if (unityEvents != null) unityEvents.RemoveEvent(type, action);
        }

        public void RemoveEvent(EventUnityType type, Action<object> action)
        {
            if (unityEvents != null) unityEvents.RemoveEvent(type, action);
        }

        /// <summary>
        /// 派发不来自 Unity 回调的事件（如滚动列表的位置改变）
        /// </summary>
        public void TriggerEvent(EventUnityType type, object data = null)
        {
            // Reaches listeners only if the component already exists; otherwise the data is
            // dropped.
            if (unityEvents != null) unityEvents.InvokeEventCaller(type, data);
        }
        #endregion

        /// <summary>
        /// Pending deferred tasks are discarded without their callbacks being called; the task pool
        /// and the Unity component stay.
        /// </summary>
        public override void Clean()
        {
            base.Clean();
            handlers.Clear();
            tasks.Clear();
        }
    }
}
