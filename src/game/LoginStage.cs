/*
 * Resets the dependency container when the login stage starts: stateful services are released or
 * disposed, per-player data and service types are unregistered, and the mail and realtime services
 * are reset in place. Fresh singletons are then registered inside an injection scope. The stage
 * then sets loading progress to 0.2, shows the loading screen if it is hidden, names AggLoginAct
 * as the first act and awaits the base start. Whatever act id is later requested, the stage
 * switches to FishingStage.
 */
using System.Threading.Tasks;
using asap.core;
using game;
using GameCore;
using Script.RuntimeScript;

namespace game
{
    public class LoginStage : AStage
    {
        protected override void OnDestroy()
        {
        }

        public override async Task StartAsync()
        {
            UnityEngine.Debug.Log("LoginStage StartAsync step 0");
            
            // 清理独立数据服务和Container
            GContext.container.Unregister<IUserService>();
            // These instances are resolved for Release or Dispose before their types are
            // unregistered, so the previous session's objects get their cleanup while the
            // container can still hand them out; the null-conditional skips a resolution that
            // returns null.
            GContext.container.Resolve<IIAPService>()?.Release();
            GContext.container.Resolve<PlayerShopData>()?.Dispose();
            GContext.container.Resolve<GuideDataCenter>()?.Dispose();
            
            // Every type unregistered here is registered again in the block below, so later
            // resolutions come from the new registrations instead of objects holding the previous
            // login's data.
            GContext.container.Unregister<IIAPService>();
            GContext.container.Unregister<PlayerFishData>();
            GContext.container.Unregister<PlayerItemData>();
            GContext.container.Unregister<AlbumData>();
            GContext.container.Unregister<CampData>();
            GContext.container.Unregister<FishingEventData>();
            GContext.container.Unregister<SigninData>();
            GContext.container.Unregister<ClubService>();
            GContext.container.Unregister<LeadboardData>();
            GContext.container.Unregister<PlayerShopData>();
            GContext.container.Unregister<TriggerPackData>();
            GContext.container.Unregister<GuideDataCenter>();
            GContext.container.Unregister<SmallGameData>();
            GContext.container.Unregister<PlayerData>();
            GContext.container.Unregister<ABTestService>();
            GContext.container.Unregister<BuffDataCenter>();
            GContext.container.Unregister<FishingBoxData>();
            GContext.container.Unregister<FishingBoxDataProvier>();
            GContext.container.Unregister<FishingChallengeCenter>();
            GContext.container.Unregister<BattlePassDataProvider>();
            GContext.container.Unregister<BattlePassData>();
            GContext.container.Unregister<EventPackData>();
            GContext.container.Unregister<AchievementDataManager>();
            GContext.container.Unregister<PokerScoreData>();
            GContext.container.Unregister<PiggyBankPackData>();

            GContext.container.Unregister<BargainPackData>();
            GContext.container.Unregister<RodSelectionPackData>();
            GContext.container.Unregister<SelectionPackData>();
            GContext.container.Unregister<EventPartnerData>();
            GContext.container.Unregister<DiggingGameManager>();
            GContext.container.Unregister<IFootPrintService>();
            GContext.container.Unregister<EventWashingDataManager>();
            
            GContext.container.Unregister<EventPotionDataManager>();
            GContext.container.Unregister<EventPinballDataManager>();
            
            // FriendService is released, with a null check, before its registration is removed,
            // like the services above.
            var friendService = GContext.container.Resolve<FriendService>();
            if(friendService!=null)
            {
                friendService.Release();
            }
            GContext.container.Unregister<FriendService>();

            // The mail and realtime services stay registered and are only reset, so their
            // instances survive a re-login; the results are used without a null check, so both
            // must remain registered.
            GContext.container.Resolve<IInGameMailService>().Reset();
            GContext.container.Resolve<IRTService>().Reset();
            
            UnityEngine.Debug.Log("LoginStage StartAsync step 1");
            // 重新注册
            using (GContext.container.InjectionScope()) 
            {
                // Only the interface registrations here (IAP, user and footprint services) bind to
                // a concrete class; the rest register the concrete type itself as a singleton.
                GContext.container.Register<IIAPService, AggIAPService>().AsSingleton();
                GContext.container.Register<IUserService, AggUserService>().AsSingleton();
                GContext.container.Register<PlayerFishData>().AsSingleton();
                GContext.container.Register<PlayerItemData>().AsSingleton();
                GContext.container.Register<AlbumData>().AsSingleton();
                GContext.container.Register<CampData>().AsSingleton();
                GContext.container.Register<FishingEventData>().AsSingleton();
                GContext.container.Register<SigninData>().AsSingleton();
                GContext.container.Register<ClubService>().AsSingleton();
                GContext.container.Register<LeadboardData>().AsSingleton();
                GContext.container.Register<PlayerShopData>().AsSingleton();
                GContext.container.Register<TriggerPackData>().AsSingleton();
                GContext.container.Register<GuideDataCenter>().AsSingleton();
                GContext.container.Register<SmallGameData>().AsSingleton();
                GContext.container.Register<PlayerData>().AsSingleton();
                GContext.container.Register<ABTestService>().AsSingleton();
                GContext.container.Register<BuffDataCenter>().AsSingleton();
                GContext.container.Register<FishingBoxData>().AsSingleton();
                GContext.container.Register<FishingBoxDataProvier>().AsSingleton();
                GContext.container.Register<FishingChallengeCenter>().AsSingleton();
                GContext.container.Register<BattlePassDataProvider>().AsSingleton();
                GContext.container.Register<BattlePassData>().AsSingleton();
                GContext.container.Register<EventPackData>().AsSingleton();
                GContext.container.Register<AchievementDataManager>().AsSingleton();
                GContext.container.Register<PokerScoreData>().AsSingleton();
                GContext.container.Register<PiggyBankPackData>().AsSingleton();
                GContext.container.Register<BargainPackData>().AsSingleton();
                GContext.container.Register<RodSelectionPackData>().AsSingleton();
                GContext.container.Register<SelectionPackData>().AsSingleton();
                GContext.container.Register<DiggingGameManager>().AsSingleton();
                GContext.container.Register<EventPartnerData>().AsSingleton();
                GContext.container.Register<IFootPrintService, FootPrintService>().AsSingleton();
                GContext.container.Register<EventWashingDataManager>().AsSingleton();
                GContext.container.Register<FriendService>().AsSingleton();
                GContext.container.Register<EventPotionDataManager>().AsSingleton();
                GContext.container.Register<EventPinballDataManager>().AsSingleton();
                GContext.container.Register<TaskData>().AsSingleton();
                UnityEngine.Debug.Log("LoginStage StartAsync step 2");
            }

            UnityEngine.Debug.Log("LoginStage StartAsync step 3");
            // Progress 0.2 is the same base value PFLoginAct's login-step callback starts from, so
            // the bar does not jump back once login begins.
            LoadingScreen.SetProgress(0.2f);
            startActId = "AggLoginAct";
            // The loading screen is shown only when it is not already up, so a screen carried over
            // from a previous stage is reused.
            if(!LoadingScreen.isShowing())
                await LoadingScreen.Show();

            UnityEngine.Debug.Log("LoginStage StartAsync " + startActId);
            await base.StartAsync();
        }

        protected override async Task RequestNextAct(string actId)
        {
            // The requested act id is ignored; every request for a next act leaves the login stage
            // for FishingStage.
            var stageService = GContext.container.Resolve<IStageService>();
            await stageService.SwitchStageAsync("FishingStage");
        }
    }
}
