/*
 * Cell types: None at 0 plus four base kinds numbered 1 to 4.
 */
namespace HotUpdate.Play
{
public enum CellType
{

    None = 0,
    HomeBase = 1,
    PrimaryBase = 2,
    MiddleBase = 3,
    HighBase = 4,
}
}
