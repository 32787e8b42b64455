/*
 * Sets up system 19: Initialize loads the map and tab tables, then starts system init. The socket
 * responder, AwakenData and requester are created only once the tables are loaded and the system
 * is opened. OnInitSystem and FinishDBLoaded each check the other's flag, so whichever of the two
 * finishes second starts the module.
 */
using AOT;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class AwakenModule : SystemSingleton<AwakenModule>
    {
        #region 1.LoadDB
        public override void Initialize()
        {
            base.Initialize();
            systemId = 19;
            LoadDB();
            InitSystem();
        }

        public override void Clean()
        {            
            // Unhooks the function-open listener before the base cleanup runs.
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }


        protected override void LoadDB()
        {
            base.LoadDB();
            LoadGroupDB<MapBaseDB, AwakenMountainDB>("Db/awakenMountain.bytes");
            LoadDB<AwakenTabDB>("Db/awakenTab.bytes");
        }
        #endregion
        #region 3.InitLogic       
        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            if(this.dbLoaded) OnInitModule();
        }

        protected override void FinishDBLoaded()
        {
            base.FinishDBLoaded();
            if (this.systemOpened) OnInitModule();
        }


        void OnInitModule()
        {
            SocketModule.Ins.AddResponser<AwakenResponser>();
            ManagedSingleton<AwakenData>.Ins.Initialize();
            BaseRequester<AwakenRequester>.Ins.Initialize();
        }

        #endregion
     }
}
