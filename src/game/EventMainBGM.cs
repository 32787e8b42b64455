namespace Game
{
    /// <summary>A sound that held the music has ended: the running act plays its own background music again.</summary>
    public class EventMainBGM
    {
    }
}
