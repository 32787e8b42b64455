namespace game
{
    /// <summary>The account server's login (CustomServerMgr.AccountRequest "Login"): the PlayFab id and the public profile.</summary>
    public class LoginRequest
    {
        public string playerId;
        public PlayerProfile playerProfile;
    }

    /// <summary>The name, avatar and level the account server keeps for a player.</summary>
    public class PlayerProfile
    {
        public string DisplayName;
        public string Avatar;
        public int Level;
    }
}
