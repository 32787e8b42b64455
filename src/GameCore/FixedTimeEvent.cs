namespace GameCore
{
    /// <summary>
    /// A saved fixed-length event or shop offer: it runs for the player from the first time it is
    /// seen until endTime (the game clock's time, as text).
    /// </summary>
    public class FixedTimeEvent
    {
        public int id;
        public string endTime;
    }
}
