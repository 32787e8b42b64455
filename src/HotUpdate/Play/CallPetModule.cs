/*
 * Call sub-system with systemId 60, the id CallClientData gives CallPet. Initialize sets the id
 * and calls InitSystem. OnInitSystem then runs OnInitialize, and Clean drops the function-open
 * listener.
 */
namespace HotUpdate.Play
{
    public class CallPetModule : SystemSingleton<CallPetModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = 60;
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
