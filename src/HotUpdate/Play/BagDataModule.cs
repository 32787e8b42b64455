/*
 * Bag system singleton: Initialize tags it with SystemId.BAG and runs InitSystem, whose
 * OnInitSystem hook calls OnInitialize; Clean removes the function-open listener before the base
 * cleanup.
 */
using HotUpdate;
using HotUpdate.Event;
using HotUpdate.UI;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 背包系统处理类
    /// </summary>
    public class BagDataModule : SystemSingleton<BagDataModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = (int)SystemId.BAG;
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
            OnInitialize();
        }
    }
}
