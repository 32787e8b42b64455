/*
 * Sets up the guild system under system id 69. OnInitSystem loads the guild, totem, position, rank
 * prize, wine pool and training room tables, and the FinishDBLoaded hook then runs OnInitModule.
 * That method subscribes RefreshData to the daily reset event, registers the guild socket
 * responser and initializes the requester and each guild sub-module in a fixed order. RefreshData
 * only calls OnGuildGet on the guild requester.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;
using HotUpdate.UI;
using UnityEngine;
namespace HotUpdate.Play
{
    public class GuildModule : SystemSingleton<GuildModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = 69;
            InitSystem();
        }

        public override void Clean()
        {
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }

        protected override void LoadDB()
        {
            base.LoadDB();
            LoadDB<GangtotemDB>("Db/gangtotem.bytes");
            LoadDB<GuildlevelDB>("Db/guildlevel.bytes");
            LoadDB<GangpositionDB>("Db/gangposition.bytes");
            LoadDB<GuildDB>("Db/guild.bytes");
            LoadDB<GuildRankPrizeDB>("Db/guildRankPrize.bytes");
            LoadDB<WinePoolDB>("Db/winePool.bytes");
            LoadDB<TrainRoomSectionPrizeDB>("Db/trainRoomSectionPrize.bytes");
            LoadDB<TrainRoomPersonalPrizeDB>("Db/trainRoomPersonalPrize.bytes");
            LoadDB<TrainRoomRankPrizeDB>("Db/trainRoomRankPrize.bytes");

            // The mountain table goes through LoadGroupDB with MapBaseDB as its first type
            // argument, unlike the single-type tables above.
            LoadGroupDB<MapBaseDB, TrainRoomMountainDB>("Db/trainRoomMountain.bytes");
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            LoadDB();
        }

        protected override void FinishDBLoaded()
        {
            base.FinishDBLoaded();
            OnInitModule();
        }

        public void RefreshData()
        {
            BaseRequester<GuildRequester>.Ins.OnGuildGet();
        }

        /// <summary>
        /// 模块初始化
        /// </summary>
        private void OnInitModule()
        {
            // Each DailyReset_Hero event calls RefreshData and so OnGuildGet for as long as this
            // subscription stays registered.
            EventModule.Ins.WatchEvent(EventId.DailyReset_Hero, RefreshData, -1);
            // The responser is registered before the requester and the sub-modules are
            // initialized.
            SocketModule.Ins.AddResponser<GuildResponser>();
            BaseRequester<GuildRequester>.Ins.Initialize();
            ManagedSingleton<GuildInfoModule>.Ins.Initialize();
            ManagedSingleton<GuildGuardianModule>.Ins.Initialize();
            ManagedSingleton<GuildPracticeModule>.Ins.Initialize();

            ManagedSingleton<GuildLotteryModule>.Ins.Initialize();
            ManagedSingleton<GuildShopModule>.Ins.Initialize();
            ManagedSingleton<GuildSigninModule>.Ins.Initialize();
            ManagedSingleton<GuildWineModule>.Ins.Initialize();
        }
    }
}
