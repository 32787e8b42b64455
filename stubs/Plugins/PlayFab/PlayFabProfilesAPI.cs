// Stand-in for the PlayFab SDK (the fishing game's backend service): the profiles API, answered by the in-memory title.
using System;
using PlayFab.ProfilesModels;

namespace PlayFab
{
    public static class PlayFabProfilesAPI
    {
        public static void SetProfileLanguage(SetProfileLanguageRequest request, Action<SetProfileLanguageResponse> resultCallback, Action<PlayFabError> errorCallback)
        {
            LocalTitle.Answer(() =>
            {
                if (LocalTitle.LoggedIn == null)
                    return LocalTitle.NotLoggedIn();
                if (string.IsNullOrEmpty(request.Language))
                    return new PlayFabError(PlayFabErrorCode.InvalidParams, "Language must not be empty");
                LocalTitle.LoggedIn.Language = request.Language;
                return null;
            }, () => new SetProfileLanguageResponse(), resultCallback, errorCallback);
        }
    }
}
