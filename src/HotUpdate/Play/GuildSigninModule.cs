/*
 * Guild sign-in system with id 71; the system's init initializes GuildSigninData before calling
 * OnInitialize.
 */
using HotUpdate.Event;

namespace HotUpdate.Play
{
    // 公会签到与捐献
    public class GuildSigninModule : SystemSingleton<GuildSigninModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = 71;
            InitSystem();
        }

        public override void Clean()
        {
            // Removes the function-open event handler before the base cleanup.
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            ManagedSingleton<GuildSigninData>.Ins.Initialize();
            OnInitialize();
        }
    }
}
