/*
 * View modes are numbered 0 to 2, and ThreeD is the default value.
 */
namespace HotUpdate.Play
{
public enum Watched
{
    ThreeD = 0,
    TwoD = 1,
    LiberalThreeD = 2,
}
}
