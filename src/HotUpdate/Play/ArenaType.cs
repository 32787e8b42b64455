/*
 * Arena tiers with explicit values 0 to 2.
 */
namespace HotUpdate.Play
{
    public enum ArenaType
    {
        Normal = 0,
        High = 1,
        Peak = 2,
    }
}
