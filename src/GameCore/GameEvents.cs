namespace GameCore
{
    /// <summary>The ids of the events raised through GameEventMgr.</summary>
    public static class GameEvents
    {
        /// <summary>An error dialog has been shown.</summary>
        public const int ShowErrorDialog = 1;
        /// <summary>The player has cast: fish on the map react.</summary>
        public const int EventFishingPlay = 2;
    }

    /// <summary>Text keys of the common dialogs (LocalizationMgr gives a key back when it has no text for it).</summary>
    public static class TextIds
    {
        public const string OK = "OK";
        public const string OK_COUNT_DOWN = "OK_COUNT_DOWN";
        public const string CANCEL = "CANCEL";
        public const string OOPS = "OOPS";
        public const string STH_WENT_WRONG = "STH_WENT_WRONG";
        public const string CONNECTION_LOST = "CONNECTION_LOST";
        public const string SERVER_IS_MAINTAINING = "SERVER_IS_MAINTAINING";
    }
}
