namespace game
{
    /// <summary>
    /// A player's name and avatar have been read (PlayFab profile, or the local player's own); rows
    /// showing the player with this PlayFab id update their name and head.
    /// </summary>
    public class GetClubPlayInfoEvent
    {
        public string id;
        public string name;
        public string avatarUrl;
    }
}
