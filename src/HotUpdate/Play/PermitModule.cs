/*
 * Sets up the pass feature as system 6. Initialize sets systemId before InitSystem, OnInitSystem
 * loads the level-task and buy tables, and FinishDBLoaded then registers PermitResponser and
 * initializes PermitData and PermitRequester.
 */
using AOT;
using HotUpdate.Socket;
using UnityEngine;
namespace HotUpdate.Play
{
    /// <summary>
    /// 通行证模块类
    /// </summary>
    public class PermitModule : SystemSingleton<PermitModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            // Must be set before InitSystem runs; PermitResponser raises the module-initialized
            // event with this id.
            systemId = 6;
            InitSystem();
        }
        public override void Clean()
        {
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }
        protected override void LoadDB()
        {
            LoadDB<PassLevelTaskTargetDB>("Db/passLevelTaskTarget.bytes", false);
            LoadDB<PermitBuyDB>("Db/permitBuy.bytes", true);
        }

        protected override void FinishDBLoaded()
        {
            //注册监听器
            Singleton<SocketModule>.Ins.AddResponser<PermitResponser>();
            ManagedSingleton<PermitData>.Ins.Initialize();
            PermitRequester.Ins.Initialize();
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            LoadDB();
        }

      
    }

}
