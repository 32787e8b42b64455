/*
 * Registers the gods-war system under id 140 and loads its rank-award, survival-award and map
 * tables. Once the tables are loaded it initializes the gods-fight data, adds the socket responder
 * and initializes the requester before finishing its own setup. Clean removes the system-open hook
 * before the base cleanup.
 */
using AOT;
using HotUpdate.Socket;
using UnityEngine;
using UnityEngine.Rendering;

namespace HotUpdate.Play
{
    public class GodsFightModule : SystemSingleton<GodsFightModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = 140;
            InitSystem();
        }
        public override void Clean()
        {
            RemoveEventOnSystemFunctionOpen();

            base.Clean();
        }
        
        protected override void LoadDB()
        {
            LoadDB<GodsWarRankAwardDB>("Db/godsWarRankAward.bytes", false, 10);
            LoadDB<GodsWarSurvivalAwardDB>("Db/godsWarSurvivalAward.bytes", false, 10);
            LoadGroupDB<MapBaseDB, GodsWarMapDB>("Db/godsWarMap.bytes", false, 10);
        }
        
        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            this.LoadDB();
        }
        
        /// <summary>
        /// Called only after the tables queued in LoadDB have loaded, so the data singleton can
        /// read them during Initialize.
        /// </summary>
        protected override void FinishDBLoaded()
        {
            ManagedSingleton<GodsFightData>.Ins.Initialize();
            SocketModule.Ins.AddResponser<GodsWarResponser>();
            GodsWarRequester.Ins.Initialize();
            OnInitialize();
        }

    }
}
