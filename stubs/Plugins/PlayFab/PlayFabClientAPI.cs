// Stand-in for the PlayFab SDK (the fishing game's backend service): the client API, answered by the in-memory title.
using System;
using System.Collections.Generic;
using System.Linq;
using PlayFab.ClientModels;

namespace PlayFab
{
    public static class PlayFabClientAPI
    {
        public static bool IsClientLoggedIn()
        {
            return LocalTitle.LoggedIn != null;
        }

        public static void ForgetAllCredentials()
        {
            LocalTitle.Logout();
        }

        public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Login("custom", request.CustomId, request.CreateAccount, request.InfoRequestParameters, resultCallback, errorCallback);
        }

        public static void LoginWithAndroidDeviceID(LoginWithAndroidDeviceIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Login("android", request.AndroidDeviceId, request.CreateAccount, request.InfoRequestParameters, resultCallback, errorCallback);
        }

        private static void Login(string kind, string id, bool? createAccount, GetPlayerCombinedInfoRequestParams info,
            Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            LocalTitle.Player player = null;
            DateTime? lastLogin = null;
            bool created = false;
            LocalTitle.Answer(() =>
            {
                if (string.IsNullOrEmpty(PlayFabSettings.TitleId))
                    return new PlayFabError(PlayFabErrorCode.InvalidParams, "TitleId must be set");
                if (string.IsNullOrEmpty(id))
                    return new PlayFabError(PlayFabErrorCode.InvalidParams, "The login id must not be empty");
                lastLogin = LocalTitle.FindLinked(kind, id)?.LastLogin;
                player = LocalTitle.Login(kind, id, createAccount == true, out created);
                if (player == null)
                    return new PlayFabError(PlayFabErrorCode.AccountNotFound, "User not found");
                return null;
            }, () =>
            {
                var result = new LoginResult
                {
                    PlayFabId = player.PlayFabId,
                    NewlyCreated = created,
                    LastLoginTime = created ? null : lastLogin,
                    EntityToken = new EntityTokenResponse
                    {
                        Entity = new EntityKey { Id = player.EntityId, Type = "title_player_account" },
                        EntityToken = Guid.NewGuid().ToString("N"),
                    },
                };
                if (info != null)
                {
                    result.InfoResultPayload = new GetPlayerCombinedInfoResultPayload();
                    if (info.GetPlayerProfile)
                        result.InfoResultPayload.PlayerProfile = LocalTitle.Profile(player, info.ProfileConstraints);
                    if (info.GetUserData)
                        result.InfoResultPayload.UserData = player.UserData.ToDictionary(kv => kv.Key, kv => LocalTitle.Copy(kv.Value));
                }
                return result;
            }, resultCallback, errorCallback);
        }

        public static void GetPlayerProfile(GetPlayerProfileRequest request, Action<GetPlayerProfileResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            LocalTitle.Player player = null;
            LocalTitle.Answer(() =>
            {
                if (LocalTitle.LoggedIn == null)
                    return LocalTitle.NotLoggedIn();
                player = request.PlayFabId == null ? LocalTitle.LoggedIn : LocalTitle.Find(request.PlayFabId);
                return player == null ? new PlayFabError(PlayFabErrorCode.AccountNotFound, "User not found") : null;
            }, () => new GetPlayerProfileResult { PlayerProfile = LocalTitle.Profile(player, request.ProfileConstraints) },
            resultCallback, errorCallback);
        }

        public static void UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request, Action<UpdateUserTitleDisplayNameResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            LocalTitle.Answer(() =>
            {
                var me = LocalTitle.LoggedIn;
                if (me == null)
                    return LocalTitle.NotLoggedIn();
                // Any name is stored here, null included. The service rejects names outside 3 to
                // 25 characters and names that another player already holds.
                me.DisplayName = request.DisplayName;
                return null;
            }, () => new UpdateUserTitleDisplayNameResult { DisplayName = request.DisplayName }, resultCallback, errorCallback);
        }

        public static void UpdateAvatarUrl(UpdateAvatarUrlRequest request, Action<EmptyResponse> resultCallback, Action<PlayFabError> errorCallback)
        {
            LocalTitle.Answer(() =>
            {
                if (LocalTitle.LoggedIn == null)
                    return LocalTitle.NotLoggedIn();
                LocalTitle.LoggedIn.AvatarUrl = request.ImageUrl;
                return null;
            }, () => new EmptyResponse(), resultCallback, errorCallback);
        }

        public static void GetUserData(GetUserDataRequest request, Action<GetUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            LocalTitle.Player player = null;
            LocalTitle.Answer(() =>
            {
                if (LocalTitle.LoggedIn == null)
                    return LocalTitle.NotLoggedIn();
                player = request.PlayFabId == null ? LocalTitle.LoggedIn : LocalTitle.Find(request.PlayFabId);
                return player == null ? new PlayFabError(PlayFabErrorCode.AccountNotFound, "User not found") : null;
            }, () =>
            {
                var data = new Dictionary<string, UserDataRecord>();
                foreach (var kv in player.UserData)
                {
                    // Another player's records come back here whatever their permission, since
                    // none is stored. The service returns only their Public records.
                    if (request.Keys != null && !request.Keys.Contains(kv.Key))
                        continue;
                    data[kv.Key] = LocalTitle.Copy(kv.Value);
                }
                return new GetUserDataResult { Data = data, DataVersion = player.DataVersion };
            }, resultCallback, errorCallback);
        }

        /// <summary>Writes the keys (a null value removes its key); the data is read when called.</summary>
        public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            uint version = 0;
            LocalTitle.Answer(() =>
            {
                var me = LocalTitle.LoggedIn;
                if (me == null)
                    return LocalTitle.NotLoggedIn();
                // request.Permission is ignored here, and there is no limit on keys per call or on
                // value size, unlike the service.
                if (request.Data != null)
                {
                    DateTime now = DateTime.UtcNow;
                    foreach (var kv in request.Data)
                    {
                        if (kv.Value == null)
                            me.UserData.Remove(kv.Key);
                        else
                            me.UserData[kv.Key] = new UserDataRecord { Value = kv.Value, LastUpdated = now };
                    }
                }
                version = ++me.DataVersion;
                return null;
            }, () => new UpdateUserDataResult { DataVersion = version }, resultCallback, errorCallback);
        }

        /// <summary>The title has published no news on this machine.</summary>
        public static void GetTitleNews(GetTitleNewsRequest request, Action<GetTitleNewsResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            LocalTitle.Answer(() => LocalTitle.LoggedIn == null ? LocalTitle.NotLoggedIn() : null,
                () => new GetTitleNewsResult { News = new List<TitleNewsItem>() }, resultCallback, errorCallback);
        }

        /// <summary>Each statistic keeps the last value sent.</summary>
        public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request, Action<UpdatePlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            LocalTitle.Answer(() =>
            {
                var me = LocalTitle.LoggedIn;
                if (me == null)
                    return LocalTitle.NotLoggedIn();
                if (request.Statistics == null)
                    return new PlayFabError(PlayFabErrorCode.InvalidParams, "Statistics must not be null");
                foreach (var s in request.Statistics)
                    me.Statistics[s.StatisticName] = s.Value;
                return null;
            }, () => new UpdatePlayerStatisticsResult(), resultCallback, errorCallback);
        }

        /// <summary>The title's players that have the statistic, highest value first.</summary>
        public static void GetLeaderboard(GetLeaderboardRequest request, Action<GetLeaderboardResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            LocalTitle.Answer(() =>
            {
                if (LocalTitle.LoggedIn == null)
                    return LocalTitle.NotLoggedIn();
                return null;
            }, () =>
            {
                var ranked = LocalTitle.Players
                    .Where(p => p.Statistics.ContainsKey(request.StatisticName))
                    .OrderByDescending(p => p.Statistics[request.StatisticName])
                    .ThenBy(p => p.Created)
                    .ToList();
                var entries = new List<PlayerLeaderboardEntry>();
                // Defaults to 10 as the service does. There is no upper limit here, whereas the
                // service returns at most 100 entries.
                int max = request.MaxResultsCount ?? 10;
                for (int i = request.StartPosition; i < ranked.Count && entries.Count < max; i++)
                {
                    var p = ranked[i];
                    entries.Add(new PlayerLeaderboardEntry
                    {
                        PlayFabId = p.PlayFabId,
                        DisplayName = p.DisplayName,
                        Position = i,
                        StatValue = p.Statistics[request.StatisticName],
                        Profile = LocalTitle.Profile(p, request.ProfileConstraints),
                    });
                }
                return new GetLeaderboardResult { Leaderboard = entries };
            }, resultCallback, errorCallback);
        }
    }
}
