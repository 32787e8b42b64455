/*
 * Call sub-system with systemId 59, the id CallClientData gives CallEquip. Initialize sets the id
 * and calls InitSystem. OnInitSystem then runs OnInitialize, and Clean drops the function-open
 * listener.
 */
namespace HotUpdate.Play
{
    public class CallEquipModule : SystemSingleton<CallEquipModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = 59;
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
