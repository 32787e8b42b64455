using System;
using System.Threading.Tasks;
using UnityEngine;

namespace asap.core
{
    /// <summary>
    /// A context component: it holds the game-wide service container and event bus, and runs its
    /// SetupAsync when it starts. The root context and each stage's context derive from it.
    /// </summary>
    public class GContext : MonoBehaviour
    {
        public static readonly IContainer container = new ServiceContainer();

        private static readonly IEventAggregator eventAggregator = new EventAggregator();

        public static T Resolve<T>() => container.Resolve<T>();

        public static T GetService<T>() => container.Resolve<T>();

        /// <summary>Sends evt to every subscriber of its type on the game-wide bus.</summary>
        public static void Publish<T>(T evt) => eventAggregator.Publish(evt);

        public static IObservable<T> OnEvent<T>() => eventAggregator.GetEvent<T>();

        protected virtual Task SetupAsync() => Task.CompletedTask;

        protected virtual async void Start()
        {
            try
            {
                await SetupAsync();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
