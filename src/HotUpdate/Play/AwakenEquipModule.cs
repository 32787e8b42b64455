/*
 * Registers the feature as system 121, loads its ten enhancement, wash, resolve, jie and star
 * tables when the system initializes, and then initializes the AwakenEquipData and
 * EquipResolveData singletons.
 */
namespace HotUpdate.Play
{
    public class AwakenEquipModule: SystemSingleton<AwakenEquipModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            // systemId is set before InitSystem is called.
            systemId = 121;
            InitSystem();
        }

        public override void Clean()
        {
            // Drops the system-open listener before base cleanup.
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }

        protected override void LoadDB()
        {
            LoadDB<IntensifyEquipLevelRateDB>("Db/intensifyEquipLevelRate.bytes", false, 10);
            LoadDB<IntensifyLevelsDB>("Db/intensifyLevels.bytes", false, 10);
            LoadDB<IntensifyQualityRateDB>("Db/intensifyQualityRate.bytes", false, 10);
            LoadDB<IntensifyRaceAttrRateDB>("Db/intensifyRaceAttrRate.bytes", false, 10);
            LoadDB<IntensifyTypeBaseRateDB>("Db/intensifyTypeBaseRate.bytes", false, 10);
            LoadDB<WashBaseDB>("Db/washBase.bytes", false, 10);
            LoadDB<WashLockDB>("Db/washLock.bytes", false, 10);
            LoadDB<EquipResolveDB>("Db/equipResolve.bytes", false, 10);
            LoadDB<EquipJieDB>("Db/equipJie.bytes", false, 10);
            LoadDB<EquipStarsDB>("Db/equipStars.bytes", false, 10);
        }
        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            LoadDB();
        }
        protected override void FinishDBLoaded()
        {
            // Both data singletons are initialized before OnInitialize is called.
            ManagedSingleton<AwakenEquipData>.Ins.Initialize();
            ManagedSingleton<EquipResolveData>.Ins.Initialize();
            OnInitialize();
        }
    }
}
