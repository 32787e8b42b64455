// Stand-in for tysdk (the publisher's account, store and attribution SDK): the account kinds a player signs in with.
namespace tysdk
{
    public enum EAccoutType
    {
        GUEST,
        ONEKEY,
        WX,
        FACEBOOK,
        GOOGLE,
        APPLE,
    }
}
