
/*
 * Registers the grow-up system under id 11, which GrowUpMainWindow also uses, creates its HD node,
 * and runs system initialization.
 */
namespace HotUpdate.Play
{
    public class GrowUpModule : SystemSingleton<GrowUpModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = 11;
            AOT.Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(systemId), true);
            InitSystem();
        }

        public override void Clean()
        {
            // Detaches the system-open listener before the base class cleans up.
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
