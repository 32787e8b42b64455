namespace asap.core
{
    /// <summary>
    /// The game-wide context under the name FishingStart uses (App.Context): its members are
    /// GContext's.
    /// </summary>
    public static class App
    {
        public class Context : GContext
        {
        }
    }
}
