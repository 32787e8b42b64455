/*
 * Signs in through the TY SDK first, then through PlayFab via the base class, and reports the
 * session to analytics. If token login fails, a LoginTypeEvt is published and Login waits, with no
 * timeout, until a subscriber supplies the account type. InitData is attached to OnInitData only
 * during the PlayFab login, where it merges linked-account flags and avatar URLs into the SDK
 * account info. The new-player name and avatar come from the SDK account for social channels.
 */
using asap.core;
using Newtonsoft.Json;
using PlayFab;
using PlayFab.ClientModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using tysdk;
using UnityEngine;

namespace game
{
    /// <summary>
    /// Login publishes this event and awaits loginType, so some subscriber must complete it or
    /// login never proceeds.
    /// </summary>
    public class LoginTypeEvt
    {
        public TaskCompletionSource<tysdk.EAccoutType> loginType = new TaskCompletionSource<EAccoutType>();
    }

    public class AggUserService : PlayFabUserService
    {
        protected override string NewPlayerName {
            get
            {
                // With no SDK account info, the base default is used.
                if (TYSdkFacade.TYAccountInfo == null)
                {
                    return base.NewPlayerName;
                }

                // Only Facebook and Google accounts with a non-empty user name supply the name;
                // every other case falls back to the base default.
                if (TYSdkFacade.TYAccountInfo.channel == EAccoutType.FACEBOOK || TYSdkFacade.TYAccountInfo.channel == EAccoutType.GOOGLE)
                {
                    if (!string.IsNullOrEmpty(TYSdkFacade.TYAccountInfo.userName))
                    {
                        return TYSdkFacade.TYAccountInfo.userName;
                    }
                }

                return base.NewPlayerName;
            }
        }

        protected override string NewPlayerAvatar
        {
            get
            {
                if (TYSdkFacade.TYAccountInfo == null)
                {
                    return base.NewPlayerAvatar;
                }

                // Only a Facebook account with a non-empty avatar overrides the base avatar.
                if (TYSdkFacade.TYAccountInfo.channel == EAccoutType.FACEBOOK && !string.IsNullOrEmpty(TYSdkFacade.TYAccountInfo.avatar))
                {
                    return TYSdkFacade.TYAccountInfo.avatar;
                }
                return base.NewPlayerAvatar;
            }
        }

        /// <summary>
        /// The progress is the (step+1)
        /// </summary>
        public override async Task<ELoginStep> Login(Action<int> progress)
        {
            if (IsLogin)
            {
                // An already logged-in user skips straight to the final progress value 3.
                progress?.Invoke(3);
                return ELoginStep.Done;
            }
            Debug.Log("AggUserService Login");
            var info = new LoginInfo();
            //if user in the model the TYSdkFacade is already logged in

            if (!TYSdkFacade.IsLoggedIn)
            {
                // Token login is tried first, and the player is asked for an account type only if
                // it fails.
                info = await TYSdkFacade.Instance.LoginByToken();
                if (!info.isSuccess)
                {
                    var accountTypeEvt = new LoginTypeEvt();
                    GContext.Publish<LoginTypeEvt>(accountTypeEvt);
                    
                    var accountType = await accountTypeEvt.loginType.Task;

                    info = await TYSdkFacade.Instance.Login(accountType);
                }
            }
            else
            {
                info.isSuccess = true;
                // The SDK is already signed in, so its user ID is reused without another SDK call.
                info.userId = TYSdkFacade.TYAccountInfo.userId;
            }

            if (!info.isSuccess)
            {
                // Any SDK failure stops here, before PlayFab is contacted.
                return ELoginStep.Sdk;
            }

            progress.Invoke(1);

            // The SDK user ID becomes the PlayFab custom ID.
            CustomId = info.StrUserId;

            // Attached before the base login so InitData sees the user data loaded during it, and
            // detached on both outcomes so repeated logins don't stack handlers.
            OnInitData += InitData;

            // Base steps are shifted by one, because step 1 is the SDK; for example, base step 2
            // is reported as 3.
            var playfabResult = await base.Login(step => { progress?.Invoke(step+1); });
            if (playfabResult!= ELoginStep.Done)
            {
                OnInitData -= InitData;
                return playfabResult;
            }

            OnInitData -= InitData;

            // SetProps gets the creation time in local time, while SetUserProps gets CreateTime as
            // stored.
            GEvent.SetProps(new Dictionary<string, object>() { { "pf_id", UserId }, { "CreateTime", CreateTime.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss") } });
            GEvent.SetUserProps(new Dictionary<string, object>() { { "pf_id", UserId }, { "CreateTime", CreateTime.ToString("yyyy-MM-dd HH:mm:ss") } });


            // 在登陆成功后输入头像
            AvatarToPF(TYSdkFacade.TYAccountInfo);

            GEvent.OnLogin(UserId, CustomId);


            // The registration events run only when config flags the account as newly created.
            if (config.Get("NewlyCreated", false))
            {
                using (var gEvent = GEvent.CompleteRegistrationEvent())
                {
                    gEvent.AddContent("login_type", TYSdkFacade.TYAccountInfo.channel.ToString());
                }

                GEvent.SetProps(new Dictionary<string, object>() { { "vip_level", 0 } });
                GEvent.SetUserProps(new Dictionary<string, object>() { { "vip_level", 0 }, { "total_consumption", 0 } });

                /// AF ref
                if (AFHelper.Instance.GetDLReferer(out var referrer_pid, out var referrer_uid))
                {
                    Debug.Log("[AggUserService] deeplink referer:" + referrer_pid + " " + referrer_uid);
                    using (var gEvent = GEvent.GameEvent("deeplink_invited"))
                    {
                        gEvent.AddContent("referrer_uid", referrer_uid);
                        gEvent.AddContent("referrer_pid", referrer_pid);
                    }


                    var json = new Dictionary<String, object>
                    {
                        {"refererPid", referrer_pid},
                        {"refererUid" , referrer_uid},
                        {"playerUid" , this.CustomId},
                    };
                    // The post is not awaited, so Login neither waits for it nor sees its result.
                    this.customServerMgr.CustomServerPost("friend/RecoreReferer",
                        JsonConvert.SerializeObject(json), "application/json");
                }
            }

            using (var gEvent = GEvent.LoginEvent())
            {
                gEvent.AddContent("login_type", TYSdkFacade.TYAccountInfo.channel.ToString());
                gEvent.AddContent("display_name", DisplayName);
                gEvent.AddContent("avatar_url", AvatarUrl);
                // Linked accounts are joined with '#', for example "GOOGLE#FACEBOOK".
                gEvent.AddContent("linkedAccout", string.Join('#',TYSdkFacade.TYAccountInfo.linkedAccout));
            }

            return playfabResult;
        }

        public override void Logout()
        {
            // The SDK session ends before the base logout.
            TYSdkFacade.Instance.Logout();

            base.Logout();
        }

        public override async Task<bool> GetLinkState(EAccoutType accoutType)
        {
            return await TYSdkFacade.Instance.LinkCheck(accoutType);
        }

        public override async Task<bool> LinkAccount(EAccoutType accoutType)
        {
            // After a successful link, the avatar is pushed to PlayFab, and for Facebook the
            // avatar URL is also updated.
            var isLinkSuccess = await TYSdkFacade.Instance.LinkAccount(accoutType);
            if (isLinkSuccess)
            {
                var  TYAccountInfo = TYSdkFacade.TYAccountInfo;
                if (TYAccountInfo != null)
                {
                    AvatarToPF(TYAccountInfo);
                    if (TYAccountInfo.channel == EAccoutType.FACEBOOK)
                    {
                        UpdateAvatarUrl(TYAccountInfo.avatar);
                    }

                }

            }

            return isLinkSuccess;
        }

        void InitData(IDictionary<string,string> data)
        {
            string linked;
            // A stored flag of "1" under a channel name marks that channel as linked on the SDK
            // account.
            if (data.TryGetValue(EAccoutType.GOOGLE.ToString(), out linked)&&linked== "1")
            {
                TYSdkFacade.TYAccountInfo.linkedAccout.Add(EAccoutType.GOOGLE);
            }

            if (data.TryGetValue(EAccoutType.FACEBOOK.ToString(), out linked) && linked == "1")
            {
                TYSdkFacade.TYAccountInfo.linkedAccout.Add(EAccoutType.FACEBOOK);
            }

            if (data.TryGetValue(EAccoutType.APPLE.ToString(), out linked) && linked == "1")
            {
                TYSdkFacade.TYAccountInfo.linkedAccout.Add(EAccoutType.APPLE);
            }

            // For channels other than guest and one-key, the login channel itself is recorded as
            // linked, both locally and on PlayFab, if the data lacks it.
            if (TYSdkFacade.TYAccountInfo.channel != EAccoutType.GUEST && TYSdkFacade.TYAccountInfo.channel != EAccoutType.ONEKEY)
            {
                var channel = TYSdkFacade.TYAccountInfo.channel.ToString();
                if (!data.ContainsKey(channel))
                {
                    //Data is the raw pfdata is the processed
                    data.Add(channel, "1");
                    PlayFabMgr.Instance.UpdateUserDataValue(channel, "1", true);
                }
            }

            // Avatar URLs per account are stored as a JSON dictionary under the property's own
            // name.
            if (data.TryGetValue(nameof(EAccoutUrl), out var urlJson))
            {
                EAccoutUrl = JsonConvert.DeserializeObject<Dictionary<string, string>>(urlJson);
            }
        }


    }
}
