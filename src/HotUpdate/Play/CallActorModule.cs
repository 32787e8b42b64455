/*
 * Call sub-system with systemId 61, the id CallClientData gives CallActor. Initialize sets the id
 * and calls InitSystem. OnInitSystem then runs OnInitialize, and Clean drops the function-open
 * listener.
 */
namespace HotUpdate.Play
{
    public class CallActorModule : SystemSingleton<CallActorModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = 61;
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
