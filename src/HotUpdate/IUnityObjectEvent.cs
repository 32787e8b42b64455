/*
 * Declares a contract of two methods, Init and Reset, that take no arguments and return nothing.
 */
namespace HotUpdate
{
    //object生命周期管理
    public interface IUnityObjectEvent
    {
        void Init();

        void Reset();
    }
}
