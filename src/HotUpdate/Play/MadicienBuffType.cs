/*
 * Enum of two buff strengths valued 1 and 2; no member has 0, so the default value names no
 * member.
 */
namespace HotUpdate.Play
{
    public enum MadicienBuffType
    {
        Normal = 1,
        Strong = 2,
    }
}
