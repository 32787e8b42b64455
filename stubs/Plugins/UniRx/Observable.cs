// Stand-in for UniRx: Observable.Interval and NextFrame on the frame loop, the operators src uses, and await on an observable.
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace UniRx
{
    public static partial class Observable
    {
        sealed class AnonymousObservable<T> : IObservable<T>
        {
            readonly Func<IObserver<T>, IDisposable> subscribe;
            public AnonymousObservable(Func<IObserver<T>, IDisposable> subscribe) { this.subscribe = subscribe; }
            public IDisposable Subscribe(IObserver<T> observer) => subscribe(observer) ?? Disposable.Empty;
        }

        internal static IObservable<T> Create<T>(Func<IObserver<T>, IDisposable> subscribe) => new AnonymousObservable<T>(subscribe);

        /// <summary>0, 1, 2, ... one every period (scaled game time), the first after one period.</summary>
        public static IObservable<long> Interval(TimeSpan period) => Timer(period, period);

        static IObservable<long> Timer(TimeSpan dueTime, TimeSpan period)
            => Create<long>(o =>
            {
                long n = 0;
                return FrameScheduler.Every(dueTime, period, false, () => o.OnNext(n++));
            });

        public static IObservable<Unit> NextFrame()
            => Create<Unit>(o => FrameScheduler.AfterFrames(1, () => { o.OnNext(Unit.Default); o.OnCompleted(); }));

        /// <summary>
        /// Unlike UniRx, which sends an exception thrown by the predicate to OnError and ends the
        /// subscription, here it propagates out of the source's OnNext; TakeWhile below behaves the
        /// same way.
        /// </summary>
        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate)
            => Create<T>(o => source.Subscribe(Observer.Create<T>(x => { if (predicate(x)) o.OnNext(x); }, o.OnError, o.OnCompleted)));

        public static IObservable<T> Skip<T>(this IObservable<T> source, int count)
            => Create<T>(o =>
            {
                int left = count;
                return source.Subscribe(Observer.Create<T>(x => { if (left > 0) left--; else o.OnNext(x); }, o.OnError, o.OnCompleted));
            });

        public static IObservable<T> TakeWhile<T>(this IObservable<T> source, Func<T, bool> predicate)
            => Create<T>(o =>
            {
                var holder = new Holder();
                holder.Set(source.Subscribe(Observer.Create<T>(x =>
                {
                    if (holder.IsDisposed) return;
                    if (predicate(x)) o.OnNext(x);
                    else { holder.Dispose(); o.OnCompleted(); }
                }, o.OnError, o.OnCompleted)));
                return holder;
            });

        /// <summary>await on an observable: its last value when it completes.</summary>
        public static TaskAwaiter<T> GetAwaiter<T>(this IObservable<T> source)
        {
            var tcs = new TaskCompletionSource<T>();
            bool has = false;
            T last = default(T);
            source.Subscribe(Observer.Create<T>(
                x => { has = true; last = x; },
                e => tcs.TrySetException(e),
                () => { if (has) tcs.TrySetResult(last); else tcs.TrySetException(new InvalidOperationException("sequence is empty")); }));
            return tcs.Task.GetAwaiter();
        }
    }
}
