namespace GameCore
{
    /// <summary>
    /// NoticeType values (FaceUI table) the event code asks the face UI for when an event has
    /// begun: the popup shown while the event is open.
    /// </summary>
    public static class Level
    {
        public const int Global = 1;
    }

    /// <summary>NoticeType values (FaceUI table) for an event that has ended.</summary>
    public static class FaceUIDataState
    {
        /// <summary>The popup shown in the days after the event closed (its rewards).</summary>
        public const int LastBeforeFinish = 3;
    }
}
