/*
 * Signs the player in to PlayFab and then to a custom account server, and keeps the player's
 * identity, profile, language and A/B test group. Login runs LoginPlayFab, which caches profile
 * fields and user data, and then LoginApiServer, which sets InternalId and calls InitData to load
 * that cached data into PlayerData. Only when both steps succeed does Login assign the A/B group,
 * so IsLogin needs both sessions. Name, avatar and level changes go to PlayFab and also to the
 * account server through the UpdateProfile requests. It also caches other players' names, avatars
 * and levels, filling them from PlayFab in the background.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using asap.core;
using asap.playfab.async;
using GameCore;
using LitJson;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PlayFab;
using PlayFab.ClientModels;
using PlayFab.ProfilesModels;
using tysdk;
using UnityEngine;
using Task = System.Threading.Tasks.Task;
using Debug = UnityEngine.Debug;
using CharacterInfo = PlayFab.ClientModels.CharacterInfo;
using EntityKey = PlayFab.ClientModels.EntityKey;

namespace game
{
    public class PlayFabUserService : IUserService
    {
        /// <summary>
        /// Filled by injection; must be set before Login, because LoginPlayFab reads the title id
        /// and timeout from it.
        /// </summary>
        [Inject]
        public IConfig config { get; set; }
        
        /// <summary>
        /// Carries the "Login" and "UpdateProfile" requests to the account server.
        /// </summary>
        [Inject]
        public ICustomServerMgr customServerMgr { get; set; }
        
        /// <summary>
        /// Called after InitData has loaded PlayerData, with the same dictionary that was loaded.
        /// </summary>
        protected Action<IDictionary<string, string>> OnInitData;

        /// <summary>
        /// Both sessions are needed: a PlayFab session alone, before LoginApiServer has set
        /// InternalId, still counts as logged out.
        /// </summary>
        public bool IsLogin => PlayFabClientAPI.IsClientLoggedIn() && IsApiServerLogin;

        public DateTime LoginTime { get; protected set; }
        public DateTime CreateTime { get; protected set; }
        
        public string DisplayName { get; protected set; }
        public string AvatarUrl { get; protected set; }
        public Dictionary<string, string> EAccoutUrl { get; protected set; }
        public string Language { get; protected set; }
        public string UserId { get; protected set; }
        public EntityKey entityKey { get; protected set; }
        public string CustomId { get; set; }
        public uint InternalId { get; protected set; }
        public string ContinentCode { get; protected set; }
        public string CountryCode { get; protected set; }

        /// <summary>
        /// Fallback name given to accounts with no display name, for example "Angler#abc123" when
        /// CustomId is "abc123".
        /// </summary>
        protected virtual string NewPlayerName
        {
            get { return "Angler#" + CustomId; }
        }
        /// <summary>
        /// The empty default makes UpdateAvatarUrl return without a request, so no avatar is set at
        /// login unless a subclass overrides this.
        /// </summary>
        protected virtual string NewPlayerAvatar
        {
            get { return string.Empty;}
        }
        
        bool IsApiServerLogin => InternalId != 0;

        /// <summary>
        /// 0 is the control group, -1 marks a new player still waiting for a group, and 0 to 7 are
        /// the groups SetABTestValue assigns.
        /// </summary>
        private int ABTestValue = 0;
        private const string ABTestKey = "ABTest";
        //AB测试 震动感受子项
        private const string ABTestSubKey = "ABVibrate";
        
        /// <summary>
        /// id must have at least five characters or Substring throws; "A1B2C3D4" gives
        /// "Angler#A1B2C".
        /// </summary>
        public string GetDefaultName(string id)
        {
            return "Angler#" + id.Substring(0,5);
        }

        /// <summary>
        /// Caches of other players' info and levels, keyed by PlayFab id; both are emptied only by
        /// ClearPlayInfos.
        /// </summary>
        private Dictionary<string,PlayInfo> PlayInfos = new Dictionary<string, PlayInfo>();    
        private Dictionary<string,int> PlayLvs = new Dictionary<string, int>();   
        //缓存的数据库数据
        private Dictionary<string, PlayFab.ClientModels.UserDataRecord> playfabUserData;
        /// <summary>
        /// Reports progress 1 once PlayFab is ready and 2 when done; the returned step names the
        /// stage that failed. A PlayFab session that is still valid is reused, and only the account
        /// server login runs again.
        /// </summary>
        public virtual async Task<ELoginStep> Login(Action<int> progress)
        {
            if (IsLogin)
            {
                progress?.Invoke(2);
                return ELoginStep.Done;
            }

            if (!PlayFabClientAPI.IsClientLoggedIn())
            {
                var b = await LoginPlayFab();
                if (b == false)
                {
                    return ELoginStep.PlayFab;
                }
            }

            progress?.Invoke(1);
            // UserId must already be set by LoginPlayFab; a zero result means the account server
            // login failed.
            InternalId = await LoginApiServer(UserId);
                    
            if (InternalId == 0)
            {
                return ELoginStep.Api;
            }

            // Runs only after InternalId is known, because a pending group is derived from it.
            SetABTestValue();
            progress?.Invoke(2);
            // The chat login starts only after both sessions are up.
            GContext.container.Resolve<IChatService>().LoginRTM(5);
            return ELoginStep.Done;
        }

        private  void SetABTestValue()
        {
            // A new player marked -1 by InitData gets InternalId % 8, so InternalId 1234 falls in
            // group 2; the group is saved as "ABVibrate#2".
            if (ABTestValue == -1)
            {
                var v = (int)(InternalId % 8);//分8组
                ABTestValue = v;
                PlayFabMgr.Instance.UpdateUserDataValue(ABTestKey, $"{ABTestSubKey}#{ABTestValue}", true);
            };

            // Runs for every group, including 0, so the user property is always set.
            string judgeValue =  GContext.container.Resolve<ABTestService>().Init(ABTestValue);
            GEvent.SetUserProp("ABTestValue", judgeValue, true);
        }
        private async Task<bool> LoginPlayFab()
        {
            // Title id and timeout come from config; a timeout of 0 keeps the SDK default.
            PlayFabSettings.TitleId = config.Get("PlayFabTitle","YOUR_TITLE_ID");
            int timeout = config.Get("PlayFabTimeOut",0);
            if (timeout != 0)
            {
                PlayFabSettings.RequestTimeout = timeout;
            }
            
            Stopwatch sw = new Stopwatch();
            sw.Start();
                
            // Asks for account info, user data and profile in the login response, which saves
            // extra calls for returning players.
            var PI = new GetPlayerCombinedInfoRequestParams()
            {
                GetUserAccountInfo = true,
                GetUserData = true,
                GetPlayerProfile = true,
                ProfileConstraints = new PlayerProfileViewConstraints()
                {
                    ShowAvatarUrl = true,
                    ShowDisplayName = true,
                    ShowLocations = true
                }
            };
                
            var loginResult = null as LoginResult;
            // Only an exact empty string takes the device-id path; a null CustomId is not equal to
            // string.Empty, so it takes the custom-id path.
            if (CustomId != string.Empty)
            {
                var request = new LoginWithCustomIDRequest();
                request.CustomId = CustomId;
                request.CreateAccount = true;
                request.InfoRequestParameters = PI;            
                Debug.Log("[UserService::LoginPlayFab] LoginWithCustomIDAsync customId:"+CustomId);
                loginResult = await PlayFabClientAsyncAPI.LoginWithCustomIDAsync(request);
                Debug.Log($"[UserService::LoginPlayFab] LoginWithCustomIDAsync result:{loginResult!=null}");
            }
            else
            {
                // Device logins use the device identifier as CustomId, so NewPlayerName is built
                // from it.
                CustomId = SystemInfo.deviceUniqueIdentifier;
                var androidRequest = new LoginWithAndroidDeviceIDRequest();
                androidRequest.AndroidDeviceId = SystemInfo.deviceUniqueIdentifier;
                androidRequest.AndroidDevice = SystemInfo.deviceModel;
                androidRequest.CreateAccount = true;
                androidRequest.InfoRequestParameters = PI;
                loginResult = await PlayFabClientAsyncAPI.LoginWithAndroidDeviceIDAsync(androidRequest);
            }
            
            sw.Stop();
            
            // A null result means the login failed; nothing else is changed, so a later retry
            // starts clean.
            if (loginResult == null)
            {
                return false;
            }
            
            Debug.Log($"LoginPlayFab elapsed={sw.Elapsed.TotalSeconds}");
            sw.Reset();
            
            entityKey = loginResult.EntityToken.Entity;
            
            // A returning player's profile comes with the login payload. A new account gets a
            // second GetPlayerProfile call, only for its location.
            if (loginResult.NewlyCreated == false)
            {
                DisplayName = loginResult.InfoResultPayload.PlayerProfile?.DisplayName??string.Empty;
                AvatarUrl = loginResult.InfoResultPayload.PlayerProfile?.AvatarUrl??string.Empty;
                // The continent falls back to "UNKNOW", while the country code may stay null.
                ContinentCode = loginResult.InfoResultPayload.PlayerProfile?.Locations?.FirstOrDefault()?.ContinentCode?.ToString() ?? "UNKNOW";
                CountryCode = loginResult.InfoResultPayload.PlayerProfile?.Locations?.FirstOrDefault()?.CountryCode?.ToString();
            }
            else
            {
                sw.Start();
                var a = await PlayFabClientAsyncAPI.GetPlayerProfileAsync(new GetPlayerProfileRequest
                {
                    ProfileConstraints = new PlayerProfileViewConstraints()
                    {
                        ShowLocations = true
                    }
                });
                ContinentCode = a?.PlayerProfile?.Locations?.FirstOrDefault()?.ContinentCode?.ToString() ?? "UNKNOW";
                CountryCode = a?.PlayerProfile?.Locations?.FirstOrDefault()?.CountryCode?.ToString();
                sw.Stop();
                
                Debug.Log($"LoginPlayFab GetPlayerProfile elapsed={sw.Elapsed.TotalSeconds}");
                sw.Reset();
            }
            
            UserId = loginResult.PlayFabId;

            // An empty name is replaced through ChangeDisplayName, which also sends it to the
            // account server.
            if (string.IsNullOrEmpty(DisplayName))
            {
                sw.Start();
                DisplayName = await ChangeDisplayName(NewPlayerName);
                sw.Stop();
                
                Debug.Log($"LoginPlayFab ChangeDisplayName elapsed={sw.Elapsed.TotalSeconds}");
                sw.Reset();
            }
            
            if (string.IsNullOrEmpty(AvatarUrl))
            {
                sw.Start();
                await UpdateAvatarUrl(NewPlayerAvatar);
                sw.Stop();
                
                Debug.Log($"LoginPlayFab update avatar elapsed={sw.Elapsed.TotalSeconds}");
                sw.Reset();
            }

            var settingService = GContext.container.Resolve<ISettingService>();
            // The language is sent on every PlayFab login, but UpdateLanguage skips the request
            // when it matches the stored Language.
            await UpdateLanguage(settingService.Lang);
            // Must be stored before LoginApiServer, since InitData reads it from here.
            playfabUserData = loginResult.InfoResultPayload?.UserData;
            return true;
        }
        
        private async Task<uint> LoginApiServer(string id)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            // Sends the PlayFab id with the current name and avatar, so LoginPlayFab must have run
            // first.
            var response = new LoginRequest();
            var player = new PlayerProfile();
            player.Avatar = AvatarUrl;
            player.DisplayName = DisplayName;
            response.playerId = UserId;
            response.playerProfile = player;
            var resp = await customServerMgr.AccountRequest("Login", response);
            sw.Stop();
            Debug.Log($"LoginApiServer elapsed={sw.Elapsed.TotalSeconds}");

            // An empty reply and a nonzero "state" both return 0, which Login treats as the Api
            // step failing.
            if (string.IsNullOrEmpty(resp))
            {
                return 0;
            }

            var respJson = JObject.Parse(resp);
            if ((byte)respJson["state"] == 0)
            {
                CreateTime = (DateTime)respJson["createTime"];
                var svrTime = (DateTime)respJson["svrTime"];
                LoginTime = svrTime;
                // The game clock is aligned to the server time before anything reads it, including
                // CreateTotalSeconds.
                ZZTimeHelper.AdjustTime(svrTime);
                ZZTimeHelper.WathForcusChange();
                if ((bool)respJson["newCreate"])
                {
                    // InitData reads this flag, so it has to be written first.
                    config.Set("NewlyCreated", true);
                }
                else
                {
                    config.Set("NewlyCreated", false);
                }

                // Player data is loaded only here, after a successful account login, from the data
                // kept by LoginPlayFab.
                InitData(playfabUserData, UserId);
                UpdateProfileLv();
                return (uint)respJson["internalId"];
            }

            return 0;
        }

        /// <summary>
        /// The base class links no accounts and reports failure one frame later; subclasses
        /// override this.
        /// </summary>
        public virtual async Task<bool> LinkAccount(EAccoutType accoutType)
        {
            await Awaiters.NextFrame;
            return false;
        }
        
        /// <summary>
        /// Only WX and Guest accounts with a non-empty avatar are stored. Each channel keeps its
        /// own entry, and the whole dictionary is written as JSON under "EAccoutUrl".
        /// </summary>
        protected void AvatarToPF(tysdk.TYSdkFacade.AccountInfo accountInfo)
        {
            if (accountInfo!=null)
            {
                if(accountInfo.channel == EAccoutType.WX || accountInfo.channel == EAccoutType.Guest)
                {
                    if (!string.IsNullOrEmpty(accountInfo.avatar))
                    {
                        if (EAccoutUrl==null)
                        {
                            EAccoutUrl =  new Dictionary<string, string>();
                        }
                        EAccoutUrl[accountInfo.channel.ToString()] = accountInfo.avatar;
                        string str = JsonConvert.SerializeObject(EAccoutUrl);
                        PlayFabMgr.Instance.UpdateUserDataValue("EAccoutUrl",str, true);
                    }
                }
            }
        }

        private void InitData(Dictionary<string, PlayFab.ClientModels.UserDataRecord> datas, string userId)
        {
            // A null result skips everything, leaving ABTestValue, PlayerData and OnInitData
            // untouched.
            var compareData = PlayFabMgr.Instance.CompareDatas(datas, userId);
            if (compareData != null)
            {
                // With no stored key, a new player waits at -1 for a group, and an existing player
                // is written into control group 0.
                ABTestValue = 0;
                //是否需要ABTest（有上传过数据不参与测试，或者已经有测试数据的）
                if (!compareData.ContainsKey(ABTestKey))
                {
                    //若是新创建的玩家参与ABTest测试，则稍后再给他们分组
                    if (config.Get("NewlyCreated",false))
                    {
                        ABTestValue = -1;
                    }
                    else //需要分组，但不符合进入分组测试要求的玩家分为对照组
                    {
                        PlayFabMgr.Instance.UpdateUserDataValue(ABTestKey, $"{ABTestSubKey}#{ABTestValue}", true);
                    }

                }
                else
                {
                    // A stored "ABVibrate#3" gives group 3. Any other form resets to 0 and is
                    // written back. A value that does not parse as a number makes TryParse leave
                    // 0.
                    var ab = compareData[ABTestKey].Split('#');
                    // 判断是否为指定的键名
                    if (ab.Length > 1 && ab[0] == ABTestSubKey)
                    {
                        int.TryParse(ab[1], out ABTestValue);
                    }
                    else
                    {
                        ABTestValue = 0;
                        PlayFabMgr.Instance.UpdateUserDataValue(ABTestKey,$"{ABTestSubKey}#{ABTestValue}", true);
                    }
                }
                GContext.container.Resolve<PlayerData>().LoadPlayerData(compareData);
                OnInitData?.Invoke(compareData);
            }
        }

        /// <summary>
        /// Clearing InternalId and the PlayFab credentials makes IsLogin false, so the next Login
        /// runs both steps again. Language and the player caches are kept.
        /// </summary>
        public virtual void Logout()
        {
            UserId = null;
            InternalId = 0;
            DisplayName = null;
            AvatarUrl = null;
            PlayFabClientAPI.ForgetAllCredentials();
        }

        /// <summary>
        /// If the request fails, returns the old name, or NewPlayerName when none is set. On
        /// success it stores the name PlayFab returns, publishes ChangeAvatarEvent and sends the
        /// name to the account server.
        /// </summary>
        public virtual async Task<string> ChangeDisplayName(string newName)
        {
            var originName = string.IsNullOrEmpty(DisplayName)?NewPlayerName:DisplayName;
            var result = await PlayFabClientAsyncAPI.UpdateUserTitleDisplayNameAsync(new UpdateUserTitleDisplayNameRequest()
            {
                DisplayName = newName
            });
            
            if (result == null)
            {
                return originName;
            }
            DisplayName = result.DisplayName;
            var avatarEvent = new ChangeAvatarEvent();
            GContext.Publish(avatarEvent);
            UpdateProfileName();
            return DisplayName;
        }
        
        /// <summary>
        /// An empty or unchanged URL returns without a request. A failed request keeps and returns
        /// the old URL.
        /// </summary>
        public virtual async Task<string> UpdateAvatarUrl(string url)
        {
            var originUrl = AvatarUrl;
            Debug.Log("UpdateAvatarUrlAsync originUrl:"+originUrl+" url "+url);
            if (string.IsNullOrEmpty(url))
            {
                return originUrl;
            }
            
            if (url == originUrl)
            {
                return originUrl;
            }
            
            var res = await PlayFabClientAsyncAPI.UpdateAvatarUrlAsync(new UpdateAvatarUrlRequest
            {
                ImageUrl = url
            });
            
            Debug.Log("UpdateAvatarUrlAsync :" + res);
            if (res == null)
            {
                return originUrl;
            }
            
            AvatarUrl = url;
            var avatarEvent = new ChangeAvatarEvent();
            GContext.Publish(avatarEvent);
            UpdateProfileAvatar();
            return url;
        }
        
        /// <summary>
        /// PlayFab is sent "zh-Hans" for "zh", but Language stores the code as passed.
        /// ChangeLanguageEvent is published whether or not the request succeeded.
        /// </summary>
        public virtual async Task<string> UpdateLanguage(string code)
        {
            if (Language == code)
                return Language;

            var request = new SetProfileLanguageRequest
            {
                Language = code
            };
            
            if (code == "zh")
            {
                request.Language = "zh-Hans";
            }
            
            var result = await PlayFabProfilesAsyncAPI.SetProfileLanguageAsync(request);
            if (result != null)
            {
                Language = code;
            }
            var languageEvent = new ChangeLanguageEvent();
            GContext.Publish(languageEvent);
            return Language;
        }

        /// <summary>
        /// Seconds since the account was created, on the server-aligned clock; created 10:00:00 and
        /// now 10:05:00 gives 300.
        /// </summary>
        public double CreateTotalSeconds()
        {
            return (ZZTimeHelper.UtcNow() - CreateTime).TotalSeconds;
        }
        
        
        
        /// <summary>
        /// 获取玩家绑定状态
        /// </summary>
        /// <param name="accoutType"></param>
        /// <returns></returns>
        public virtual async Task<bool> GetLinkState(EAccoutType accoutType)
        {
            await Awaiters.NextFrame;
            return false;
        }

        /// <summary>
        /// Sends avatar, name and level together. Like the methods below it, it does not await the
        /// request, so it returns before the server replies.
        /// </summary>
        public void UpdateProfile()
        {
            var player = new PlayerProfile();
            player.Avatar = AvatarUrl;
            player.DisplayName = DisplayName;
            player.Level = (int)GContext.container.Resolve<PlayerData>().lv;
            var response = new LoginRequest();
            response.playerId = UserId;
            response.playerProfile = player;
            customServerMgr.AccountRequest("UpdateProfile", response);
        }

        /// <summary>
        /// Sends only the level, read from PlayerData; LoginApiServer calls it after loading player
        /// data.
        /// </summary>
        public void UpdateProfileLv()
        {
            var player = new PlayerProfile();
            player.Level = (int)GContext.container.Resolve<PlayerData>().lv;
            var response = new LoginRequest();
            response.playerId = UserId;
            response.playerProfile = player;
            customServerMgr.AccountRequest("UpdateProfile", response);
        }
        
        private void UpdateProfileName()
        {
            var player = new PlayerProfile();
            player.DisplayName = DisplayName;
            var response = new LoginRequest();
            response.playerId = UserId;
            response.playerProfile = player;
            customServerMgr.AccountRequest("UpdateProfile", response);
        }
        
        private void UpdateProfileAvatar()
        {
            var player = new PlayerProfile();
            player.Avatar = AvatarUrl;
            var response = new LoginRequest();
            response.playerId = UserId;
            response.playerProfile = player;
            customServerMgr.AccountRequest("UpdateProfile", response);
        }

        /// <summary>
        /// Reads the "Lv" user data once per player and caches it. A missing key counts as 1. A
        /// failed request caches nothing and returns 1, so the next call asks again. int.Parse
        /// throws on a value that is not a number.
        /// </summary>
        public async Task<(string playFabId, int lv)> GetPlayLv(string playFabId)
        {
            if (!PlayLvs.ContainsKey(playFabId))
            {
                GetUserDataResult gr = await PlayFabClientAsyncAPI.GetUserDataAsync(new GetUserDataRequest()
                {
                    PlayFabId = playFabId,
                    Keys = new List<string>() { "Lv" }
                });
                if (gr != null)
                {
                    string lv = gr.Data.TryGetValue("Lv", out var lvValue)
                        ? lvValue.Value
                        : "1";

                    PlayLvs[playFabId] = int.Parse(lv);
                }
            }

            var v = PlayLvs.TryGetValue(playFabId, out var cachedLv) ? cachedLv : 1;
            return (playFabId, v);
        }
        
        /// <summary>
        /// Reads only the cache, giving 1 when the player has not been fetched or set.
        /// </summary>
        public int GetPlayerLv(string playFabId)
        {
            if (!PlayLvs.ContainsKey(playFabId))
            {
                return 1;
            }
            

            return PlayLvs[playFabId];
        }

        /// <summary>
        /// For the signed-in player the given lv is ignored, and the local PlayerData level is
        /// cached instead.
        /// </summary>
        public void SetPlayerLv(string playFabId, int lv)
        {
            if (playFabId == UserId)
            {
                lv = (int)GContext.container.Resolve<PlayerData>().lv;
            }

            PlayLvs[playFabId] = lv;
        }

        public void ClearPlayInfos()
        {
            PlayInfos.Clear();
            PlayLvs.Clear();
        }

        
        /// <summary>
        /// On a miss it caches and returns a placeholder with the default name at once. The
        /// background fill below then updates that same object and publishes GetClubPlayInfoEvent
        /// when it finishes.
        /// </summary>
        public PlayInfo GetPlayInfo(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }
            if (!PlayInfos.ContainsKey(id))
            {
                var info = new PlayInfo();
                info.name =  GetDefaultName(id);
                PlayInfos.Add(id, info);
                SetPlayInfo(id,info);
            }

            return PlayInfos[id];
        }

        /// <summary>
        /// async void, so callers cannot await it. The signed-in player is filled from local fields
        /// at once; others come from a PlayFab profile request.
        /// </summary>
        private async void SetPlayInfo(string playFabId,PlayInfo playInfo)
        {
            //最新名字from playfab
            if (playFabId == UserId)
            {
                playInfo.name = DisplayName;
                playInfo.avatarUrl = AvatarUrl;
                GContext.Publish(new GetClubPlayInfoEvent()
                {
                    id = playFabId,
                    name = playInfo.name,
                    avatarUrl = playInfo.avatarUrl
                });
            }
            else
            {
                var result = await PlayFabClientAsyncAPI.GetPlayerProfileAsync(new GetPlayerProfileRequest()
                {
                    PlayFabId = playFabId,
                    ProfileConstraints = new PlayerProfileViewConstraints()
                    {
                        ShowDisplayName = true,
                        ShowLocations = true,
                        ShowAvatarUrl = true,
                    }
                });
                // Nothing is changed or published when the profile request fails. The default name
                // stays when PlayFab has no display name, but the avatar is overwritten even when
                // null.
                if (result?.PlayerProfile != null)
                {
                    if (!string.IsNullOrEmpty(result?.PlayerProfile.DisplayName))
                    {
                        playInfo.name = result?.PlayerProfile.DisplayName;
                    }

                    playInfo.avatarUrl = result?.PlayerProfile.AvatarUrl;
                    GContext.Publish(new GetClubPlayInfoEvent()
                    {
                        id = playFabId,
                        name = playInfo.name,
                        avatarUrl = playInfo.avatarUrl
                    });
                }
            }
        }

        /// <summary>
        /// Replaces the cache entry with a new object, so PlayInfo objects returned earlier for
        /// this id are not updated. An empty name becomes the default name.
        /// </summary>
        public void SetPlayInfo(string playFabId,string name,string avatarUrl)
        {
            if (string.IsNullOrEmpty(name))
            {
                name = GetDefaultName(playFabId);
            }

            var playInfo = new PlayInfo
            {
                name = name,
                avatarUrl = avatarUrl
            };
            PlayInfos[playFabId] = playInfo;
        }
    }

    /// <summary>
    /// Mutable on purpose: GetPlayInfo hands out the cached object, which the background fill
    /// updates in place.
    /// </summary>
    public class PlayInfo
    {
        public string name;
        public string avatarUrl;
    }
}
