// Stand-in for tysdk (the publisher's account, store and attribution SDK): the account kinds a player signs in with.
namespace tysdk
{
    /// <summary>
    /// The account kinds. The project's callers spell them several ways (GUEST, Guest, guest; Google, google;
    /// Facebook, facebook; APPLE, apple, SignInWithApple): the other spellings are aliases of the same values,
    /// so comparisons agree. ToString of a value gives the same name every time.
    /// </summary>
    public enum EAccoutType
    {
        GUEST,
        ONEKEY,
        WX,
        FACEBOOK,
        GOOGLE,
        APPLE,

        Guest = GUEST,
        guest = GUEST,
        Facebook = FACEBOOK,
        facebook = FACEBOOK,
        Google = GOOGLE,
        google = GOOGLE,
        apple = APPLE,
        SignInWithApple = APPLE,
    }
}
