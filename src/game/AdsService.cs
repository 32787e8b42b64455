/*
 * Shows rewarded video ads through the MAX SDK on Android and reports each outcome to the rest of
 * the game. Init starts the SDK, hooks every rewarded-ad callback and waits for a progress event;
 * the first ad load is requested only once the player reaches level 40 or a fish count of 17.
 * ShowRewarded records the placement in shared static state, so the later SDK callbacks can tag
 * their AdsResult messages and analytics events with it. Failed loads retry with a growing delay,
 * and a finished or failed display loads the next ad.
 */
using System;
using System.Threading.Tasks;
using UniRx;
using UnityEngine;
using asap.core;
using GameCore;

namespace game
{
    /// <summary>
    /// Outcome message published through GContext when a rewarded ad ends. Type is the placement
    /// taken from the static currentADType.
    /// </summary>
    public class AdsResult
    {
       public AdvertPopupType Type;
       public int Result;//0 succ, 1 fail, 2 cancel
    }

    public class AggAdsService : IAdsService
    {
        ISettingService settings;

        public AggAdsService(ISettingService settings)
        {
            this.settings = settings;
        }

        CompositeDisposable disposables;

        public void Init()
        {
            MaxSdkCallbacks.OnSdkInitializedEvent += (MaxSdkBase.SdkConfiguration sdkConfiguration) =>
            {
                Debug.Log(string.Format("[MaxSdk::OnSdkInitializedEvent] Init:{0}", sdkConfiguration.IsSuccessfullyInitialized));
            };

            // Verbose SDK logging is on whenever the config has any non-empty DEBUG value.
            MaxSdkAndroid.SetVerboseLogging(!string.IsNullOrEmpty(GContext.container.Resolve<IConfig>().Get<string>("DEBUG", string.Empty)));
            MaxSdkAndroid.InitializeSdk();

            // These handlers are added with += on each call to Init.
            MaxSdkCallbacks.Rewarded.OnAdLoadedEvent += OnRewardedAdLoadedEvent;
            MaxSdkCallbacks.Rewarded.OnAdLoadFailedEvent += OnRewardedAdLoadFailedEvent;
            MaxSdkCallbacks.Rewarded.OnAdDisplayedEvent += OnRewardedAdDisplayedEvent;
            MaxSdkCallbacks.Rewarded.OnAdClickedEvent += OnRewardedAdClickedEvent;
            MaxSdkCallbacks.Rewarded.OnAdRevenuePaidEvent += OnRewardedAdRevenuePaidEvent;
            MaxSdkCallbacks.Rewarded.OnAdHiddenEvent += OnRewardedAdHiddenEvent;
            MaxSdkCallbacks.Rewarded.OnAdDisplayFailedEvent += OnRewardedAdFailedToDisplayEvent;
            MaxSdkCallbacks.Rewarded.OnAdReceivedRewardEvent += OnRewardedAdReceivedRewardEvent;
            // Any earlier level and fish subscriptions are disposed before new ones are made.
            disposables?.Dispose();
            disposables = new CompositeDisposable();
            // Either event reaching its threshold calls LoadFired, which asks for the first ad.
            GContext.OnEvent<OnLvChangeEvent>().Where(evt => evt.lvl >= 40).Subscribe(OnLevelChange).AddTo(disposables);
            GContext.OnEvent<ExchangeFishCount>().Where(evt => evt.FishCount >= 17).Subscribe(OnExchangeFishCount).AddTo(disposables);
        }

        static string AD_Unit_ID = "YOUR_MAX_REWARDED_AD_UNIT_ID";

        /// <summary>
        /// Static, so it holds the last placement passed to ShowRewarded. Every later SDK callback
        /// reads it, whichever instance is running.
        /// </summary>
        static AdvertPopupType currentADType = AdvertPopupType.None;

        /// <summary>
        /// None is ignored with no result published. Otherwise a click is logged, then the ad is
        /// shown if one is loaded; if not, a failure result is published right away.
        /// </summary>
        public void ShowRewarded(AdvertPopupType advertPopupType = AdvertPopupType.Shop)
        {
            if (advertPopupType == AdvertPopupType.None)
                return;
            currentADType = advertPopupType;
            using (GEvent clickEvent = GEvent.GameEvent("ad_click", false))
            {
                clickEvent.AddContent("ad_placement_id", (int)advertPopupType);
            }
            
            if(MaxSdkAndroid.IsRewardedAdReady(AD_Unit_ID))
            {
                MaxSdkAndroid.ShowRewardedAd(AD_Unit_ID, advertPopupType.ToString());
            }
            else
            {
                // No ad is ready, so callers get Result 1 at once, logged as show state 3, and the
                // player sees a toast.
                GContext.Publish<AdsResult>(new AdsResult { Result = 1 ,Type = advertPopupType});
            
                using (GEvent showEvent = GEvent.GameEvent("ad_show", false))
                {
                    showEvent.AddContent("ad_show_state", 3);
                    showEvent.AddContent("ad_placement_id", (int)currentADType);
                }
                ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_27"));
            }
        }

        void OnLevelChange(OnLvChangeEvent evt)
        {
            LoadFired();
        }

        public void OnExchangeFishCount(ExchangeFishCount evt)
        {
            LoadFired();
        }

        bool loadFired = false;

        /// <summary>
        /// Runs only until the first load request is sent. If an ad is already loaded, nothing
        /// changes and the subscriptions stay live, so a later event can still trigger the load.
        /// </summary>
        void LoadFired()
        {
            if (!loadFired)
            {

                if (!MaxSdkAndroid.IsRewardedAdReady(AD_Unit_ID))
                {
                    // Dropping the subscriptions stops further level or fish events from reaching
                    // this method.
                    disposables?.Dispose();
                    disposables = null;
                    loadFired = true;
                    // Load the first rewarded ad
                    MaxSdkAndroid.LoadRewardedAd(AD_Unit_ID);
                    using (GEvent.GameEvent("ad_request", false))
                    { }
                }
            }
        }

        /// <summary>
        /// Mutes music, effects and voice while an ad plays and sets them back to 80 afterwards. A
        /// channel is touched only if the player has it switched on in settings.
        /// </summary>
        void ChangeAudio(bool adShowing)
        {
            var sound = GContext.container.Resolve<ISoundService>();
            var setting = GContext.container.Resolve<ISettingService>();
            int volume = adShowing ? 0 : 80;
            if(sound != null && setting != null)
            {
                if(setting.Music)
                    sound.BGMVol = volume;
                if (setting.Sound)
                {
                    sound.SFXVol = volume;
                    sound.VoiceVol = volume;
                }
            }
        }

        /// <summary>
        /// Count of load failures in a row. It is static, grows in OnRewardedAdLoadFailedEvent and
        /// goes back to 0 after a successful load.
        /// </summary>
        static int retryTime = 0;
        private void OnRewardedAdLoadedEvent(string adUnitId, MaxSdkBase.AdInfo adInfo)
        {
            // Reset retry attempt
            retryTime = 0;
            using (GEvent responseEvent = GEvent.GameEvent("ad_response", false))
            {
                responseEvent.AddContent("ad_loading", 1);
            }
        }

        private async void OnRewardedAdLoadFailedEvent(string adUnitId, MaxSdkBase.ErrorInfo errorInfo)
        {
            using (GEvent responseEvent = GEvent.GameEvent("ad_response", false))
            {
                responseEvent.AddContent("ad_loading", 0);
            }

            retryTime++;
            // The delay grows in 2-second steps and is capped at six steps: the first failure
            // waits 2000 ms, the third 6000 ms, the sixth and later 12000 ms.
            int delayMillis = Math.Min(6, retryTime) * 2000;

            Debug.LogWarning(string.Format("[AggAdsService] OnRewardedAdLoadFailedEvent retry {0}, {1}, {2}", delayMillis, adUnitId, errorInfo));

            // Retry loading the ad after the calculated delay
            await Task.Delay(delayMillis);
            // Reloads the same unit that failed, then logs a new request.
            MaxSdkAndroid.LoadRewardedAd(adUnitId);
            using (GEvent.GameEvent("ad_request", false))
            { }
        }

        private void OnRewardedAdDisplayedEvent(string adUnitId, MaxSdkBase.AdInfo adInfo)
        {
            using (GEvent showEvent = GEvent.GameEvent("ad_show", false))
            {
                // Show state 1 means the ad appeared. Audio is muted until OnRewardedAdHiddenEvent
                // restores it.
                showEvent.AddContent("ad_show_state", 1);
                showEvent.AddContent("ad_placement_id", (int)currentADType);
            }
            ChangeAudio(true);
        }

        private void OnRewardedAdFailedToDisplayEvent(string adUnitId, MaxSdkBase.ErrorInfo errorInfo, MaxSdkBase.AdInfo adInfo)
        {
            // A display failure is reported as Result 1 for the current placement, and a new load
            // starts right away.
            GContext.Publish<AdsResult>(new AdsResult { Result = 1  ,Type =currentADType});
            MaxSdkAndroid.LoadRewardedAd(adUnitId);
            using (GEvent showEvent = GEvent.GameEvent("ad_show", false))
            {
                // State 2 marks a display failure, unlike state 3 for the case where no ad was
                // ready.
                showEvent.AddContent("ad_show_state", 2);
                showEvent.AddContent("ad_placement_id", (int)currentADType);
            }
        }

        private void OnRewardedAdClickedEvent(string adUnitId, MaxSdkBase.AdInfo adInfo)
        {
            // Rewarded ad is clicked
        }

        private void OnRewardedAdHiddenEvent(string adUnitId, MaxSdkBase.AdInfo adInfo)
        {
            // Rewarded ad is hidden. Pre-load the next ad
            MaxSdkAndroid.LoadRewardedAd(adUnitId);
            // Audio comes back only here, when the ad closes.
            ChangeAudio(false);
        }

        /// <summary>
        /// Result 0 is published only from this callback, so success depends on the SDK granting
        /// the reward, not on the ad closing.
        /// </summary>
        private void OnRewardedAdReceivedRewardEvent(string adUnitId, MaxSdkBase.Reward reward, MaxSdkBase.AdInfo adInfo)
        {
            // The rewarded ad displayed and the user should receive the reward.
                GContext.Publish<AdsResult>(new AdsResult { Result = 0 ,Type = currentADType});
        }

        /// <summary>
        /// Forwards the revenue data to analytics through GEvent.
        /// </summary>
        private void OnRewardedAdRevenuePaidEvent(string adUnitId, MaxSdkBase.AdInfo adInfo)
        {
            // Ad revenue paid. Use this callback to track user revenue.
            GEvent.ADRevenueEvent(adUnitId, adInfo);
        }
    }
}
