/*
 * Ball colors 0 to 7, with None at 0 and Random at 7.
 */
namespace HotUpdate.Play
{
    public enum BallColor
    {
        None = 0,
        Red = 1,
        Yellow = 2,
        Blue = 3,
        Green = 4,
        Purple = 5,
        Cyan = 6,
        Random = 7,
    }
}
