/*
 * Button states: None at 0 and three colours numbered 1 to 3.
 */
namespace HotUpdate.Play
{
public enum CommonButtonState
{

    None = 0,
    Orange = 1,
    Blue = 2,
    Green = 3,
}
}
