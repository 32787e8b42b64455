/*
 * Keeps one background loop that runs about every 20 ms, executing short one-off functions and a
 * list of repeating actions off the main thread. Other threads only enqueue into concurrent
 * queues. The loop alone reads and changes eventList, applying queued adds and removals before
 * calling the actions each cycle. One-off tasks with a callback send their result back through
 * callbackQueue, which OnUpdate drains on the update event, at most three per frame.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using LogUtil = AOT.LogUtil;

namespace HotUpdate.Thread
{
    class AsyncTaskForever : AsyncTaskBase
    {
        /// <summary>
        /// 循环周期（Tick，1ms=10000Tick，200000Tick=20ms）
        /// </summary>
        private const long RUN_CYCLE = 20_0000; 
        
        /// <summary>
        /// 每次处理的单次任务数量（性能压力大时，避免卡单线程循环）
        /// </summary>
        private const int onceTasksEveryUpdate = 3;
        
        /// <summary>
        /// 更新事件列表
        /// </summary>
        private readonly List<Action> eventList = new List<Action>();
        
        /// <summary>
        /// 增删更新事件队列
        /// </summary>
        private readonly ConcurrentQueue<AddRemoveAction> addRemoveQueue = new ConcurrentQueue<AddRemoveAction>();
        
        /// <summary>
        /// 单次线程任务队列
        /// </summary>
        private readonly ConcurrentQueue<OnceTask> onceTaskQueue = new ConcurrentQueue<OnceTask>();
        
        /// <summary>
        /// 单次任务更新主线程回调队列
        /// </summary>
        private readonly ConcurrentQueue<OnceTask> callbackQueue = new ConcurrentQueue<OnceTask>();
        
        public AsyncTaskForever(ThreadModule threadModule) : base(threadModule)
        {
            // Hooks OnUpdate to the update event, so callbacks run there rather than on the loop
            // thread.
            Singleton<EventModule>.Ins.WatchEvent(EventUnityType.Update, OnUpdate);
        }

        /// <summary>
        /// 添加单次执行任务
        /// </summary>
        public void AddOnceEvent(int num, Func<object, object> func, object param, Action<int, object> unityCallback)
        {
            // num comes back to the callback with the result, so the caller can match replies to
            // requests; param is later overwritten with func's result.
            OnceTask onceTask = new OnceTask()
            {
                taskNum = num,
                func = func,
                param = param,
                callback = unityCallback
            };
            
            onceTaskQueue.Enqueue(onceTask);
        }

        /// <summary>
        /// 增加循环事件
        /// </summary>
        public void AddUpdateEvent(System.Action action)
        {
            // Queued rather than added directly because only the loop thread touches eventList;
            // the change applies at the start of a later cycle.
            addRemoveQueue.Enqueue(new AddRemoveAction()
            {
                action = action,
                isAdd = true
            });
        }
        
        /// <summary>
        /// 移除循环事件
        /// </summary>
        public void RemoveUpdateEvent(System.Action action)
        {
            addRemoveQueue.Enqueue(new AddRemoveAction()
            {
                action = action,
                isAdd = false
            });
        }

        public override void Run()
        {
            // lastTiks advances by a fixed RUN_CYCLE, not by measured time, so the schedule stays
            // steady. If cycles run late, spendTick stays at or above RUN_CYCLE and the next
            // cycles skip sleeping until the loop catches up.
            long lastTiks = System.DateTime.Now.Ticks;
            while (true)
            {
                //限制帧率
                long spendTick = System.DateTime.Now.Ticks - lastTiks;
                if (spendTick < RUN_CYCLE)
                {
                    // The difference is cast before dividing by 10000, giving whole milliseconds;
                    // e.g. 50000 ticks spent leaves 150000, a 15 ms sleep.
                    System.Threading.Thread.Sleep((int)(RUN_CYCLE - spendTick) / 10000);
                }

                lastTiks += RUN_CYCLE;

                // An exception ends the rest of this cycle, including later tasks and actions; it
                // is logged and the loop resumes next cycle, while a thread abort ends the loop.
                try
                {
                    //处理单次任务
                    for (int i = 0; i < onceTasksEveryUpdate; i++)
                    {
                        // At most onceTasksEveryUpdate tasks run per cycle, so a backlog is spread
                        // over several cycles.
                        if(onceTaskQueue.TryDequeue(out OnceTask task)==false)
                            break;
                        // The task is dequeued before func runs, so if func throws, the task is
                        // lost and its callback never runs. Without a callback, the result is
                        // discarded.
                        var param = task.func(task.param);
                        if (task.callback != null)
                        {
                            task.param = param;
                            //放入主线程回调队列
                            callbackQueue.Enqueue(task);
                        }
                    }

                    while (addRemoveQueue.TryDequeue(out AddRemoveAction actionInfo))
                    {
                        if (actionInfo.isAdd)
                        {
                            // Duplicate adds and removals of absent actions are logged and
                            // ignored, so each action runs at most once per cycle.
                            if (eventList.Contains(actionInfo.action))
                            {
                                LogUtil.LogError($"添加多线程循事件失败，已存在任务：{actionInfo.action}");
                            }
                            else
                            {
                                eventList.Add(actionInfo.action);
                            }
                        }
                        else
                        {
                            if (eventList.Contains(actionInfo.action))
                            {
                                eventList.Remove(actionInfo.action);
                            }
                            else
                            {
                                LogUtil.LogError($"移除多线程循事件失败，不存在任务：{actionInfo.action}");
                            }
                        }
                    }
                    
                    foreach (var action in eventList)
                    {
                        action.Invoke();
                    }
                }
                catch (Exception e)
                {
                    if (e is System.Threading.ThreadAbortException)
                    {
                        break;
                    }
                    else
                    {
                        AOT.LogUtil.LogError("多线程帧异常：" + e.Message);
                    }
                }
            }
        }

        protected override void MainThreadCallBack(bool isSuc)
        {
        }
        
        /// <summary>
        /// callback is never null here, because only tasks that have a callback are put in
        /// callbackQueue.
        /// </summary>
        private void OnUpdate()
        {
                //处理单次任务主线程回调任务
                for (int i = 0; i < onceTasksEveryUpdate; i++)
                {
                    if(callbackQueue.TryDequeue(out OnceTask task)==false)
                        return;
                    task.callback.Invoke(task.taskNum, task.param);
                }

        }
        
        /// <summary>
        /// param holds the argument until func runs, then holds its result.
        /// </summary>
        private class OnceTask
        {
            ///线程任务id
            public int taskNum;
            ///线程方法
            public Func<object, object> func;
            ///参数
            public object param;
            ///方法回调
            public Action<int, object> callback;
        }

        private struct AddRemoveAction
        {
            ///循环事件
            public Action action;
            ///是否添加
            public bool isAdd;
        }
    }
}
