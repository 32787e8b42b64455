namespace Game
{
    /// <summary>
    /// The game's sound situation changed; SoundMgr sets the channel volumes by type (0 normal,
    /// 1 fishing, 2 small game).
    /// </summary>
    public class OnSoundStateEvent
    {
        public enum SoundState
        {
            normal = 0,
            FISHING = 1,
            smallGame = 2,
        }

        public int type;

        public OnSoundStateEvent(int type)
        {
            this.type = type;
        }

        public OnSoundStateEvent(SoundState state) : this((int)state)
        {
        }
    }
}
