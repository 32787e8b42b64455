/*
 * Registers equipment as system 30. Initializing the system loads the equip table, and once
 * loading finishes it adds the equipment responder and initializes EquipData.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class EquipModule : SystemSingleton<EquipModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = 30;
            InitSystem();
        }
        public override void Clean()
        {
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }
        protected override void LoadDB()
        {
            base.LoadDB();
            LoadDB<EquipDB>("Db/equip.bytes", false, 10);
        }
        protected override void FinishDBLoaded()
        {
            base.FinishDBLoaded();
            Singleton<SocketModule>.Ins.AddResponser<EquipResponser>();
            // Must come after the table load, because EquipData.Initialize reads every EquipDB
            // entry.
            EquipData.Ins.Initialize();
        }
        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            LoadDB();
        }
    }
}
