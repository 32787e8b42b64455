// Stand-in for UniRx: the engine side: the dispatcher object that drives the timers each frame, AddTo a GameObject, and the UI observables.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UniRx
{
    /// <summary>Lives on the hidden "MainThreadDispatcher" object; each frame it brings the due timers round.</summary>
    internal sealed class MainThreadDispatcher : MonoBehaviour
    {
        internal static MainThreadDispatcher instance;

        void Update() => FrameScheduler.Tick(Time.deltaTime, Time.unscaledDeltaTime);
    }

    internal static partial class FrameScheduler
    {
        static partial void EnsureDriver()
        {
            if (MainThreadDispatcher.instance != null) return;
            var go = new GameObject("MainThreadDispatcher");
            UnityEngine.Object.DontDestroyOnLoad(go);
            MainThreadDispatcher.instance = go.AddComponent<MainThreadDispatcher>();
            LogException = Debug.LogException;
        }

        static partial void ReadClock(ref float time, ref float unscaledTime, ref int frame)
        {
            time = Time.time;
            unscaledTime = Time.unscaledTime;
            frame = Time.frameCount;
        }
    }

    /// <summary>Disposes what was added to it when its GameObject is destroyed.</summary>
    internal sealed class ObservableDestroyTrigger : MonoBehaviour
    {
        readonly List<IDisposable> disposeOnDestroy = new List<IDisposable>();
        bool destroyed;

        internal void AddDisposableOnDestroy(IDisposable disposable)
        {
            if (destroyed) { disposable.Dispose(); return; }
            disposeOnDestroy.Add(disposable);
        }

        void OnDestroy()
        {
            if (destroyed) return;
            destroyed = true;
            var all = disposeOnDestroy.ToArray();
            disposeOnDestroy.Clear();
            foreach (var d in all) d.Dispose();
        }
    }

    public static partial class DisposableExtensions
    {
        /// <summary>Disposes the subscription when the GameObject is destroyed.</summary>
        static T AddTo<T>(T disposable, GameObject gameObject) where T : IDisposable
        {
            // Unlike UniRx, where this overload is a public extension method callable on any
            // GameObject, here it is private and reachable only through the Component overload
            // below.
            if (gameObject == null) { disposable.Dispose(); return disposable; }
            var trigger = gameObject.GetComponent<ObservableDestroyTrigger>();
            if (trigger == null) trigger = gameObject.AddComponent<ObservableDestroyTrigger>();
            trigger.AddDisposableOnDestroy(disposable);
            return disposable;
        }

        public static T AddTo<T>(this T disposable, Component gameObjectComponent) where T : IDisposable
        {
            if (gameObjectComponent == null) { disposable.Dispose(); return disposable; }
            return AddTo(disposable, gameObjectComponent.gameObject);
        }
    }

    public static partial class UnityEventExtensions
    {
        public static IObservable<Unit> AsObservable(this UnityEvent unityEvent)
            => Observable.Create<Unit>(o =>
            {
                UnityAction h = () => o.OnNext(Unit.Default);
                unityEvent.AddListener(h);
                return Disposable.Create(() => unityEvent.RemoveListener(h));
            });

        public static IObservable<T> AsObservable<T>(this UnityEvent<T> unityEvent)
            => Observable.Create<T>(o =>
            {
                UnityAction<T> h = x => o.OnNext(x);
                unityEvent.AddListener(h);
                return Disposable.Create(() => unityEvent.RemoveListener(h));
            });
    }

    public static partial class UnityUIComponentExtensions
    {
        public static IObservable<Unit> OnClickAsObservable(this Button button) => button.onClick.AsObservable();

        /// <summary>The toggle's value now, then each change.</summary>
        public static IObservable<bool> OnValueChangedAsObservable(this Toggle toggle)
            => Observable.Create<bool>(o =>
            {
                o.OnNext(toggle.isOn);
                return toggle.onValueChanged.AsObservable().Subscribe(o);
            });

        /// <summary>The slider's value now, then each change.</summary>
        public static IObservable<float> OnValueChangedAsObservable(this Slider slider)
            => Observable.Create<float>(o =>
            {
                o.OnNext(slider.value);
                return slider.onValueChanged.AsObservable().Subscribe(o);
            });

        public static IObservable<Vector2> OnValueChangedAsObservable(this ScrollRect scrollRect) => scrollRect.onValueChanged.AsObservable();
    }
}
