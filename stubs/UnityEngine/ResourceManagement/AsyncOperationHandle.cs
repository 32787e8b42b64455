// Stand-in for Unity: Addressables' AsyncOperationHandle and AsyncOperationHandle<T>, an asset operation that completes on the engine's frame loop (Completed, Task, Result, Status, WaitForCompletion).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine.StandIn;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public enum AsyncOperationStatus
    {
        None = 0,
        Succeeded = 1,
        Failed = 2
    }

    public struct DownloadStatus
    {
        public long TotalBytes;
        public long DownloadedBytes;
        public bool IsDone;

        public float Percent => TotalBytes > 0 ? (float)DownloadedBytes / TotalBytes : (IsDone ? 1f : 0f);
    }

    /// <summary>The operation behind the handles: its work runs when it completes (a frame after it starts, or at once on WaitForCompletion).</summary>
    internal sealed class AsyncOp
    {
        private Func<object> work;
        private readonly List<Action<AsyncOp>> completed = new List<Action<AsyncOp>>();
        private TaskCompletionSource<object> tcs;

        public object Result;
        public AsyncOperationStatus Status;
        public Exception Exception;
        public bool IsDone;
        public int RefCount = 1;
        public string DebugName;

        /// <summary>An operation whose work runs at the start of the next frame.</summary>
        public static AsyncOp Start(string name, Func<object> work)
        {
            var op = new AsyncOp { work = work, DebugName = name };
            EngineLoop.NextFrame(op.Complete);
            return op;
        }

        /// <summary>An operation that waits for another event: Finish completes it.</summary>
        public static AsyncOp Pending(string name) => new AsyncOp { DebugName = name };

        public static AsyncOp Done(string name, object result) =>
            new AsyncOp { DebugName = name, Result = result, Status = AsyncOperationStatus.Succeeded, IsDone = true };

        public void Complete()
        {
            if (IsDone || work == null)
                return;
            var w = work;
            work = null;
            try
            {
                Finish(w(), null);
            }
            catch (Exception e)
            {
                Finish(null, e);
            }
        }

        public void Finish(object result, Exception exception)
        {
            if (IsDone)
                return;
            Result = result;
            Exception = exception;
            Status = exception == null ? AsyncOperationStatus.Succeeded : AsyncOperationStatus.Failed;
            IsDone = true;
            if (exception != null)
                Debug.LogException(exception);
            foreach (var c in completed.ToArray())
                EngineLoop.Guard(() => c(this));
            completed.Clear();
            if (tcs != null)
                tcs.TrySetResult(Result);
        }

        public void OnCompleted(Action<AsyncOp> callback)
        {
            if (callback == null)
                return;
            if (IsDone)
                EngineLoop.Guard(() => callback(this));
            else
                completed.Add(callback);
        }

        public void RemoveCompleted(Action<AsyncOp> callback) => completed.Remove(callback);

        public Task<object> Task
        {
            get
            {
                if (tcs == null)
                {
                    tcs = new TaskCompletionSource<object>(TaskCreationOptions.RunContinuationsAsynchronously);
                    if (IsDone)
                        tcs.TrySetResult(Result);
                }
                return tcs.Task;
            }
        }

        public object WaitForCompletion()
        {
            Complete();
            return Result;
        }
    }

    public struct AsyncOperationHandle
    {
        internal readonly AsyncOp op;

        internal AsyncOperationHandle(AsyncOp op)
        {
            this.op = op;
        }

        public event Action<AsyncOperationHandle> Completed
        {
            add
            {
                var handle = this;
                var callback = value;
                Op.OnCompleted(_ => callback(handle));
            }
            // In Addressables, removing a handler unsubscribes it; here remove does nothing, so a
            // handler once added still runs on completion.
            remove
            {
            }
        }

        private AsyncOp Op => op ?? throw new Exception("Attempting to use an invalid operation handle");

        public bool IsValid() => op != null;

        public bool IsDone => op != null && op.IsDone;

        /// <summary>
        /// In Addressables, reading Status or Result from an invalid handle throws; here they give
        /// None and null.
        /// </summary>
        public AsyncOperationStatus Status => op?.Status ?? AsyncOperationStatus.None;

        public object Result => op?.Result;

        public Exception OperationException => op?.Exception;

        /// <summary>
        /// Addressables reports progress between 0 and 1 while loading; this stub gives only 0
        /// before completion and 1 after.
        /// </summary>
        public float PercentComplete => IsDone ? 1f : 0f;

        public string DebugName => op?.DebugName ?? "InvalidHandle";

        public Task<object> Task => Op.Task;

        public object WaitForCompletion() => Op.WaitForCompletion();

        /// <summary>Nothing is downloaded here: the bytes are all local.</summary>
        public DownloadStatus GetDownloadStatus() => new DownloadStatus { TotalBytes = 0, DownloadedBytes = 0, IsDone = IsDone };

        public AsyncOperationHandle<T> Convert<T>() => new AsyncOperationHandle<T>(op);

        public override int GetHashCode() => op?.GetHashCode() ?? 0;
    }

    public struct AsyncOperationHandle<TObject>
    {
        internal readonly AsyncOp op;

        internal AsyncOperationHandle(AsyncOp op)
        {
            this.op = op;
        }

        public event Action<AsyncOperationHandle<TObject>> Completed
        {
            add
            {
                var handle = this;
                var callback = value;
                Op.OnCompleted(_ => callback(handle));
            }
            // As in the untyped handle, remove does nothing, unlike Addressables, so a handler
            // once added still runs.
            remove
            {
            }
        }

        private AsyncOp Op => op ?? throw new Exception("Attempting to use an invalid operation handle");

        public bool IsValid() => op != null;

        public bool IsDone => op != null && op.IsDone;

        /// <summary>
        /// Unlike Addressables, an invalid handle gives None here and Result gives default rather
        /// than throwing.
        /// </summary>
        public AsyncOperationStatus Status => op?.Status ?? AsyncOperationStatus.None;

        public TObject Result => op != null && op.Result is TObject t ? t : default;

        public Exception OperationException => op?.Exception;

        /// <summary>
        /// As with the untyped handle, progress jumps from 0 straight to 1 on completion, with no
        /// values in between.
        /// </summary>
        public float PercentComplete => IsDone ? 1f : 0f;

        public string DebugName => op?.DebugName ?? "InvalidHandle";

        public Task<TObject> Task
        {
            get
            {
                var tcs = new TaskCompletionSource<TObject>(TaskCreationOptions.RunContinuationsAsynchronously);
                Op.OnCompleted(o => tcs.TrySetResult(o.Result is TObject t ? t : default));
                return tcs.Task;
            }
        }

        public TObject WaitForCompletion()
        {
            Op.WaitForCompletion();
            return Result;
        }

        /// <summary>Nothing is downloaded here: the bytes are all local.</summary>
        public DownloadStatus GetDownloadStatus() => new DownloadStatus { TotalBytes = 0, DownloadedBytes = 0, IsDone = IsDone };

        public static implicit operator AsyncOperationHandle(AsyncOperationHandle<TObject> handle) => new AsyncOperationHandle(handle.op);

        public override int GetHashCode() => op?.GetHashCode() ?? 0;
    }
}
