/*
 * Keeps one event's listeners in registration order and calls them in that order. AddHandler and
 * RemoveHandler edit the live list. Execute walks a snapshot and uses each entry's removed flag to
 * skip listeners dropped partway through a pass. A per-entry counter removes limited listeners
 * once they have run that many times. An exception from one listener is logged and the remaining
 * listeners still run.
 */
using System;
using System.Collections.Generic;
using AOT;

namespace HotUpdate.Event
{
    /// <summary>
    /// 一个事件的监听列表。executeCount 为 -1 时一直监听，大于 0 时执行这么多次后自动移除。
    /// 同一个回调只登记一次；执行中增删监听在下一次执行时生效。
    /// </summary>
    public class EventHandlerList
    {
        /// <summary>
        /// One registration. Exactly one of action and actionData is set, depending on which
        /// AddHandler overload created it.
        /// </summary>
        private class Handler
        {
            public Action action;
            public Action<object> actionData;
            public int count;
            /// <summary>
            /// Set whenever the entry leaves the list, so a snapshot already taken by Execute skips
            /// it for the rest of that pass.
            /// </summary>
            public bool removed;

            public bool Is(Delegate d)
            {
                return (action != null && action.Equals(d)) || (actionData != null && actionData.Equals(d));
            }
        }

        private readonly List<Handler> handlers = new List<Handler>();

        public int Count
        {
            get { return handlers.Count; }
        }

        public void AddHandler(Action action, int executeCount = -1)
        {
            if (action == null) return;
            Add(new Handler() { action = action, count = executeCount }, action);
        }

        public void AddHandler(Action<object> action, int executeCount = -1)
        {
            if (action == null) return;
            Add(new Handler() { actionData = action, count = executeCount }, action);
        }

        /// <summary>
        /// A delegate that is already registered keeps its slot and order and only has its count
        /// replaced, so registering it twice never makes it run twice.
        /// </summary>
        private void Add(Handler handler, Delegate d)
        {
            foreach (var item in handlers)
            {
                if (item.Is(d))
                {
                    item.count = handler.count;
                    return;
                }
            }
            handlers.Add(handler);
        }

        public void RemoveHandler(Action action)
        {
            Remove(action);
        }

        public void RemoveHandler(Action<object> action)
        {
            Remove(action);
        }

        private void Remove(Delegate d)
        {
            for (int i = handlers.Count - 1; i >= 0; i--)
            {
                if (handlers[i].Is(d))
                {
                    handlers[i].removed = true;
                    handlers.RemoveAt(i);
                }
            }
        }

        public void Execute(object data)
        {
            if (handlers.Count == 0) return;
            // 执行副本，嵌套派发同一事件或执行中增删监听都不影响本次遍历
            var list = handlers.ToArray();
            foreach (var handler in list)
            {
                if (handler.removed) continue;
                // Worked example: with count 2, the entry runs on the first pass (count becomes 1)
                // and on the second (count becomes 0, and the entry is removed before it is
                // called). A count of -1 or 0 is never decremented, so 0 behaves like unlimited.
                if (handler.count > 0 && --handler.count == 0)
                {
                    handler.removed = true;
                    handlers.Remove(handler);
                }
                // The entry is removed before the call, so a listener that throws still uses up
                // its run.
                try
                {
                    if (handler.action != null) handler.action();
                    else handler.actionData(data);
                }
                catch (Exception e)
                {
                    LogUtil.LogError(e);
                }
            }
        }

        public void Clear()
        {
            // Flags are set first, so a pass already in progress skips the cleared listeners.
            foreach (var handler in handlers) handler.removed = true;
            handlers.Clear();
        }
    }
}
