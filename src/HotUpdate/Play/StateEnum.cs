/*
 * Four states with implicit values 0 to 3; a default StateEnum is NONE.
 */
namespace HotUpdate.Play
{
    public enum StateEnum
    {
        NONE,
        READY,
        RUNNING,
        COMPLETED,
    }
}
