/*
 * Bag tabs. Non is -1 and Pet jumps to 10, so the values are not contiguous.
 */
namespace HotUpdate.Play
{
    public enum BagLabelType
    {
        Non = -1,
        All = 0,
        Equip = 1,
        Pop = 2,
        Gem = 3,
        Fashion = 4,
        GemStone = 5,
        Pet = 10,
    }
}
