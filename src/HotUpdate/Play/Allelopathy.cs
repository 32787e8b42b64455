/*
 * Three-way enum: none, reinforce or weaken, with values 0 to 2.
 */
namespace HotUpdate.Play
{
    public enum Allelopathy
    {
        NONE = 0,
        REINFORCE = 1,
        WEAKEN = 2,
    }
}
