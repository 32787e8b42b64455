/*
 * Eight kinds with implicit values 0 to 7; None is 0 and is the default.
 */
namespace HotUpdate.Play
{
    public enum SystemOpeningType
    {
        None,
        Level,
        Task,
        MainDungeon,
        ServerDays,
        LoginDays,
        FuBen,
        Awaken,
    }
}
