/*
 * Four cast status values, None at 0 through Castting at 3.
 */
namespace HotUpdate.Play
{
public enum CastStatus
{

    None = 0,
    Running = 1,
    Finish = 2,
    Castting = 3,
}
}
