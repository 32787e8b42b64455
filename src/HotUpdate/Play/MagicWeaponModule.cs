/*
 * Sets up the magic weapon system under system id 114: OnInitSystem loads its five static tables,
 * and FinishDBLoaded then wires up networking and data. Clean removes the function-open event hook
 * before the base cleanup.
 */
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class MagicWeaponModule : SystemSingleton<MagicWeaponModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = 114;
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
            LoadDB();
        }

        protected override void LoadDB()
        {
            LoadDB<MagicWeaponResonanceDB>("Db/magicWeaponResonance.bytes", false, 10);
            LoadDB<MagicWeaponFetterDB>("Db/magicWeaponFetter.bytes", false, 10);
            LoadDB<MagicWeaponSublimationDB>("Db/magicWeaponSublimation.bytes", false, 10);
            LoadDB<MagicWeaponStarDB>("Db/magicWeaponStar.bytes", false, 10);
            LoadDB<MagicWeaponFragmentTranformDB>("Db/magicWeaponFragmentTranform.bytes", false, 10);
        }

        protected override void FinishDBLoaded()
        {
            // This order registers the responser and initializes MagicWeaponData before
            // MagicWeaponRequester.Initialize sends its get-all request.
            AOT.Singleton<SocketModule>.Ins.AddResponser<MagicWeaponResponser>();
            ManagedSingleton<MagicWeaponData>.Ins.Initialize();
            BaseRequester<MagicWeaponRequester>.Ins.Initialize();
            OnInitialize();
        }
    }
}
