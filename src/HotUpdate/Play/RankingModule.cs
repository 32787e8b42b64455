/*
 * Ranking feature module. Initialize sets the system id and registers RankingResponser so ERank
 * replies reach its handlers. InitSystem then leads to OnInitSystem, which initializes
 * RankingData. Clean removes the system-open listener before running the base cleanup.
 */
using AOT;
using UnityEngine;

using HotUpdate.Play;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    /// <summary> 排行信息模块 </summary>
    public class RankingModule : SystemSingleton<RankingModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = (int) OpenSystemId.FUNC_RANKING;
            SocketModule.Ins.AddResponser<RankingResponser>();
            InitSystem();
        }
        
        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            ManagedSingleton<RankingData>.Ins.Initialize();
            OnInitialize();
        }

        public override void Clean()
        {
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
            
        }
    }
}
