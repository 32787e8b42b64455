/*
 * Runs system 9 through the SystemSingleton base: it sets the id, then starts the system.
 */
using UnityEngine;

namespace HotUpdate.Play
{
    public class HeavenModule : SystemSingleton<HeavenModule>
    {

        public override void Initialize()
        {
            base.Initialize();
            // systemId has to be set before InitSystem, which runs after base.Initialize.
            systemId = 9;
            this.InitSystem();
        }

        public override void Clean()
        {
            // Unhooks the function-open event before the base cleanup runs.
            this.RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            this.OnInitialize();
        }
    }

}
