/*
 * Enum of two activity kinds with explicit values 0 and 1.
 */
namespace HotUpdate.Play
{
    public enum ActivityType
    {
        BATTLEFIELD = 0,
        ARENA = 1,
    }
}
