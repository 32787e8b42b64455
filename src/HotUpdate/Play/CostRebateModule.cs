/*
 * Registers the cost rebate system under id 152. Setup initializes the data store first, then
 * registers the reply handler, then initializes the requester, whose Initialize sends the first
 * data request.
 */
using HotUpdate.Socket;
using UnityEngine;
using AOT;
using Proto;

namespace HotUpdate.Play
{
    public class CostRebateModule : SystemSingleton<CostRebateModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = 152;
            InitSystem();
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            ManagedSingleton<CostRebateData>.Ins.Initialize();
            Singleton<SocketModule>.Ins.AddResponser<CallRebateResponser>();
            BaseRequester<CallRebateRequester>.Ins.Initialize();
        }
    }
}
