/*
 * Sets systemId before calling InitSystem. In the OnInitSystem override it registers
 * WeaponSpiritResponser with the socket module, then initializes WeaponSpiritData and
 * WeaponSpiritRequester, and finally calls OnInitialize. Clean removes the system-open event
 * handler before the base cleanup runs.
 */
using AOT;
using UnityEngine;

namespace HotUpdate.Play
{
    public class WeaponSpiritModule : SystemSingleton<WeaponSpiritModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = 28;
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
            Singleton<HotUpdate.Socket.SocketModule>.Ins.AddResponser<WeaponSpiritResponser>();
            ManagedSingleton<WeaponSpiritData>.Ins.Initialize();
            BaseRequester<WeaponSpiritRequester>.Ins.Initialize();
            OnInitialize();
        }
    }
}
