/*
 * Call sub-system with systemId 62, the id CallClientData gives CallRune. Initialize sets the id
 * and calls InitSystem. OnInitSystem then runs OnInitialize, and Clean drops the function-open
 * listener.
 */
namespace HotUpdate.Play
{
    public class CallRuneModule : SystemSingleton<CallRuneModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = 62;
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
