/*
 * Registers this feature as system 146, loads the FreeEntranceTabDB table during system init, and
 * calls OnInitialize only after the table has finished loading.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace HotUpdate.Play
{
    public class FreeEntranceModule : SystemSingleton<FreeEntranceModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = 146;
            InitSystem();
        }
        public override void Clean()
        {
            // Removes the system-open listener before the base cleanup.
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            LoadDB();
        }

        protected override void LoadDB()
        {
            LoadDB<FreeEntranceTabDB>("Db/freeEntranceTab.bytes", false, 10);
        }

        protected override void FinishDBLoaded()
        {
            OnInitialize();
        }
    }
}
