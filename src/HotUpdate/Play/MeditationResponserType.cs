/*
 * Gives meditation replies the names the meditation responser dispatches on. As const fields they
 * work as case labels.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// Reply ids of the meditation module (MeditationCMD) under the names MeditationResponser uses.
    /// </summary>
    public static class MeditationResponserType
    {
        public const int MeditationGetInfoOK = MeditationCMD.S2C_MEDITATION_GET_OK;
        /// <summary>
        /// The AddMeditationChallengeTimes error and ok names take the start replies,
        /// S2C_MEDITATION_START_ERR and S2C_MEDITATION_START_OK.
        /// </summary>
        public const int AddMeditationChallengeTimesError = MeditationCMD.S2C_MEDITATION_START_ERR;
        public const int AddMeditationChallengeTimesOk = MeditationCMD.S2C_MEDITATION_START_OK;
        /// <summary>
        /// The pause names take the PAUSE_TOGGLE reply ids.
        /// </summary>
        public const int PauseMeditationError = MeditationCMD.S2C_MEDITATION_PAUSE_TOGGLE_ERR;
        public const int PauseMeditationOk = MeditationCMD.S2C_MEDITATION_PAUSE_TOGGLE_OK;
        public const int MeditationShootLayoutError = MeditationCMD.S2C_MEDITATION_SHOOT_LAYOUT_ERR;
        public const int MeditationShootSubItemError = MeditationCMD.S2C_MEDITATION_SHOOT_SUB_ITEM_ERR;
        public const int MeditationShootError = MeditationCMD.S2C_MEDITATION_SHOOT_ERR;
        public const int MeditationShootOk = MeditationCMD.S2C_MEDITATION_SHOOT_OK;
        /// <summary>
        /// AddMeditationChallengeTimesNotify takes S2C_MEDITATION_TIME_UPDATE, which is separate
        /// from the start pair above.
        /// </summary>
        public const int AddMeditationChallengeTimesNotify = MeditationCMD.S2C_MEDITATION_TIME_UPDATE;
        public const int MeditationEndError = MeditationCMD.S2C_MEDITATION_END_ERR;
        public const int MeditationResultNotify = MeditationCMD.S2C_MEDITATION_SETTLE;
    }
}
