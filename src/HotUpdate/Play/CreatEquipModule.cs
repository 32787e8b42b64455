/*
 * Registers the crafting system under system id 122, the value the window also uses in its red-dot
 * keys. Initialize sets systemId before InitSystem, whose OnInitSystem path loads the manufacture,
 * label and equip-effect tables. Once FinishDBLoaded runs, CreatEquipData is initialized from
 * those tables before OnInitialize.
 */
namespace HotUpdate.Play
{
    public class CreatEquipModule : SystemSingleton<CreatEquipModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = 122;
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
            LoadDB<ManufactureDB>("Db/manufacture.bytes", false, 10);
            LoadDB<ManufactureLabelDB>("Db/manufactureLabel.bytes", false, 10);
            LoadDB<ManufactureEquipEffectDB>("Db/manufactureEquipEffect.bytes", true, 10);
        }

        protected override void FinishDBLoaded()
        {
            base.FinishDBLoaded();
            ManagedSingleton<CreatEquipData>.Ins.Initialize();
            OnInitialize();
        }
    }
}
