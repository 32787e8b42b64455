/*
 * Enum with one member, Actor, whose value is explicitly zero.
 */
namespace HotUpdate.Play
{
    public enum ActiveType
    {
        Actor = 0,
    }
}
