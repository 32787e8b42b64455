namespace HotUpdate.Play
{
    /// <summary>
    /// Score of one shot (one catapult index): the balls it made fall and the pot scores they
    /// brought, sent to the server when the last of them is gone.
    /// </summary>
    public class MeditationCatapultScore
    {
        public MeditationWindow win;
        public int index;
        /// <summary>
        /// Balls that fell from this shot.
        /// </summary>
        public int fallCount;
        /// <summary>
        /// Combo count when the shot landed.
        /// </summary>
        public int combo;
        /// <summary>
        /// Pot scores before the multiplier.
        /// </summary>
        public int initScore;
        /// <summary>
        /// Pot scores with the multiplier.
        /// </summary>
        public int totalScore;

        public MeditationCatapultScore(MeditationWindow win, int index, int fallCount, int combo, int totalScore)
        {
            this.win = win;
            this.index = index;
            this.fallCount = fallCount;
            this.combo = combo;
            this.totalScore = totalScore;
        }

        public void AddScore(int initScore, int score)
        {
            this.initScore += initScore;
            this.totalScore += score;
        }
    }
}
