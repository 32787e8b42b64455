/*
 * Schedules callbacks by elapsed real time or by counted updates, driven by an Update event
 * subscribed in the static constructor. Each Action has at most one live TimerHandler in maps, so
 * scheduling the same delegate again reschedules its handler instead of adding a second one. Time
 * and frame timers live in list, and CallLater queues one-shot calls in laterList for the next
 * update. Cancelled handlers are only flagged; they are purged in batches and returned to a capped
 * pool for reuse.
 */
using System;
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using UnityEngine;
using UnityEngine.Events;

namespace HotUpdate
{
    /// <summary>
    /// 	游戏计时器类，采用【对象池】技术维护，避免垃圾回收产生
    /// </summary>
    public static class Timer
    {
        /// <summary>
        /// Pool cap: handlers recovered beyond 50 are dropped instead of being kept.
        /// </summary>
        private const int MAX = 50;

        private static readonly Stack<TimerHandler> pools = new Stack<TimerHandler>();

        /// <summary>
        /// 	时间处理函数映射表
        /// </summary>
        private static readonly Dictionary<Action, TimerHandler> maps = new Dictionary<Action, TimerHandler>();

        /// <summary>
        /// 	帧循环处理函数列表
        /// </summary>
        private static List<TimerHandler> list = new List<TimerHandler>();

        private static List<TimerHandler> tempList = new List<TimerHandler>();

        private static List<TimerHandler> laterList = new List<TimerHandler>();

        /// <summary>
        /// Counts OnUpdate calls since the static constructor ran. Frame-based exeTime values are
        /// compared against it.
        /// </summary>
        private static int currFrame;

        private static float currTime;


        /// <summary>
        /// Runs on first use of Timer, so the Update subscription and both clocks start then.
        /// </summary>
        static Timer()
        {
            currTime = Time.realtimeSinceStartup;
            currFrame = 0;
            Singleton<EventModule>.Ins.WatchEvent(EventUnityType.Update, OnUpdate);
        }

        /// <summary>
        /// 	定时执行一次(基于时间)。
        /// </summary>
        /// <param name="delay">延迟时间(单位秒)</param>
        /// <param name="action">回调方法</param>
        public static void Once(float delay, Action action)
        {
            Create(false, false, delay, action);
        }

        public static TimerHandler OnceAndHandler(float delay, Action action)
        {
            return Create(false, false, delay, action);
        }

        /// <summary>
        /// 	定时重复执行(基于时间)。
        /// </summary>
        /// <param name="delay">间隔时间(单位秒)</param>
        /// <param name="action">回调方法</param>
        public static void Loop(float delay, Action action)
        {
            Create(false, true, delay, action);
        }

        /// <summary>
        /// 	定时执行一次(基于游戏帧)。
        /// </summary>
        /// <param name="delay">延迟执行帧数。（单位：帧）</param>
        /// <param name="action">回调方法</param>
        public static void FrameOnce(int delay, Action action)
        {
            Create(true, false, delay, action);
        }

        /// <summary>
        /// 	定时重复执行(基于游戏帧)。
        /// </summary>
        /// <param name="delay">间隔帧数。（单位：帧）</param>
        /// <param name="action">回调方法</param>
        public static void FrameLoop(int delay, Action action)
        {
            Create(true, true, delay, action);
        }

        /// <summary>
        /// 	清理定时器
        /// </summary>
        /// <param name="action">回调方法</param>
        public static void Clear(Action action)
        {
            if (action == null)
                return;
            TimerHandler handler;
            // Only flags the handler. OnUpdate skips it and a later purge recycles it.
            if (maps.TryGetValue(action, out handler))
                handler.discard = true;
        }

        /// <summary>
        /// 	延迟执行
        /// </summary>
        public static void CallLater(Action action)
        {
            if (action == null)
                return;
            // A cancelled entry is dropped so the action can be queued again. An action that
            // already has a live timer or a pending queued call is not queued a second time.
            if (maps.TryGetValue(action, out var old) && old.discard)
                maps.Remove(action);
            if (!maps.ContainsKey(action))
            {
                TimerHandler handler = pools.Count > 0 ? pools.Pop() : new TimerHandler();
                handler.discard = false;
                handler.action = action;
                maps.Add(action, handler);
                laterList.Add(handler);
            }
        }

        /// <summary>
        /// 	如果不的话延迟执行
        /// </summary>
        public static void CallSumup(Action action, float late)
        {
            // An existing handler keeps its schedule and is only revived if it was cancelled. A
            // one-shot timer is created only when no handler exists.
            if (maps.TryGetValue(action, out var handler))
            {
                handler.discard = false;
                return;
            }

            Create(false, false, late, action);
        }

        public static void ChanngeTime(TimerHandler timer, float time = 0)
        {
            // Sets the due point relative to now, so time 0 makes the handler due on the next
            // update. For frame timers, time counts frames.
            timer.exeTime = time + (timer.useFrame ? currFrame : currTime);
        }

        public static bool Has(Action action)
        {
            // Also true for a cancelled handler until it is purged.
            return maps.ContainsKey(action);
        }

        public static void Clear()
        {
            // Only handlers reachable through maps are recycled; list and laterList are then
            // emptied.
            foreach (var item in maps)
            {
                item.Value.Clear();
                if (pools.Count < MAX)
                {
                    pools.Push(item.Value);
                }
            }
            maps.Clear();
            list.Clear();
            laterList.Clear();
        }

        private static void OnUpdate()
        {
            currFrame++;
            currTime = Time.realtimeSinceStartup;


            int count = 0;
            int i;
            int len = list.Count;
            TimerHandler handler;
            float t;
            // len is read before the loop, so timers created by callbacks wait for the next
            // update. The list.Count check covers a callback that clears the timers mid-loop.
            for (i = 0; i < len && i < list.Count; i++)
            {
                handler = list[i];
                if (handler.discard)
                {
                    count++;
                    continue;
                }
                t = handler.useFrame ? currFrame : currTime;
                if (t >= handler.exeTime)
                {
                    if (handler.repeat)
                    {
                        // Catch-up for repeating timers. With delay 1, exeTime 5 and t 7.5,
                        // exeTime becomes 6, then 6 + ceil(1.5 / 1) * 1 = 8, so missed ticks are
                        // skipped and the callback runs once.
                        handler.exeTime += handler.delay;
                        if (t > handler.exeTime)
                            handler.exeTime +=
                                Mathf.Ceil((t - handler.exeTime) / handler.delay) * handler.delay;
                        handler.Run(false);
                    }
                    else
                    {
                        handler.Run(true);
                    }
                }
            }
            // Purges when 30 or more cancelled handlers were seen this update, or on every 300th
            // frame if at least one was seen.
            if (count >= 30 || (count > 0 && currFrame % 300 == 0))
            {
                ClearDiscardHandlers();
            }

            // The count is read once, so a CallLater made during these callbacks waits for the
            // next update.
            for (i = 0, len = laterList.Count - 1; i <= len && i < laterList.Count; i++)
            {
                handler = laterList[i];
                if (!handler.discard)
                    handler.Run(true);
                // Each queued handler is recovered after its single run unless its action is
                // already null.
                if (handler.action != null) RecoverHandler(handler);
            }
            // Only the entries processed above are removed, so calls queued during this pass
            // remain.
            laterList.RemoveRange(0, Math.Min(len + 1, laterList.Count));
        }

        private static void ClearDiscardHandlers()
        {
            TimerHandler handler;
            // Survivors are copied into tempList back to front, so their order in list is reversed
            // after each purge. Swapping the two lists avoids allocating a new one.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                handler = list[i];
                if (handler.discard)
                    RecoverHandler(handler);
                else
                    tempList.Add(handler);
            }
            var temp = list;
            list = tempList;
            tempList = temp;
            tempList.Clear();
        }

        private static void RecoverHandler(TimerHandler handler)
        {
            // Removes the map entry only while it still points to this handler, because Create or
            // CallLater may have mapped the action to a newer one.
            if (maps.TryGetValue(handler.action, out var mapped) && mapped == handler)
                maps.Remove(handler.action);
            handler.Clear();
            if (pools.Count < MAX)
            {
                pools.Push(handler);
            }
        }

        private static TimerHandler Create(bool useFrame, bool repeat, float delay, Action action)
        {
            if (action == null)
                return null;
            // A non-positive delay runs the action at once, creates no timer and returns null.
            if (delay <= 0)
            {
                action();
                return null;
            }
            // 不存在相同的处理者，则创建新的
            if (!maps.TryGetValue(action, out var handler) || laterList.Contains(handler))
            {
                handler = pools.Count > 0 ? pools.Pop() : new TimerHandler();
                handler.action = action;
                list.Add(handler);
                maps[action] = handler;
            }

            handler.discard = false;
            handler.useFrame = useFrame;
            handler.repeat = repeat;
            handler.delay = delay;
            // Example: Loop(2, a) at currTime 10 gives exeTime 12, and then the timer fires every
            // 2 seconds.
            handler.exeTime = delay + (useFrame ? currFrame : currTime);

            return handler;
        }
    }
}
