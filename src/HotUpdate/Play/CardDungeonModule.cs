/*
 * Starts the card-mountain system. Initialize sets the system id and calls InitSystem, and the
 * OnInitSystem override loads the bless table and the mountain table grouped under MapBaseDB.
 * After loading, FinishDBLoaded creates the CardDungeonInfo for the Card dungeon type, registers
 * the card-mountain responser and then asks the server for the dungeon info.
 */
using HotUpdate.Socket;
using HotUpdate.UI;
using SuperScrollView;
using UnityEngine;
using AOT;
namespace HotUpdate.Play
{
    public class CardDungeonModule : SystemSingleton<CardDungeonModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = (int)SystemId.CARD_MOUNTAIN;
            InitSystem();
        }

        public override void Clean()
        {
            // Removes the system-open listener before the base cleanup runs.
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }

        protected override void LoadDB()
        {
            LoadDB<CardBlessDB>("Db/cardBless.bytes", true, 10);
            LoadGroupDB<MapBaseDB, CardMountainDB>("Db/cardMountain.bytes", false, 10);
        }

        protected override void FinishDBLoaded()
        {
            // Order here: create the info object, then register the responser, then send the
            // request.
            ManagedSingleton<DungeonData>.Ins.CreateDungeonInfo<CardDungeonInfo>((int)DungeonSystemType.Card);
            Singleton<SocketModule>.Ins.AddResponser<CardMountainResponser>();
            BaseRequester<CardDungeonRequester>.Ins.GetDungeonInfo();
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            LoadDB();
        }
    }
}
