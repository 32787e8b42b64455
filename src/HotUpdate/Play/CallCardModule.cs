/*
 * Call sub-system with systemId 63, the id CallClientData gives CallCard. Initialize sets the id
 * and calls InitSystem. OnInitSystem then runs OnInitialize, and Clean drops the function-open
 * listener.
 */
namespace HotUpdate.Play
{
    public class CallCardModule : SystemSingleton<CallCardModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = 63;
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
