/*
 * Runs one function on its own thread and keeps its result. When ThreadModule later closes the
 * task from its update, the callback receives that result, but only if the function returned
 * without throwing.
 */
using System.Threading;

namespace HotUpdate.Thread
{
    /// <summary>
    /// 单次线程任务
    /// </summary>
    public class AsyncTaskFunc : AsyncTaskBase
    {
        /// <summary>
        /// 线程任务
        /// </summary>
        public System.Func<object, object> func;
        
        /// <summary>
        /// 线程任务结束回调
        /// </summary>
        public System.Action<object> callback;
        
        /// <summary>
        /// 参数
        /// </summary>
        public object param;
        
        /// <summary>
        /// 线程任务返回值
        /// </summary>
        private object backParam;

        public AsyncTaskFunc(ThreadModule threadModule) : base(threadModule)
        {
        }
        
        public override void Run()
        {
            // func and param must be set before the thread starts, since Run reads them on the
            // worker thread.
            backParam = func.Invoke(param);
        }
        

        protected override void MainThreadCallBack(bool isSuc)
        {
            if (callback != null && isSuc)
            {
                callback.Invoke(backParam);
            }
        }
    }
}
