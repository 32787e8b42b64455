/*
 * Runs the pass prize system. Initialize sets the system id and creates an HD node whose state is
 * DungeonData.MainDungeonRewardBtn, re-evaluated whenever a main dungeon reward is claimed or
 * reward info arrives. InitSystem then runs, and OnInitSystem calls OnInitialize.
 */
using UnityEngine;
using AOT;
using HotUpdate;
using HotUpdate.Event;


namespace HotUpdate.Play
{
    public class PassPrizeModule : SystemSingleton<PassPrizeModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = (int)FunctionId.PassPrize;

            // The HD node is set up before InitSystem, so it already exists when the system
            // initializes.
            InitHD();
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

        void InitHD()
        {
            HDNode node = Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(110), true);
            node.SetFunc(CheckHD);
            node.RegisterEvent(EventId.MainDungeon_Reward_GetOk);
            node.RegisterEvent(EventId.MainDungeon_Reward_Info_GetOk);
        }

        bool CheckHD()
        {
            return ManagedSingleton<DungeonData>.Ins.MainDungeonRewardBtn();
        }

    }

}
