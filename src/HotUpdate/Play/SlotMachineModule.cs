/*
 * Ties the slot-machine feature to the TurnTable open tag. When the system is set up, it
 * initializes the data singleton, registers the socket responser and initializes the requester.
 */
using UnityEngine;
using DG.Tweening;
using HotUpdate.Socket;
using Proto;
using AOT;

namespace HotUpdate.Play
{
    public class SlotMachineModule : SystemSingleton<SlotMachineModule>
    {
        public bool HDINIT = false;
        public override void Initialize()
        {
            base.Initialize();
            systemId = (int)OpenTag.TurnTable;
            InitSystem();
        }
        public int GetSystemId()
        {
            return systemId;
        }
        public override void Clean()
        {
            // Removes the open-system listener before the base class cleans up.
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            ManagedSingleton<SlotMachineData>.Ins.Initialize();
            Singleton<SocketModule>.Ins.AddResponser<SlotMachineResponser>();

            BaseRequester<SlotMachineRequester>.Ins.Initialize();
        }
    }

}
