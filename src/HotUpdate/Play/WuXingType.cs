/*
 * Five elements numbered 1 to 5, where Begin and End are aliases for the inclusive bounds.
 */
using LitJson;

namespace HotUpdate.Play
{
public enum WuXingType
{
    None = 0,
    Begin = 1,
    Jin = 1,
    Mu = 2,
    Tu = 3,
    Shui = 4,
    Huo = 5,
    End = 5,
}
}
