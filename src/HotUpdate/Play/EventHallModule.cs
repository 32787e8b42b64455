/*
 * Registers this hall as system 147: Initialize sets systemId to 147 before InitSystem, and Clean
 * removes the function-open handling before the base cleanup runs.
 */
namespace HotUpdate.Play
{
    public class EventHallModule : SystemSingleton<EventHallModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = 147;
            InitSystem();
        }

        public override void Clean()
        {
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            OnInitialize();
        }
    }
}
