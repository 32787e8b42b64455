// Stand-in for the PlayFab SDK (the fishing game's backend service): the SDK's settings.
namespace PlayFab
{
    public static class PlayFabSettings
    {
        public static string TitleId;

        /// <summary>Milliseconds; the local backend answers at once, so it is only kept.</summary>
        public static int RequestTimeout = 2000;
    }
}
