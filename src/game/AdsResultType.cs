namespace game
{
    /// <summary>Values of AdsResult.Result (0 success, 1 fail, 2 cancel).</summary>
    public static class AdsResultType
    {
        /// <summary>The ad was watched to the end and the reward is due.</summary>
        public const int On_Finish = 0;
    }
}
