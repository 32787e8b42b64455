/*
 * Turns PlayFab's callback-style client and profile calls into awaitable tasks. Every public
 * method hands its request and the matching SDK method to Call. Call wraps the success and error
 * callbacks in one TaskCompletionSource. The task never faults: an error reply or a thrown
 * exception is logged and completes it with null, so callers must check the result for null.
 */
using System;
using System.Threading.Tasks;
using PlayFab;
using PlayFab.ClientModels;
using PlayFab.ProfilesModels;
using UnityEngine;

namespace asap.playfab.async
{
    /// <summary>
    /// PlayFab's client calls as tasks: each gives the call's result, or null (after logging the
    /// error report) when PlayFab answers with an error.
    /// </summary>
    public static class PlayFabClientAsyncAPI
    {
        public static Task<LoginResult> LoginWithCustomIDAsync(LoginWithCustomIDRequest request) =>
            Call<LoginWithCustomIDRequest, LoginResult>(PlayFabClientAPI.LoginWithCustomID, request);

        public static Task<LoginResult> LoginWithAndroidDeviceIDAsync(LoginWithAndroidDeviceIDRequest request) =>
            Call<LoginWithAndroidDeviceIDRequest, LoginResult>(PlayFabClientAPI.LoginWithAndroidDeviceID, request);

        public static Task<GetPlayerProfileResult> GetPlayerProfileAsync(GetPlayerProfileRequest request) =>
            Call<GetPlayerProfileRequest, GetPlayerProfileResult>(PlayFabClientAPI.GetPlayerProfile, request);

        public static Task<UpdateUserTitleDisplayNameResult> UpdateUserTitleDisplayNameAsync(UpdateUserTitleDisplayNameRequest request) =>
            Call<UpdateUserTitleDisplayNameRequest, UpdateUserTitleDisplayNameResult>(PlayFabClientAPI.UpdateUserTitleDisplayName, request);

        public static Task<EmptyResponse> UpdateAvatarUrlAsync(UpdateAvatarUrlRequest request) =>
            Call<UpdateAvatarUrlRequest, EmptyResponse>(PlayFabClientAPI.UpdateAvatarUrl, request);

        public static Task<GetUserDataResult> GetUserDataAsync(GetUserDataRequest request) =>
            Call<GetUserDataRequest, GetUserDataResult>(PlayFabClientAPI.GetUserData, request);

        public static Task<GetTitleNewsResult> GetTitleNewsAsync(GetTitleNewsRequest request) =>
            Call<GetTitleNewsRequest, GetTitleNewsResult>(PlayFabClientAPI.GetTitleNews, request);

        public static Task<UpdatePlayerStatisticsResult> UpdatePlayerStatisticsAsync(UpdatePlayerStatisticsRequest request) =>
            Call<UpdatePlayerStatisticsRequest, UpdatePlayerStatisticsResult>(PlayFabClientAPI.UpdatePlayerStatistics, request);

        public static Task<GetLeaderboardResult> GetLeaderboardAsync(GetLeaderboardRequest request) =>
            Call<GetLeaderboardRequest, GetLeaderboardResult>(PlayFabClientAPI.GetLeaderboard, request);

        /// <summary>
        /// The api delegate must invoke one of its two callbacks, or the returned task stays
        /// pending forever. TResult is limited to reference types so that null can stand for
        /// failure.
        /// </summary>
        internal static Task<TResult> Call<TRequest, TResult>(Action<TRequest, Action<TResult>, Action<PlayFabError>> api, TRequest request)
            where TResult : class
        {
            var tcs = new TaskCompletionSource<TResult>();
            try
            {
                // TrySetResult is used instead of SetResult so that a second completion is ignored
                // rather than throwing, for example an exception raised after a callback has
                // already fired.
                api(request, result => tcs.TrySetResult(result), error =>
                {
                    // The warning names the request type, as in "[PlayFab] GetUserDataRequest: "
                    // followed by the error's text.
                    Debug.LogWarning($"[PlayFab] {typeof(TRequest).Name}: {error}");
                    tcs.TrySetResult(null);
                });
            }
            catch (Exception e)
            {
                // An exception thrown synchronously by the SDK call is logged and gives the same
                // null result as an error reply.
                Debug.LogException(e);
                tcs.TrySetResult(null);
            }
            return tcs.Task;
        }
    }

    /// <summary>
    /// Profile-API calls reuse the client wrapper's Call, so they follow the same rule of null on
    /// failure.
    /// </summary>
    public static class PlayFabProfilesAsyncAPI
    {
        public static Task<SetProfileLanguageResponse> SetProfileLanguageAsync(SetProfileLanguageRequest request) =>
            PlayFabClientAsyncAPI.Call<SetProfileLanguageRequest, SetProfileLanguageResponse>(PlayFabProfilesAPI.SetProfileLanguage, request);
    }
}
