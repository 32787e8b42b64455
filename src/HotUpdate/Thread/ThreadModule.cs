/*
 * Starts and tracks background threads and brings their completions back to the update event.
 * CreateTask starts one thread per AsyncTaskBase; a finished task enqueues its number, and
 * OnUpdate then drops it from taskDict and calls Close so its callback runs there. One
 * AsyncTaskForever is created at construction as ForeverThread.thread1, and CreateFuncTask,
 * AddUpdateEvent and RemoveUpdateEvent reach it by that key. RunOnMainThread lets any thread queue
 * actions for the next update.
 */
using System;
using System.Threading;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using AOT;
using HotUpdate.Event;
using LogUtil = AOT.LogUtil;

namespace HotUpdate.Thread
{
    // 自增循环线程的存在，是为了控制所有需要循环的任务都放在一个线程里，以便于管理
    public class ThreadModule : Singleton<ThreadModule>
    {
        /// <summary>
        /// 任务唯一标识
        /// </summary>
        private uint taskCount = 0;

        /// <summary>
        /// 线程任务唯一标识
        /// </summary>
        private int onceTaskCount = 0;

        /// <summary>
        /// 线程任务队列
        /// </summary>
        private readonly Dictionary<uint, AsyncTaskBase> taskDict = new Dictionary<uint, AsyncTaskBase>();
        
        /// <summary>
        /// 关闭线程队列
        /// </summary>
        private readonly ConcurrentQueue<uint> removeList = new ConcurrentQueue<uint>();
        
        /// <summary>
        /// 关闭线程回调列表
        /// </summary>
        private readonly List<AsyncTaskBase> closeActionList = new List<AsyncTaskBase>();
        
        /// <summary>
        /// 主线程队列
        /// </summary>
        private readonly ConcurrentQueue<Action> mainRunList = new ConcurrentQueue<Action>();
        
        /// <summary>
        /// 主线程执行列表
        /// </summary>
        private readonly List<Action> actionList = new List<Action>();

        /// <summary>
        /// 更新列表
        /// </summary>
        private readonly Dictionary<ForeverThread, AsyncTaskForever> updateThreadDict = new Dictionary<ForeverThread, AsyncTaskForever>();
        public ThreadModule()
        {
            Singleton<EventModule>.Ins.WatchEvent(EventUnityType.Update, OnUpdate);

            AsyncTaskForever updateT1 = new AsyncTaskForever(this);
            CreateTask(updateT1);
            // Only thread1 is registered, so the methods that index updateThreadDict throw
            // KeyNotFoundException for any other ForeverThread value.
            updateThreadDict.Add(ForeverThread.thread1, updateT1);
        }
        
        /// <summary>
        /// 线程任务，用后即删
        /// </summary>
        public int CreateFuncTask(ForeverThread threadId, Func<object, object> function, object param, Action<int, object> callback = null)
        {
            // Ids start at 1 and are separate from task numbers; the callback receives this id
            // along with the result.
            onceTaskCount++;
            updateThreadDict[threadId].AddOnceEvent(onceTaskCount, function, param, callback);
            return onceTaskCount;
        }
        
        /// <summary>
        /// 创建任务
        /// </summary>
        public int CreateTask(AsyncTaskBase task)
        {
            // Regist runs before Start so Execute already has its number, and the entry is in
            // taskDict before the thread can finish. Background threads do not keep the process
            // alive.
            System.Threading.Thread thread = new System.Threading.Thread(task.Execute);
            thread.IsBackground = true;
            taskCount++;
            task.Regist(taskCount, thread);
            taskDict.Add(taskCount, task);
            thread.Start();
            return (int)taskCount;
        }

        /// <summary>
        /// 添加线程更新事件
        /// </summary>
        public void AddUpdateEvent(ForeverThread threadId, Action action)
        {
            updateThreadDict[threadId].AddUpdateEvent(action);
        }
        
        /// <summary>
        /// 移除线程更新事件
        /// </summary>
        public void RemoveUpdateEvent(ForeverThread threadId, Action action)
        {
            updateThreadDict[threadId].RemoveUpdateEvent(action);
        }

        /// <summary>
        /// 关闭任务
        /// </summary>
        public void StopTask(int num)
        {
            uint unum = (uint)num;
            if (taskDict.ContainsKey(unum) == true)
            {
                // The entry is removed right away, so when the stopped thread's finally queues its
                // number, OnUpdate finds nothing and Close, with its callback, is not called.
                // Unknown numbers are ignored.
                taskDict[unum].Stop();
                taskDict.Remove(unum);
            }
        }

        /// <summary>
        /// 移除任务
        /// </summary>
        public void Remove(int num)
        {
            // Callable from worker threads; the actual removal and the Close call happen later in
            // OnUpdate.
            removeList.Enqueue((uint)num);
        }

        /// <summary>
        /// 添加主线程执行
        /// </summary>
        public void RunOnMainThread(Action action)
        {
            if (action == null)
            {
                return;
            }

            mainRunList.Enqueue(action);
        }

        private void OnUpdate()
        {
            // Quick exit on frames with nothing queued.
            if (removeList.Count == 0 && mainRunList.Count == 0)
            {
                return;
            }

            while (removeList.TryDequeue(out uint str))
            {
                if (taskDict.TryGetValue(str, out AsyncTaskBase removeTask))
                {
                    closeActionList.Add(removeTask);
                    taskDict.Remove(str);
                }
            }
            // Each Close exception is logged per task, so one failing callback does not skip the
            // rest.
            foreach (AsyncTaskBase task in closeActionList)
            {
                try
                {
                    task.Close();
                }
                catch (Exception e)
                {
                    LogUtil.LogError("多线程任务结束回调异常：" + e.Message);
                }
            }
            closeActionList.Clear();

            // Actions are moved out first; any enqueued while they run, by themselves or by other
            // threads, wait for the next update.
            while (mainRunList.TryDequeue(out Action action1))
            {
                actionList.Add(action1);
            }
            foreach (Action action in actionList)
            {
                try
                {
                    action.Invoke();
                }
                catch (Exception error)
                {
                    LogUtil.LogError("多线程任务回调执行主线程任务异常：" + error.Message);
                }
            }
            actionList.Clear();
        }

        private struct ParamAction
        {
            public Action<object> action;
            public object param;
        }
    }
}
