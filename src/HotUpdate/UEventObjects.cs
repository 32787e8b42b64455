/*
 * Unity lifecycle hooks, each extending IUnityObjectEvent, split into separate interfaces for
 * enable, disable and destroy, Update, LateUpdate and Start.
 */
namespace HotUpdate
{
    public interface IUEventSimple : IUnityObjectEvent
    {
        void OnEnable();
        void OnDisable();
        void OnDestroy();
    }

    public interface IUEventUpdate : IUnityObjectEvent //更新执行触发器
    {
        void Update();
    }

    public interface IUEventLateUpdate : IUnityObjectEvent //更新执行触发器
    {
        void LateUpdate();
    }

    public interface IUEventStart : IUnityObjectEvent
    {
        void Start();
    }
}
