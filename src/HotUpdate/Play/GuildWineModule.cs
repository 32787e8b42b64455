/*
 * Registers the wine feature as system 73. Initialize sets systemId before calling InitSystem;
 * OnInitSystem initializes GuildWineData; Clean removes the function-open listener and then runs
 * the base cleanup.
 */
using HotUpdate.Event;
using HotUpdate.UI;

namespace HotUpdate.Play
{
    public class GuildWineModule : SystemSingleton<GuildWineModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = 73;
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
            ManagedSingleton<GuildWineData>.Ins.Initialize();
            OnInitialize();
        }
    }
}
