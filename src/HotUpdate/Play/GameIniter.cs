/*
 * Sets up the client session. Socket responders and the misc requester are registered once each,
 * the main UI opens when the async database is ready, the default notice is requested, and the UI
 * loader phase is ended. A loaded callback then sets up scene info and opens the player's saved
 * map at the stored position, and the Load_Complete event starts the queued module initialisation.
 * InitModule initialises a fixed list of modules directly, then registers further initialisers
 * with ModuleInitManager, each keyed by a feature-opener id.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;
using HotUpdate.UI;
using UnityEngine;

namespace HotUpdate.Play
{
    public class GameIniter : Singleton<GameIniter>
    {
        /// <summary>
        /// Guards that make InitResponser and InitRequester run their body once, until Clear resets
        /// them.
        /// </summary>
        private bool initedResponser;
        private bool initedRequester;
        
        public override void Initialize()
        {
            InitResponser();
            InitRequester();

            // Covers both orders. If FirstAsyncLoader has already finished, the UI opens right
            // away; otherwise it opens when Load_AsyncDB fires, so InitUI runs in either case.
            if (Singleton<FirstAsyncLoader>.Ins.Loaded)
                OnLoadAsyncDB();
            else
                Singleton<EventModule>.Ins.WatchEvent(LoadEvent.Load_AsyncDB, OnLoadAsyncDB, 1);

            // 默認公告
            Singleton<BackstageModule>.Ins.GetDefaultNotice();

            // The UI loader phase is marked as ended only after the async-database check, so
            // opening the UI is already arranged by then.
            Singleton<LoaderModule>.Ins.LoaderEnd(LoaderPhase.UILoader);
            
            // Runs when LoaderModule reports loading done. Scene info is set up first, then the
            // saved scene is opened at the player's stored x and y only if its id is valid; with
            // an invalid id, no map is opened here.
            Singleton<LoaderModule>.Ins.SetLoadedCallback(() =>
            {
                Singleton<SceneModule>.Ins.InitSceneInfo();
                if(GlobalModule.SelfData.SceneId.IsValid)
                    Singleton<SceneModule>.Ins.OpenMap(GlobalModule.SelfData.SceneId.CfgId, GlobalModule.SelfData.x, GlobalModule.SelfData.y);
            });
            
            // Queued module initialisation waits for the whole load to complete, unlike InitUI,
            // which needs only the async database.
            Singleton<EventModule>.Ins.WatchEvent(LoadEvent.Load_Complete, OnLoadComplete, 1);
        }

        /// <summary>
        /// Resets both guards, so the next Initialize registers the responders and the requester
        /// again, and clears SceneController. The modules and opened views are not touched.
        /// </summary>
        public void Clear()
        {
            initedResponser = false;
            initedRequester = false;
            Singleton<SceneController>.Ins.Clear();
        }
        
        /// <summary>
        /// Registers each responder type with SocketModule. The guard stops a second Initialize
        /// from adding them again before Clear.
        /// </summary>
        private void InitResponser()
        {
            if (initedResponser)
                return;
            initedResponser = true;

            AddResponser<SceneResponser>();
            AddResponser<DropResponser>();
            AddResponser<PickResponser>();
            AddResponser<BuffResponser>();
            AddResponser<ChestResponser>();
            AddResponser<LimitPrizeResponster>();
            AddResponser<BoonResponser>();
            AddResponser<RemindResponser>();
        }

        /// <summary>
        /// Thin generic wrapper over SocketModule.AddResponser. The new() constraint lets the
        /// socket module construct each responder type itself.
        /// </summary>
        private void AddResponser<T>() where T : IResponser, new()
        {
            Singleton<SocketModule>.Ins.AddResponser<T>();
        }

        /// <summary>
        /// Initialises the misc requester once, under the same guard pattern as the responders.
        /// </summary>
        private void InitRequester()
        {
            if (initedRequester)
                return;
            initedRequester = true;

            BaseRequester<MiscRequester>.Ins.Initialize();
        }
        
        /// <summary>
        /// Initialises the listed modules directly, in this order, then hands the opener-keyed ones
        /// to InitQueueModule. Escrower's Initialize hooks SceneController's drag delegates and
        /// reads SystemOpener, so both must be usable before this runs.
        /// </summary>
        public void InitModule()
        {
            ManagedSingleton<ActorModule>.Ins.Initialize();
            ManagedSingleton<AwakenModule>.Ins.Initialize();
            ManagedSingleton<GrowUpModule>.Ins.Initialize();
            ManagedSingleton<CallModule>.Ins.Initialize();
            ManagedSingleton<ShopModule>.Ins.Initialize();
            ManagedSingleton<MysteriousShopModule>.Ins.Initialize();
            // This is only Escrower's setup step. Auto-battle itself still needs a Start call once
            // the map is ready, because Start stops while MapInited is false.
            Singleton<Escrower>.Ins.Initialize();
            ManagedSingleton<BagModule>.Ins.Initialize();
            ManagedSingleton<SkillModule>.Ins.Initialize();
            ManagedSingleton<EquipModule>.Ins.Initialize();
            Singleton<QueueWindowModule>.Ins.Initialize();
            Singleton<WallLogicer>.Ins.Initialize();
            ManagedSingleton<TaskModule>.Ins.Initialize();
            ManagedSingleton<HotmoreModule>.Ins.Initialize();
            ManagedSingleton<SettingModule>.Ins.Initialize();
            ManagedSingleton<RuneModule>.Ins.Initialize();
            ManagedSingleton<SelectChestModule>.Ins.Initialize();
            ManagedSingleton<ActivityModule>.Ins.Initialize();
            ManagedSingleton<RoleBaseModule>.Ins.Initialize();
            ManagedSingleton<AdvertModule>.Ins.Initialize();
            ManagedSingleton<GuideModule>.Ins.Initialize();
            ManagedSingleton<FunctionPreviewModule>.Ins.Initialize();
            ManagedSingleton<MailModule>.Ins.Initialize();
            ManagedSingleton<DungeonModule>.Ins.Initialize();
            ManagedSingleton<CardDungeonModule>.Ins.Initialize();
            ManagedSingleton<ClimbDungeonModule>.Ins.Initialize();
            ManagedSingleton<DiamondDungeonModule>.Ins.Initialize();
            ManagedSingleton<GodProtectDungeonModule>.Ins.Initialize();
            ManagedSingleton<NecklaceDungeonModule>.Ins.Initialize();
            ManagedSingleton<PetDungeonModule>.Ins.Initialize();
            ManagedSingleton<RingDungeonModule>.Ins.Initialize();
            ManagedSingleton<RuneDungeonModule>.Ins.Initialize();
            ManagedSingleton<SilverDungeonModule>.Ins.Initialize();
            ManagedSingleton<SpellDungeonModule>.Ins.Initialize();
            ManagedSingleton<WuxingDungeonModule>.Ins.Initialize();
            ManagedSingleton<HighArenaModule>.Ins.Initialize();
            ManagedSingleton<GodsFightModule>.Ins.Initialize();
            ManagedSingleton<StrongholdModule>.Ins.Initialize();
            ManagedSingleton<MagicWeaponModule>.Ins.Initialize();
            ManagedSingleton<IllustrationModule>.Ins.Initialize();
            ManagedSingleton<AwakenEquipModule>.Ins.Initialize();
            ManagedSingleton<PetModule>.Ins.Initialize();
            ManagedSingleton<ArenaModule>.Ins.Initialize();
            ManagedSingleton<TalentModule>.Ins.Initialize();
            ManagedSingleton<TaskDailyModule>.Ins.Initialize();
            ManagedSingleton<SavageLandModule>.Ins.Initialize();
            ManagedSingleton<ImmortalStoneModule>.Ins.Initialize();
            ManagedSingleton<CreatEquipModule>.Ins.Initialize();
            ManagedSingleton<AssistActorModule>.Ins.Initialize();
            ManagedSingleton<ChatModule>.Ins.Initialize();
            // Opener-keyed modules are registered last, after every directly initialised module.
            InitQueueModule();
        }
        
        /// <summary>
        /// Initialises ModuleInitManager and then pairs each feature-opener id with a module's
        /// Initialize method. ManagedSingleton&lt;...&gt;.Ins is evaluated as each line runs, so
        /// each delegate is bound to the instance that exists at registration time. OnLoadComplete
        /// later calls StartInitialize on the same manager.
        /// </summary>
        private void InitQueueModule()
        {
            ModuleInitManager manager = Singleton<ModuleInitManager>.Ins;
            manager.Initialize();
            manager.AddModues(SystemDefine.Opener_Faction, ManagedSingleton<GuildModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_Assist, ManagedSingleton<AssistModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_BanItemRecycle, ManagedSingleton<BannkModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_Sign, ManagedSingleton<DailyCheckInModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_GodProtect, ManagedSingleton<GodProtectModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_Hire, ManagedSingleton<HireModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_Friend, ManagedSingleton<FriendModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_Cultivate, ManagedSingleton<MeditationModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_SevenDay, ManagedSingleton<SevenDayModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_GoddessBless, ManagedSingleton<GoddessBlessModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_Mail, ManagedSingleton<FreeGiftModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_FirstCharge, ManagedSingleton<ChargeFirstModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_FestivalTask, ManagedSingleton<FestiveTaskModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_FestivalSignIn, ManagedSingleton<FestiveSignModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_LowOnHook, ManagedSingleton<LowOnHookModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_Rank, ManagedSingleton<RankingModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_Ride, ManagedSingleton<SeasonPermitModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_Permit, ManagedSingleton<PermitModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_Treasure, ManagedSingleton<TreasureModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_Cultivation, ManagedSingleton<CultivateModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_CallActor, ManagedSingleton<CallActorModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_CallEquip, ManagedSingleton<CallEquipModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_CallPet, ManagedSingleton<CallPetModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_CallSpell, ManagedSingleton<CallRuneModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_CallCard, ManagedSingleton<CallCardModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_Trial, ManagedSingleton<TrainModule>.Ins.Initialize);
            // This entry, like two later ones, passes a literal opener id rather than a
            // SystemDefine name, so changes to the SystemDefine constants will not reach it.
            manager.AddModues(93, ManagedSingleton<OfflineRewardModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_Heavenly, ManagedSingleton<HeavenModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_MonthCard, ManagedSingleton<MonthCardModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_ContinuteCharge, ManagedSingleton<ContinuteChargeModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_TopRank, ManagedSingleton<TopRankModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_Exchange , ManagedSingleton<ExchangeModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_Entrance , ManagedSingleton<EntranceModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_TurnLot , ManagedSingleton<LuckDrawModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_ChargeGift , ManagedSingleton<SaleGiftModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_Conquer , ManagedSingleton<ConquerModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_Card , ManagedSingleton<CardModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_DailyGift , ManagedSingleton<OnLineGiftModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_Pass , ManagedSingleton<PassPrizeModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_Encounter , ManagedSingleton<EncounterModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_Accumulated , ManagedSingleton<AccumulativeRebateModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_Update , ManagedSingleton<AvoidAdvertModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_WeaponSpirit , ManagedSingleton<WeaponSpiritModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_TargetSuit , ManagedSingleton<TargetSuitModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_Meridian , ManagedSingleton<MeridianModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_Team , ManagedSingleton<TeamModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_DailyCharge , ManagedSingleton<DailyRechargeModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_Forge , ManagedSingleton<QuenchedBodyMoudle>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_FreeGift , ManagedSingleton<FreeEntranceModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_EventHall , ManagedSingleton<EventHallModule>.Ins.Initialize);
            manager.AddModues(127, ManagedSingleton<BagDataModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_SlotMachin , ManagedSingleton<SlotMachineModule>.Ins.Initialize);
            manager.AddModues(152, ManagedSingleton<CostRebateModule>.Ins.Initialize);
            manager.AddModues(SystemDefine.Opener_ChargeRebate, ManagedSingleton<SingleChargeRebateModule>.Ins.Initialize);
        }

        /// <summary>
        /// Opens the main-screen views. MainBot goes under the MainTopUI root, MainBulletComments
        /// under Top, and the rest under MainUI; FullScreenMaskView is initialised right after
        /// MainView opens.
        /// </summary>
        private void InitUI()
        {
            Singleton<ViewManager>.Ins.Open<MainView>(UIRootType.MainUI);
            Singleton<FullScreenMaskView>.Ins.Initialize();
            Singleton<ViewManager>.Ins.Open<MainBot>(UIRootType.MainTopUI);
            Singleton<ViewManager>.Ins.Open<MainTask>(UIRootType.MainUI);
            Singleton<ViewManager>.Ins.Open<MainBoss>(UIRootType.MainUI);
            Singleton<ViewManager>.Ins.Open<MainSkill>(UIRootType.MainUI);
            Singleton<ViewManager>.Ins.Open<MainMenu>(UIRootType.MainUI);
            Singleton<ViewManager>.Ins.Open<MainFunctionPreview>(UIRootType.MainUI);
            Singleton<ViewManager>.Ins.Open<MainBulletComments>(UIRootType.Top);
        }

        // 加载完成当中介
        private void OnLoadComplete()
        {
            // Calls StartInitialize on the manager that InitQueueModule filled. It is watched as a
            // plain method so it fits the Load_Complete event.
            Singleton<ModuleInitManager>.Ins.StartInitialize();
        }

        /// <summary>
        /// Reached either directly from Initialize or through the Load_AsyncDB watch, and its only
        /// job is to open the UI.
        /// </summary>
        private void OnLoadAsyncDB()
        {
            InitUI();
        }
    }
}
