// Stand-in for the PlayFab SDK (the fishing game's backend service): the profiles API's request and result models.
namespace PlayFab.ProfilesModels
{
    public class SetProfileLanguageRequest
    {
        public string Language;
    }

    public class SetProfileLanguageResponse
    {
    }
}
