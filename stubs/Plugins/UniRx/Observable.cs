// Stand-in for UniRx: Observable's factories (Create, Return, Timer, Interval, NextFrame) and the operators src uses.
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

        public static IObservable<T> Create<T>(Func<IObserver<T>, IDisposable> subscribe) => new AnonymousObservable<T>(subscribe);

        public static IObservable<T> Return<T>(T value) => Create<T>(o => { o.OnNext(value); o.OnCompleted(); return Disposable.Empty; });

        public static IObservable<T> Empty<T>() => Create<T>(o => { o.OnCompleted(); return Disposable.Empty; });

        public static IObservable<T> Never<T>() => Create<T>(o => Disposable.Empty);

        /// <summary>0, 1, 2, ... one every period (scaled game time), the first after one period.</summary>
        public static IObservable<long> Interval(TimeSpan period) => Timer(period, period);

        public static IObservable<long> Timer(TimeSpan dueTime)
            => Create<long>(o => FrameScheduler.After(dueTime, false, () => { o.OnNext(0L); o.OnCompleted(); }));

        public static IObservable<long> Timer(TimeSpan dueTime, TimeSpan period)
            => Create<long>(o =>
            {
                long n = 0;
                return FrameScheduler.Every(dueTime, period, false, () => o.OnNext(n++));
            });

        public static IObservable<Unit> NextFrame()
            => Create<Unit>(o => FrameScheduler.AfterFrames(1, () => { o.OnNext(Unit.Default); o.OnCompleted(); }));

        public static IObservable<Unit> TimerFrame(int dueTimeFrameCount)
            => Create<Unit>(o => FrameScheduler.AfterFrames(dueTimeFrameCount, () => { o.OnNext(Unit.Default); o.OnCompleted(); }));

        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate)
            => Create<T>(o => source.Subscribe(Observer.Create<T>(x => { if (predicate(x)) o.OnNext(x); }, o.OnError, o.OnCompleted)));

        public static IObservable<TR> Select<T, TR>(this IObservable<T> source, Func<T, TR> selector)
            => Create<TR>(o => source.Subscribe(Observer.Create<T>(x => o.OnNext(selector(x)), o.OnError, o.OnCompleted)));

        public static IObservable<T> Skip<T>(this IObservable<T> source, int count)
            => Create<T>(o =>
            {
                int left = count;
                return source.Subscribe(Observer.Create<T>(x => { if (left > 0) left--; else o.OnNext(x); }, o.OnError, o.OnCompleted));
            });

        public static IObservable<T> Take<T>(this IObservable<T> source, int count)
            => Create<T>(o =>
            {
                if (count <= 0) { o.OnCompleted(); return Disposable.Empty; }
                int left = count;
                var holder = new Holder();
                holder.Set(source.Subscribe(Observer.Create<T>(x =>
                {
                    if (holder.IsDisposed || left <= 0) return;
                    left--;
                    o.OnNext(x);
                    if (left == 0) { holder.Dispose(); o.OnCompleted(); }
                }, o.OnError, o.OnCompleted)));
                return holder;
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

        public static IObservable<T> First<T>(this IObservable<T> source) => First(source, _ => true);

        /// <summary>The first value that passes, then completes; an error if the source ends without one.</summary>
        public static IObservable<T> First<T>(this IObservable<T> source, Func<T, bool> predicate)
            => Create<T>(o =>
            {
                var holder = new Holder();
                holder.Set(source.Subscribe(Observer.Create<T>(x =>
                {
                    if (holder.IsDisposed || !predicate(x)) return;
                    holder.Dispose();
                    o.OnNext(x);
                    o.OnCompleted();
                }, o.OnError, () => { if (!holder.IsDisposed) o.OnError(new InvalidOperationException("sequence is empty")); })));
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
