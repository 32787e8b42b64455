/*
 * Sets up the stronghold system: Initialize sets its system id and starts setup, and OnInitSystem
 * loads the stronghold tables. FinishDBLoaded then registers the socket responser and initialises
 * StrongholdData before finishing initialisation.
 */
using HotUpdate.Socket;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace HotUpdate.Play {
    public class StrongholdModule : SystemSingleton<StrongholdModule> {
        public override void Initialize() {
            base.Initialize();
            systemId = 144;
            InitSystem();
        }

        public override void Clean() {
            base.Clean();
        }

        protected override void OnInitSystem() {
            base.OnInitSystem();
            LoadDB();
        }

        protected override void LoadDB() {
            LoadDB<StrongpointDB>("Db/strongpoint.bytes",false , 10);
            LoadDB<StrongholdColorDB>("Db/strongholdColor.bytes",false , 10);
            LoadGroupDB<StrongpointBaseRankAwardDB , StrongpointGuildRankAwardDB>("Db/strongpointGuildRankAward.bytes",false , 10);
            LoadGroupDB<StrongpointBaseRankAwardDB , StrongpointPersonalRankAwardDB>("Db/strongpointPersonalRankAward.bytes",false , 10);
        }
        
        protected override void FinishDBLoaded() {
            SocketModule.Ins.AddResponser<StrongholdResponser>();
            // StrongholdData is initialised only after the tables load, and the grid manager
            // builds its cells from this data's Data.
            ManagedSingleton<StrongholdData>.Ins.Initialize();
            OnInitialize();
        }
    }
}
