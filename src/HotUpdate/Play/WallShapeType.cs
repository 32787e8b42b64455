/*
 * Wall outline shapes are numbered 0 to 2, and Line is the default.
 */
namespace HotUpdate.Play
{
public enum WallShapeType
{
    Line = 0,
    Circle = 1,
    Rectangle = 2,
}
}
