// Stand-in for UniTask: UniTask and UniTaskVoid, awaitable values built on Task, and UniTask.Delay on the frame loop.
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Cysharp.Threading.Tasks.CompilerServices;

namespace Cysharp.Threading.Tasks
{
    /// <summary>An awaitable with no result; default(UniTask) is already complete.</summary>
    public readonly struct UniTask
    {
        readonly Task task;

        internal UniTask(Task task) { this.task = task; }

        public Awaiter GetAwaiter() => new Awaiter(task ?? Task.CompletedTask);

        /// <summary>Waits millisecondsDelay of game time (real time when ignoreTimeScale) on the frame loop.</summary>
        public static UniTask Delay(int millisecondsDelay, bool ignoreTimeScale = false, CancellationToken cancellationToken = default)
        {
            if (cancellationToken.IsCancellationRequested) return new UniTask(Task.FromCanceled(cancellationToken));
            var tcs = new TaskCompletionSource<bool>();
            var entry = PlayerLoop.After(millisecondsDelay / 1000f, ignoreTimeScale, () => tcs.TrySetResult(true));
            if (cancellationToken.CanBeCanceled)
                cancellationToken.Register(() => { entry.cancelled = true; tcs.TrySetCanceled(cancellationToken); });
            return new UniTask(tcs.Task);
        }

        public readonly struct Awaiter : ICriticalNotifyCompletion
        {
            readonly TaskAwaiter awaiter;
            internal Awaiter(Task task) { awaiter = task.GetAwaiter(); }
            public bool IsCompleted => awaiter.IsCompleted;
            public void GetResult() => awaiter.GetResult();
            public void OnCompleted(Action continuation) => awaiter.OnCompleted(continuation);
            public void UnsafeOnCompleted(Action continuation) => awaiter.UnsafeOnCompleted(continuation);
        }
    }

    /// <summary>The result of an async method that nobody awaits; its faults go to the log.</summary>
    [AsyncMethodBuilder(typeof(AsyncUniTaskVoidMethodBuilder))]
    public readonly struct UniTaskVoid
    {
        public void Forget() { }
    }

    internal static class UniTaskScheduler
    {
        /// <summary>Where a fault of a forgotten UniTaskVoid goes (the engine's log once the driver is in).</summary>
        internal static event Action<Exception> UnobservedTaskException;

        internal static void Publish(Exception e)
        {
            if (e is OperationCanceledException) return;
            var h = UnobservedTaskException;
            if (h != null) h(e);
            else PlayerLoop.LogException(e);
        }
    }
}

namespace Cysharp.Threading.Tasks.CompilerServices
{
    public struct AsyncUniTaskVoidMethodBuilder
    {
        public static AsyncUniTaskVoidMethodBuilder Create() => default(AsyncUniTaskVoidMethodBuilder);

        public UniTaskVoid Task => default(UniTaskVoid);

        public void SetException(Exception exception) => UniTaskScheduler.Publish(exception);

        public void SetResult() { }

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine
        {
            var box = Box(ref stateMachine);
            awaiter.OnCompleted(box.MoveNext);
        }

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine
        {
            var box = Box(ref stateMachine);
            awaiter.UnsafeOnCompleted(box.MoveNext);
        }

        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine
            => stateMachine.MoveNext();

        public void SetStateMachine(IAsyncStateMachine stateMachine) { boxed = stateMachine; }

        IAsyncStateMachine boxed;

        // The state machine is copied to the heap once, on its first real wait, and resumed from there.
        IAsyncStateMachine Box<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine
        {
            if (boxed == null)
            {
                IAsyncStateMachine box = stateMachine;
                box.SetStateMachine(box);
                boxed = box;
            }
            return boxed;
        }
    }
}
