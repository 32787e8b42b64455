/*
 * A system singleton whose Initialize runs OnInitSystem, which initializes HotmoreData and then
 * calls OnInitialize.
 */
using AOT;
using UnityEngine;

namespace HotUpdate.Play
{
    public class HotmoreModule : SystemSingleton<HotmoreModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            OnInitSystem();
        }

        public override void Clean()
        {
            base.Clean();
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            ManagedSingleton<HotmoreData>.Ins.Initialize();
            OnInitialize();
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
