using System;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace asap.core
{
    public enum EStageLoadState
    {
        Start,
        End,
    }

    /// <summary>Published when a stage begins loading (Start) and once it has started (End).</summary>
    public class StageLoadEvent
    {
        public string stageId;
        public EStageLoadState state;
    }

    /// <summary>One part of a stage (the login screen, the fishing scene, a mini game).</summary>
    public interface IAct
    {
        string ActId { get; }
        Task<bool> StartAsync();
        Task StopAsync();
    }

    /// <summary>
    /// An act: a component on the act's prefab, which its stage loads by the act's address, fills
    /// with the container's services and starts; Unload asks the stage for the next act.
    /// </summary>
    public abstract class AGameAct : MonoBehaviour, IAct
    {
        public string ActId { get; internal set; }

        internal AStage stage;

        public virtual Task<bool> StartAsync() => Task.FromResult(true);

        public virtual Task StopAsync()
        {
            OnStopped();
            return Task.CompletedTask;
        }

        protected virtual void OnStopped() { }

        protected virtual void OnDestroy() { }

        /// <summary>Tells the stage that this act is done; the stage decides what comes next.</summary>
        protected void Unload()
        {
            if (stage != null)
                stage.ActDone(this);
        }
    }

    /// <summary>
    /// A stage of the game (login, fishing): it owns one running act at a time, and StartAsync
    /// loads the act named by startActId.
    /// </summary>
    public abstract class AStage : MonoBehaviour
    {
        protected string startActId;

        public string StageId { get; internal set; }

        private AGameAct currentAct;

        protected IContainer Container => GContext.container;

        protected IObservable<T> OnEvent<T>() => GContext.OnEvent<T>();

        protected void Publish<T>(T evt) => GContext.Publish(evt);

        public virtual async Task StartAsync()
        {
            if (!string.IsNullOrEmpty(startActId))
                await LoadActAsync(startActId);
        }

        public virtual async Task Stop()
        {
            await UnloadCurrentAct();
        }

        protected virtual void OnDestroy() { }

        protected virtual Task OnActLoaded(IAct act) => Task.CompletedTask;

        /// <summary>Called when the running act unloads itself; actId is that act's id.</summary>
        protected virtual Task RequestNextAct(string actId) => Task.CompletedTask;

        /// <summary>
        /// Stops the running act, instantiates the prefab at the address actId, takes the act
        /// component of that name from it, injects and starts it.
        /// </summary>
        protected async Task LoadActAsync(string actId)
        {
            await UnloadCurrentAct();
            var type = FindType(actId, typeof(AGameAct));
            if (type == null)
                throw new InvalidOperationException($"no act named {actId}");
            var go = await Addressables.InstantiateAsync(actId, transform).Task;
            if (go == null)
                go = new GameObject(actId);
            var act = (AGameAct)(go.GetComponent(type) ?? go.AddComponent(type));
            act.ActId = actId;
            act.stage = this;
            currentAct = act;
            Container.Inject(act);
            Debug.Log($"[{StageId}] act {actId} starting");
            if (!await act.StartAsync())
                Debug.LogWarning($"[{StageId}] act {actId} did not start");
            await OnActLoaded(act);
        }

        internal async void ActDone(AGameAct act)
        {
            try
            {
                await RequestNextAct(act.ActId);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        private async Task UnloadCurrentAct()
        {
            var act = currentAct;
            if (act == null)
                return;
            currentAct = null;
            await act.StopAsync();
            if (act != null)
                Destroy(act.gameObject);
        }

        internal static Type FindType(string name, Type baseType)
        {
            return AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a =>
                {
                    try { return a.GetTypes(); }
                    catch (System.Reflection.ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
                })
                .FirstOrDefault(t => t.Name == name && baseType.IsAssignableFrom(t) && !t.IsAbstract);
        }
    }

    public interface IStageService
    {
        AStage GetStage(string stageId);
        Task SwitchStageAsync(string stageId);
    }

    /// <summary>
    /// Keeps the running stage: switching stops and destroys it, then creates the stage class of
    /// the given name on a new object, injects and starts it.
    /// </summary>
    public class StageService : IStageService
    {
        private AStage current;

        public AStage GetStage(string stageId)
        {
            return current != null && current.StageId == stageId ? current : null;
        }

        public async Task SwitchStageAsync(string stageId)
        {
            GContext.Publish(new StageLoadEvent { stageId = stageId, state = EStageLoadState.Start });
            if (current != null)
            {
                var old = current;
                current = null;
                await old.Stop();
                UnityEngine.Object.Destroy(old.gameObject);
            }
            var type = AStage.FindType(stageId, typeof(AStage));
            if (type == null)
                throw new InvalidOperationException($"no stage named {stageId}");
            var go = new GameObject(stageId);
            UnityEngine.Object.DontDestroyOnLoad(go);
            var stage = (AStage)go.AddComponent(type);
            stage.StageId = stageId;
            current = stage;
            GContext.container.Inject(stage);
            Debug.Log($"[StageService] {stageId} starting");
            await stage.StartAsync();
            GContext.Publish(new StageLoadEvent { stageId = stageId, state = EStageLoadState.End });
        }
    }

    public static class ContainerStageExtenssion
    {
        public static AStage ResolveStage(this IContainer container, string stageId)
        {
            return container.Resolve<IStageService>()?.GetStage(stageId);
        }
    }
}
