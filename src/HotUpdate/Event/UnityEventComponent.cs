/*
 * Forwards Unity lifecycle and application messages to handlers registered per EventUnityType.
 * WatchEvent creates one EventHandlerList for a type on first use and adds either a parameterless
 * or an object-taking handler, with an execute count that defaults to -1. RemoveEvent only touches
 * a list that already exists. Each Unity message calls InvokeEventCaller, which does nothing for a
 * type with no list. Otherwise it passes the focus or pause flag boxed as object, or null for
 * every other message.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Event
{
    public class UnityEventComponent : MonoBehaviour
    {
        /// <summary>
        /// Lists are created lazily and never removed here, so a type whose handlers were all
        /// removed keeps its key and an empty list.
        /// </summary>
        readonly Dictionary<EventUnityType, EventHandlerList> handlers = new Dictionary<EventUnityType, EventHandlerList>();

        /// <summary>
        /// Internal so code in the same assembly can raise an event type as if Unity had sent it,
        /// with any payload.
        /// </summary>
        internal void InvokeEventCaller(EventUnityType type, object data)
        {
            if (handlers.TryGetValue(type, out var handlerList))
            {
                handlerList.Execute(data);
            }
        }

        public void WatchEvent(EventUnityType type, Action action, int executeCount = -1)
        {
            if (!handlers.TryGetValue(type, out var handlerList))
            {
                handlerList = new EventHandlerList();
                handlers.Add(type, handlerList);
            }
            handlerList.AddHandler(action, executeCount);
        }

        public void WatchEvent(EventUnityType type, Action<object> action, int executeCount = -1)
        {
            if (!handlers.TryGetValue(type, out var handlerList))
            {
                handlerList = new EventHandlerList();
                handlers.Add(type, handlerList);
            }
            handlerList.AddHandler(action, executeCount);
        }

        public void RemoveEvent(EventUnityType type, Action action)
        {
            if (handlers.TryGetValue(type, out var handlerList))
            {
                handlerList.RemoveHandler(action);
            }
        }

        public void RemoveEvent(EventUnityType type, Action<object> action)
        {
            if (handlers.TryGetValue(type, out var handlerList))
            {
                handlerList.RemoveHandler(action);
            }
        }

        #region Unity 回调事件
        void OnApplicationQuit()
        {
            InvokeEventCaller(EventUnityType.AppQuit, null);
        }
        void OnApplicationFocus(bool focus)
        {
            InvokeEventCaller(EventUnityType.AppFoucs, focus);
        }
        void OnApplicationPause(bool pause)
        {
            InvokeEventCaller(EventUnityType.AppPause, pause);
        }

        void FixedUpdate()
        {
            InvokeEventCaller(EventUnityType.FixedUpdate, null);
        }

        void Update()
        {
            InvokeEventCaller(EventUnityType.Update, null);
        }

        void LateUpdate()
        {
            InvokeEventCaller(EventUnityType.LateUpdate, null);

        }

        /// <summary>
        /// Subscribers still run here, as the component itself is being destroyed.
        /// </summary>
        void OnDestroy()
        {
            InvokeEventCaller(EventUnityType.OnDestroy, null);
        }
        #endregion
    }
}
