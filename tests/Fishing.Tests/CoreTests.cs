using System;
using System.Collections.Generic;
using asap.core;
using UniRx;
using Xunit;

namespace Fishing.Tests
{
    /// <summary>
    /// The game-wide service container and event bus (GContext) that every stage, act and data
    /// object of the fishing game is built and wired through.
    /// </summary>
    public class CoreTests
    {
        public interface IPart { }
        public class Part : IPart { }

        public interface IWhole { IPart Given { get; } }
        public class Whole : IWhole
        {
            public IPart Given { get; }
            [Inject] public IPart field;
            [Inject] private IPart Property { get; set; }
            public IPart Injected => Property;
            public Whole(IPart given) { Given = given; }
        }

        public class Early
        {
            [Inject] public IPart part;
        }

        public class Ping { public int n; }

        /// <summary>
        /// A singleton is made once, on first Resolve, and shared; a plain registration is made anew
        /// each time; a made service gets its constructor's parameters and its [Inject] fields and
        /// properties from the container; Unregister (LoginStage's reset) leaves nothing to resolve.
        /// </summary>
        [Fact]
        public void ContainerMakesSingletonsOnceAndFillsWhatTheyNeed()
        {
            var c = GContext.container;
            c.Register<IPart, Part>();
            c.Register<IWhole, Whole>().AsSingleton();
            try
            {
                var whole = (Whole)c.Resolve<IWhole>();
                Assert.Same(whole, GContext.Resolve<IWhole>());
                Assert.NotNull(whole.Given);
                Assert.NotNull(whole.field);
                Assert.NotNull(whole.Injected);
                Assert.NotSame(whole.Given, whole.field);
                Assert.NotSame(c.Resolve<IPart>(), c.Resolve<IPart>());

                c.Unregister<IWhole>();
                Assert.Null(c.Resolve<IWhole>());
                c.Register<IWhole, Whole>().AsSingleton();
                Assert.NotSame(whole, c.Resolve<IWhole>());
            }
            finally
            {
                c.Unregister<IWhole>();
                c.Unregister<IPart>();
            }
        }

        /// <summary>
        /// An instance registered inside an InjectionScope gets its [Inject] members when the
        /// (outermost) scope ends, so it finds services registered after it in the same scope (the
        /// heartbeat and the sound service at the start); outside a scope it is filled at once.
        /// </summary>
        [Fact]
        public void InjectionScopeFillsInstancesWhenItEnds()
        {
            var c = GContext.container;
            var unscoped = new Early();
            var scoped = new Early();
            try
            {
                c.RegisterInstance(unscoped);
                using (c.InjectionScope())
                {
                    using (c.InjectionScope())
                    {
                        c.RegisterInstance(scoped);
                        c.Register<IPart, Part>().AsSingleton();
                    }
                    Assert.Null(scoped.part);
                }
                Assert.Same(c.Resolve<IPart>(), scoped.part);
                Assert.Null(unscoped.part);
            }
            finally
            {
                c.Unregister<Early>();
                c.Unregister<IPart>();
            }
        }

        /// <summary>
        /// An event reaches every subscriber of its type in the order they subscribed, also when a
        /// subscriber unsubscribes while it is handled; after Dispose a subscriber gets no more.
        /// </summary>
        [Fact]
        public void EventsReachSubscribersUntilTheyUnsubscribe()
        {
            var got = new List<string>();
            IDisposable once = null;
            once = GContext.OnEvent<Ping>().Subscribe(p => { got.Add("once" + p.n); once.Dispose(); });
            var always = GContext.OnEvent<Ping>().Subscribe(p => got.Add("always" + p.n));
            try
            {
                GContext.Publish(new Ping { n = 1 });
                GContext.Publish(new Ping { n = 2 });
                GContext.Publish("not a ping");
                always.Dispose();
                GContext.Publish(new Ping { n = 3 });
                Assert.Equal(new[] { "once1", "always1", "always2" }, got);
            }
            finally
            {
                always.Dispose();
            }
        }
    }
}
