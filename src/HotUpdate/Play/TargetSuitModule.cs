/*
 * Brings up system 123 in the same way: after Initialize sets the id, OnInitSystem loads
 * EquipSuitAchievementDB, and FinishDBLoaded initializes ActivationEquipSuitData only once that
 * table is loaded, then calls OnInitialize.
 */
namespace HotUpdate.Play
{
    public class TargetSuitModule : SystemSingleton<TargetSuitModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = 123;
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
            base.LoadDB();
            this.LoadDB<EquipSuitAchievementDB>("Db/equipSuitAchievement.bytes", false, 10);
        }

        protected override void FinishDBLoaded()
        {
            base.FinishDBLoaded();
            ManagedSingleton<ActivationEquipSuitData>.Ins.Initialize();
            OnInitialize();
        }
    }
}
