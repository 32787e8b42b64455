namespace GameCore
{
    /// <summary>
    /// A saved time-limited event: it began at startTime (the game clock's time, as text) and runs
    /// for duration minutes.
    /// </summary>
    public class LimitedTimeEvent
    {
        public int id;
        public double duration;
        public string startTime;
    }
}
