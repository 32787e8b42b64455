/*
 * Registers the guild shop as a system module. When the system initializes, it initializes
 * GuildShopData and then runs the module's own OnInitialize.
 */
using AOT;
using HotUpdate.UI;
using UnityEngine;

namespace HotUpdate.Play
{
    public class GuildShopModule : SystemSingleton<GuildShopModule>
    {
        /// <summary>
        /// 模块初始化
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            // systemId is assigned before InitSystem is called so the id is in place for it.
            systemId = 72;
            InitSystem();
        }

        /// <summary>
        /// 注销需要释放的资源
        /// </summary>
        public override void Clean()
        {
            // The function-open event is removed before the base cleanup runs.
            RemoveEventOnSystemFunctionOpen();
            base.Clean(); 
        }
        
        /// <summary>
        /// 当系统开放时需要加载数据
        /// </summary>
        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            ManagedSingleton<GuildShopData>.Ins.Initialize();
            OnInitialize();
        }
        
    }
}
